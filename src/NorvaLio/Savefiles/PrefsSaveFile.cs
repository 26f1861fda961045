/*
 * A key-value save file in the style of player prefs: values are kept as strings in a dictionary,
 * typed getters parse them and fall back to a default, and the text form is one key:value line per
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorvaLio.Savefiles
{
    /// <summary>
    /// A save file that is similar to a player pref
    /// </summary>
    [Serializable]
    public class PrefsSaveFile : ISaveFile
    {
        private Dictionary<string, string> data = new Dictionary<string, string>();

        public PrefsSaveFile(string name, bool isEncrypted) : base(name, isEncrypted)
        {
            // A new file starts with the save version, which LoadData overwrites when the stored
            // text has one.
            SetInt(saveVersionKey, saveVersion);
        }

        public int GetInt(string key, int fallback)
        {
            var s = TryGet(key, fallback);

            // A missing key makes TryGet store the fallback and return null, which fails parsing,
            // so GetInt("lives", 3) on an empty file returns 3 and keeps "3"; a stored value that
            // does not parse also returns the fallback but stays as it is.
            if (!int.TryParse(s, out var value))
            {
                return fallback;
            }

            return value;
        }

        public bool GetBool(string key, bool fallback = false)
        {
            var s = TryGet(key, fallback);

            if (!bool.TryParse(s, out var value))
            {
                return fallback;
            }

            return value;
        }

        public float GetFloat(string key, float fallback)
        {
            var s = TryGet(key, fallback);

            if (!float.TryParse(s, out var value))
            {
                return fallback;
            }

            return value;
        }

        public string GetString(string key, string fallback)
        {
            var s = TryGet(key, fallback);

            if (s == null)
            {
                return fallback;
            }

            return s;
        }

        public string TryGet(string key, object fallback)
        {
            // The out value is null when the key is missing, so callers get null even though the
            // fallback is now stored and will be saved.
            var found = data.TryGetValue(key, out var output);
            if (!found)
            {
                // performs the fallback
                SetValue(key, fallback);
            }
            
            return output;
        }

        public void SetValue(string key, object value) 
        {
            // A null value is stored as null, but SaveData writes nothing after the colon, so it
            // loads back as an empty string.
            if (data.ContainsKey(key))
            {
                // overrides existing value
                data[key] = value?.ToString();
            }
            else
			{
                data.Add(key, value?.ToString());
			}
        }

        public void SetInt(string key, int value)
        {
            SetValue(key, value); 
        }

        public void SetBool(string key, bool value)
        {
            SetValue(key, value);
        }

        public void SetFloat(string key, float value)
        {
            SetValue(key, value);
        }

        public void SetString(string key, string value)
        {
            SetValue(key, value); 
        }

        public override void LoadData(string input)
        {
            // Any newline style splits lines and blank lines are dropped; loading merges into
            // current entries, so a repeated key keeps its last value.
            var splitInput = input.Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in splitInput)
            {
                // Only the first colon separates, so values may contain colons but keys cannot;
                // lines without one are skipped.
                var split = line.Split(new[] { separator }, 2);
                if (split.Length >= 2)
                {
                    SetValue(split[0], split[1]);
                }
            }
        }

        public override string SaveData()
        {
            var builder = new StringBuilder();
            foreach (var pair in data)
            {
                builder.AppendLine($"{pair.Key}{separator}{pair.Value}");
            }

            return builder.ToString();
        }
    }
}
