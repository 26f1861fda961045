using System.Collections;
using System.IO;
using System.Reflection;
using NorvaLio.Savefiles;
using UnityEngine;

/// <summary>
/// Puts the engine and the save system in the state of a fresh start, with a new data folder.
/// </summary>
static class TestSupport
{
    public static string FreshStart()
    {
        EngineHost.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "ss-tests-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        EngineHost.PersistentDataPath = dir;
        ForgetSaveFiles();
        return dir;
    }

    /// <summary>
    /// The save system keeps loaded files and its folder in statics, which a new boot of the game
    /// starts without.
    /// </summary>
    public static void ForgetSaveFiles()
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        ((IDictionary)typeof(SaveFiles).GetField("saves", flags).GetValue(null)).Clear();
        typeof(SaveFiles).GetField("savePath", flags).SetValue(null, null);
    }
}
