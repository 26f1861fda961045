// Stand-in for the Discord game SDK (namespace Discord); no Discord client here, so presence is printed.
using System;
using System.Collections.Generic;

namespace Discord
{
    public enum Result
    {
        Ok = 0
    }

    public enum CreateFlags
    {
        NoRequireDiscord = 1
    }

    public struct ActivityAssets
    {
        public string LargeImage;
        public string SmallImage;
    }

    public struct Activity
    {
        public string State;
        public string Details;
        public ActivityAssets Assets;
    }

    public class Discord : IDisposable
    {
        private readonly ActivityManager m_Activities = new ActivityManager();

        public Discord(long clientId, ulong flags)
        {
        }

        public ActivityManager GetActivityManager() => m_Activities;

        /// <summary>
        /// Answers the callbacks of the calls made since the last run.
        /// </summary>
        public void RunCallbacks() => m_Activities.RunCallbacks();

        public void Dispose()
        {
            // No connection to a client to close.
        }
    }

    public class ActivityManager
    {
        public delegate void UpdateActivityHandler(Result result);

        private readonly Queue<UpdateActivityHandler> m_Pending = new Queue<UpdateActivityHandler>();

        /// <summary>
        /// Prints the presence; the callback gets Result.Ok at the next RunCallbacks.
        /// </summary>
        public void UpdateActivity(Activity activity, UpdateActivityHandler callback)
        {
            Console.WriteLine($"Discord presence: {activity.Details} | {activity.State}");
            m_Pending.Enqueue(callback);
        }

        internal void RunCallbacks()
        {
            while (m_Pending.Count > 0)
                m_Pending.Dequeue()?.Invoke(Result.Ok);
        }
    }
}
