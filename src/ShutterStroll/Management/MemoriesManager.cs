/*
 * Keeps the player's favourite islands as Memory entries keyed by seed. They are loaded from the
 * "memories" save file on Initialize, and the dictionary is handed back to that file after every
 * change. Adding a seed that is already stored, or removing one that is not, does nothing. A new
 * entry takes the island's name as its comment when one exists.
 */
using UnityEngine;
using NorvaLio.Savefiles;
using ShutterStroll.Memories;
using System.Collections.Generic;


namespace ShutterStroll.Management
{
    public class MemoriesManager : IManager
    {
        private const string memoryFileName = "memories";
        private ObjectSaveFile m_SaveFile;
        private Dictionary<int, Memory> m_Memories = new Dictionary<int, Memory>();
        private static MemoriesManager m_Instance;

        public static MemoriesManager Instance { get => m_Instance; }
        /// <summary>
        /// Builds a new list on each call, so edits to it do not touch the stored entries.
        /// </summary>
        public List<Memory> Memories => new List<Memory>(m_Memories.Values);

        public override void Initialize(Game manager)
        {
            // Instance stays null until Game runs Initialize during its Awake.
            m_Instance = this;
            m_SaveFile = NorvaLio.Savefiles.SaveFiles.GetSaveFile<ObjectSaveFile>(memoryFileName, true);

            Dictionary<int, Memory> loaded = m_SaveFile.GetData<Dictionary<int, Memory>>();
            // When the file holds no data, the empty dictionary is kept.
            if (loaded != null)
                m_Memories = loaded;

        }

        public void SetFavourite(int seed)
        {
            // An existing memory, including its comment and timestamp, is left unchanged.
            if (m_Memories.ContainsKey(seed))
                return;

            Memory mem = new Memory(seed);
            if (Game.Instance.Names.HasName(seed))
                mem.Comment = Game.Instance.Names.GetName(seed);
            
            m_Memories.Add(seed, mem);

            UpdateSave();
        }
        public void RemoveFavourite(int seed)
        {
            if (!m_Memories.ContainsKey(seed))
                return;

            m_Memories.Remove(seed);
            UpdateSave();
        }

        public bool IsFavourite(int seed)
        {
            return m_Memories.ContainsKey(seed);
        }

        private void UpdateSave()
        {
            m_SaveFile.SetData(m_Memories);
        }

        internal void EraseAll()
        {
            m_Memories.Clear();
            UpdateSave();
        }
    }
}
