// Stand-in for the engine's UnityEngine.Animator: parameters, and host-set events at the end of a transition.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string parameter, float seconds, string methodName)> events = new List<(string, float, string)>();
        readonly List<(float time, string methodName)> due = new List<(float, string)>();

        public void SetBool(string name, bool value) => Set(name, value, false);

        /// <summary>
        /// Host only: whenever the parameter's value changes, the method is sent to the object (SendMessage)
        /// after that many seconds, like an animation event at the end of a transition clip.
        /// </summary>
        public void AddParameterEvent(string parameter, float seconds, string methodName)
        {
            events.Add((parameter, seconds, methodName));
        }

        void Set(string name, object value, object unset)
        {
            if (Equals(parameters.TryGetValue(name, out var old) ? old : unset, value))
                return;
            parameters[name] = value;
            foreach (var e in events)
                if (e.parameter == name)
                    due.Add((Time.time + e.seconds, e.methodName));
        }

        void Update()
        {
            foreach (var d in due.ToArray())
                if (Time.time >= d.time)
                {
                    due.Remove(d);
                    gameObject.SendMessage(d.methodName);
                }
        }
    }
}
