/*
 * At startup, syncs rendering to every display refresh and sets a 60 frames-per-second target.
 */
using UnityEngine;

namespace ShutterStroll.Management
{
    public class GraphicsManager : IManager
    {
        public override void Initialize(Game manager)
        {
            QualitySettings.vSyncCount = 1;
            Application.targetFrameRate = 60;
        }
    }
}
