// Stand-in for the engine's UnityEngine.MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; it ends with its object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public void StopCoroutine(Coroutine routine) => routine.done = true;
    }
}
