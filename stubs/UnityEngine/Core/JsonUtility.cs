// Stand-in for the engine's UnityEngine.JsonUtility, handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
