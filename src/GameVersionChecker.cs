/*
 * Base for version-check assets: enabling any one stores "v" plus the app version in a shared
 * static, and subclasses report a label and click action through a callback.
 */
using System;

using UnityEngine;

public abstract class GameVersionChecker : ScriptableObject
{
    public static string baseVersion;
    public struct VersionNumber
    {
        public string latest;
    }

    private void OnEnable()
    {
        baseVersion = "v" + Application.version;
    }
    

    public abstract void GetVersionText(Action<string, Action> callback);
    public abstract Action GetOnButtonClick();
}
