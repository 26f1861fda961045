// Stand-in for the engine's coroutines: Coroutine, YieldInstruction, WaitForEndOfFrame and their scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        // A yielded IEnumerator runs nested: it goes on top and its parent waits.
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal int yieldFrame;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    // A coroutine waiting for this one goes on at once.
                    co.done = true;
                    foreach (var waiter in running.ToArray())
                        if (ReferenceEquals(waiter.waitingFor, co) && !waiter.done)
                            Step(waiter);
                    return;
                }
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = top.Current;
                co.yieldFrame = Time.frameCount;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitingFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case Coroutine other:
                    return !endOfFrame && other.done;
                default:
                    // Every other yielded value, whatever its type, resumes after the next frame's
                    // Update. Unity honours instructions such as WaitForFixedUpdate, which resumes
                    // after a fixed step.
                    return !endOfFrame && co.yieldFrame < Time.frameCount;
            }
        }

        /// <summary>Resumes the waiting coroutines: after Update, or at the end of the frame.</summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (var co in running.ToArray())
                if (!co.done && Ready(co, endOfFrame))
                    Step(co);
            running.RemoveAll(co => co.done);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running)
                if (ReferenceEquals(co.owner, owner))
                    co.done = true;
        }

        internal static void Clear() => running.Clear();
    }
}
