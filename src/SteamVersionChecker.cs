/*
 * Reports the base version plus ".steam" at once, with no network call, and a null click action so
 * the display adds no button listener.
 */
using System;
using UnityEngine;

[CreateAssetMenu]
public class SteamVersionChecker : GameVersionChecker
{
    public override void GetVersionText(Action<string,Action> callback)
    {
        var text = baseVersion + ".steam";
        callback.Invoke(text, GetOnButtonClick());
    }

    public override Action GetOnButtonClick()
    {
        return null;
    }
}
