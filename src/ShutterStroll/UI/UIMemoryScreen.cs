using System;
using System.Collections.Generic;
using ShutterStroll.Management;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ShutterStroll.UI
{
    /// <summary>
    /// Lists the favourite islands. Each row is a copy of the row template, whose children are
    /// named Text, Photo, Visit and Forget.
    /// </summary>
    public class UIMemoryScreen : UIScreen
    {
        [SerializeField] private MainMenu m_Menu;
        [SerializeField] private GameObject m_RowTemplate;
        [SerializeField] private Transform m_Content;

        private readonly List<GameObject> m_Rows = new List<GameObject>();

        public override void Show()
        {
            // Rows are rebuilt on every show, so they follow the memories as they are now.
            foreach (var row in m_Rows)
            {
                Destroy(row);
            }
            m_Rows.Clear();

            foreach (var memory in MemoriesManager.Instance.Memories)
            {
                AddRow(memory.Seed, memory.Comment, new DateTime(memory.TimeStamp));
            }

            base.Show();
        }

        private void AddRow(int seed, string comment, DateTime date)
        {
            var row = Instantiate(m_RowTemplate, m_Content);
            row.SetActive(true);
            m_Rows.Add(row);

            var names = Game.Instance.Names;
            string place = names.HasName(seed) ? names.GetName(seed) : Seed.SeedToCoordinates(seed);
            row.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = $"{place}\n{comment}\n{date:d}";

            // The photo is shown only where the album has one for this seed.
            var photo = PhotoAlbumMananger.instance.GetPhotoForSeed(seed);
            var image = row.transform.Find("Photo").GetComponent<Image>();
            image.enabled = photo != null;
            if (photo != null)
            {
                image.sprite = photo.GetSprite();
            }

            row.transform.Find("Visit").GetComponent<Button>().onClick.AddListener(() => m_Menu.StartGameSeeded(seed));
            row.transform.Find("Forget").GetComponent<Button>().onClick.AddListener(() =>
            {
                MemoriesManager.Instance.RemoveFavourite(seed);
                m_Rows.Remove(row);
                Destroy(row);
            });
        }
    }
}
