/*
 * Holds one object for a save file, keeping loaded text unparsed until the first GetData call and
 * writing the object back as indented JSON.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace NorvaLio.Savefiles
{
    [System.Serializable]
    public class ObjectSaveFile : ISaveFile
    {
        System.Type type;
        object data;

        string rawData;

        public ObjectSaveFile(string name, bool isEncrypted): base(name, isEncrypted) {}

        public void SetData<T>(T data) where T : class
        {
            type = typeof(T);
            this.data = data;
        }

        public T GetData<T>() where T : class
        {
            if (data == null)
            {
                type = typeof(T);
                // Parsing happens once, so a later call with a different T gets null from the
                // cast.
                data = JsonConvert.DeserializeObject<T>(rawData);
            }

            return data as T;
        }

        public override void LoadData(string data)
        {
            // An object already set or read still wins over this new text.
            rawData = data;
        }

        public override string SaveData()
        {
            // A file loaded but never read or set saves its raw text again.
            return data == null ? rawData : JsonConvert.SerializeObject(data, Formatting.Indented);
        }
    }
}
