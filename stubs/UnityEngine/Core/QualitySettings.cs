// Stand-in for the engine's UnityEngine.QualitySettings.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int level;

        public static int vSyncCount { get; set; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            // Only stores the index, unlike Unity, which applies that quality level.
            level = index;
        }
    }
}
