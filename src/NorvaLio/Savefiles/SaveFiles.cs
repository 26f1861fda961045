/*
 * Loads and caches save files by name under a data folder in Application.persistentDataPath and
 * writes them back: GetSaveFile returns a cached instance or creates one and fills it from its
 * file, decrypting when asked, and SaveAll writes every cached file, encrypting where needed.
 * Changes stay in memory until SaveAll or SaveFile runs.
 */
using NorvaLio.Files;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace NorvaLio.Savefiles
{
    public class SaveFiles
    {
        private static Dictionary<string, ISaveFile> saves = new Dictionary<string, ISaveFile>();

        private static string savePath = null;
        private const string subFolderPath = "data";
        private const string fileKey = "sparkles";

        public static T GetSaveFile<T>(string name, bool isEncrypted = false)
            where T : ISaveFile
        {
            if (savePath == null)
            {
                savePath = Path.Combine(Application.persistentDataPath, subFolderPath);
            }

            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            saves.TryGetValue(name, out var file);

            // A cached file is returned only when it is of type T, and its isEncrypted flag is
            // kept; otherwise a new instance is loaded from disk and replaces the cached one.
            if (file != null && file is T tFile)
            {
                return tFile;
            }

            // create new savefile
            if (typeof(T) == typeof(PrefsSaveFile))
            {
                file = new PrefsSaveFile(name, isEncrypted);
            }
            else
            {
                // The final cast throws if T is neither the created type nor one of its bases.
                file = new ObjectSaveFile(name, isEncrypted);
            }

            var finalPath = Path.Combine(savePath, file.GetFileName());
            // create the save file if it doesn't exist
            if (!File.Exists(finalPath))
            {
                File.Create(finalPath).Close();
            }
            // read the save file
            var fileText = File.ReadAllText(finalPath);

            // decrypt the file if necessary
            if (file.isEncrypted && fileText.Length > 0)
            {
                fileText = Encryption.Decrypt(fileText, fileKey);
            }

            file.LoadData(fileText);
            saves[file.name] = file;

            return (T)file;
        }

        public static void SaveAll()
        {
            if (savePath == null)
            {
                savePath = Path.Combine(Application.persistentDataPath, subFolderPath);
            }

            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            foreach (var entry in saves)
            {
                SaveFile(entry.Value, savePath);
            }
        }

        public static void SaveFile(ISaveFile file, string folderPath)
        {
            var fileText = file.SaveData();

            var finalPath = Path.Combine(folderPath, file.GetFileName());
            if (!File.Exists(finalPath))
            {
                File.Create(finalPath).Close();
            }

            if (file.isEncrypted)
            {
                // GetSaveFile decrypts with the same fixed key, so encrypted files read back.
                fileText = Encryption.Encrypt(fileText, fileKey);
            }

            File.WriteAllText(finalPath, fileText);
        }
    }
}
