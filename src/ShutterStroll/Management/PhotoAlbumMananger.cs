/*
 * Indexes photos by island seed. Initialize reads every file in the photo folder, and AddPhoto
 * adds newly taken ones. Only the first photo seen for a seed is kept, so later shots of the same
 * island are not indexed. GetPhotoForSeed returns null when a seed has no photo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorvaLio;
using System.IO;
using ShutterStroll.Photos;

namespace ShutterStroll.Management
{
    public class PhotoAlbumMananger : IManager
    {
        public static PhotoAlbumMananger instance;

        [SerializeField]
        string m_PhotoPath;

        private Dictionary<int, Photo> m_Photos = new Dictionary<int, Photo>();


        public override void Initialize(Game manager)
        {
            instance = this;

            // Every file in the folder is read, whatever its extension.
            var images = Directory.GetFiles(FileManager.GetPhotoFolderPath());
            foreach (var imgPath in images)
            {
                Photo photo = new Photo(imgPath);
                if (!m_Photos.ContainsKey(photo.GetSeed()))
                    m_Photos.Add(photo.GetSeed(), photo);
            }
        }


        public void AddPhoto(string path)
        {
            Photo photo = new Photo(path);

            if (!m_Photos.ContainsKey(photo.GetSeed()))
                m_Photos.Add(photo.GetSeed(), photo);

        }

        public Photo GetPhotoForSeed(int seed)
        {
            m_Photos.TryGetValue(seed, out Photo photo);
            return photo;
        }

        [ContextMenu("Try Authenticate")]
        public void AuthenticateDebug()
        {
            // m_PhotoPath is relative to the photo folder.
            string photoPath = Path.Combine(FileManager.GetPhotoFolderPath(), m_PhotoPath);
            var metadata = new ImageMetadata(photoPath);

            bool authentic = PhotoAuthentication.CheckAuthenticity(metadata);
            int seed = PhotoAuthentication.GetSeedFromMetadata(metadata);

            Debug.Log($"Image is authentic: {authentic} and it's seed is {seed}");
        }
    }
}
