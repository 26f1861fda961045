// Stand-in for the engine's main-thread SynchronizationContext: await continuations run on the frame loop.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Send is not overridden, so it runs the callback at once on the calling thread, unlike
    /// Unity's context, which runs it on the main thread.
    /// </summary>
    internal sealed class MainLoopContext : SynchronizationContext
    {
        internal static readonly MainLoopContext Instance = new MainLoopContext();
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();

        internal static void Install()
        {
            if (Current != Instance)
                SetSynchronizationContext(Instance);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (posted)
                posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the work posted before this call; work it posts waits for the next frame.</summary>
        internal void RunPending()
        {
            int count;
            lock (posted)
                count = posted.Count;
            for (int i = 0; i < count; i++)
            {
                KeyValuePair<SendOrPostCallback, object> work;
                lock (posted)
                    work = posted.Dequeue();
                try
                {
                    work.Key(work.Value);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal void Clear()
        {
            lock (posted)
                posted.Clear();
        }
    }
}
