// Stand-in for the engine's UnityEngine.AsyncOperation.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>A handler added after completion is called at once, as in the engine.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                    value(this);
                else
                    m_Completed += value;
            }
            remove => m_Completed -= value;
        }

        /// <summary>Called on the main thread when the operation is done.</summary>
        internal void Finish()
        {
            isDone = true;
            progress = 1f;
            m_Completed?.Invoke(this);
        }
    }
}
