// Stand-in for the engine's UnityEngine.ScriptableObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)System.Activator.CreateInstance(typeof(T), true);
            Awaken(so);
            return so;
        }

        /// <summary>A new instance (created or copied) gets Awake and OnEnable.</summary>
        internal static void Awaken(ScriptableObject so)
        {
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
        }
    }
}
