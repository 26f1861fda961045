/*
 * Base for a named save file: it fixes the file name, encryption flag and shared format constants,
 * while subclasses convert their contents to text and back through SaveData and LoadData.
 */
using System.Collections.Generic;

namespace NorvaLio.Savefiles
{
    public abstract class ISaveFile
    {
        public readonly string name;
        public readonly bool isEncrypted;

        private Dictionary<string, string> data = new Dictionary<string, string>();
        private const string extension = "spkl";
        protected const char separator = ':';
        protected const string saveVersionKey = "saveVersion";
        protected const int saveVersion = 1;

        public ISaveFile(string name, bool isEncrypted)
        {
            this.name = name;
            this.isEncrypted = isEncrypted;
        }

        public string GetFileName()
        {
            // The name is also the key under which SaveFiles caches the instance.
            return name + "." + extension;
        }

        public abstract void LoadData(string data);
        public abstract string SaveData();
    }
}
