/*
 * Base for inspector-listed managers that Game initializes during Awake.
 */
using UnityEngine;

namespace ShutterStroll.Management
{
    public abstract class IManager : MonoBehaviour
    {
        public abstract void Initialize(Game manager);
    }
}
