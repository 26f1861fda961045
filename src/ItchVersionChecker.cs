/*
 * Asks the itch.io API for the latest build on a platform channel and turns the reply into a
 * version label plus a click action that opens the game's store page. The request runs
 * asynchronously; its completion handler reads the result, hands the label to the caller's
 * callback and only then disposes the request.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

[CreateAssetMenu]
public class ItchVersionChecker : GameVersionChecker
{
    private const string onlineURL = "https://jannikboysen.itch.io/shutterstroll";
    protected readonly string channelLinux = "release-linux";
    protected readonly string channelOsx = "release-osx";
    protected readonly string channelWindows = "release-win";

    /// <summary>
    /// Always returns the Windows channel; the Linux and macOS channel names are declared alongside
    /// it.
    /// </summary>
    protected string GetChannel()
    {
        return channelWindows;
    }

    public override void GetVersionText(Action<string,Action> callback)
    {
        var channel = GetChannel();
        var url = "https://itch.io/api/1/x/wharf/latest?target=jannikboysen/shutterstroll&channel_name=" + channel;
        var request = UnityWebRequest.Get(url);
        request
            .SendWebRequest()
            .completed += _ =>
            {
                ReadResponse(request, callback);
                request.Dispose();
            };
    }

    private void ReadResponse(UnityWebRequest request, Action<string, Action> callback)
    {
        // On a connection or HTTP error the label becomes empty but the click action is still passed.
        if (request.result != UnityWebRequest.Result.Success)
        {
            callback?.Invoke(string.Empty, GetOnButtonClick());
        }
        else
        {
            // Expects JSON with a "latest" field.
            var latestVersion = JsonUtility.FromJson<VersionNumber>(request.downloadHandler.text);

            // Exact string comparison, so any difference counts as an update: running 1.4.2 with
            // 1.4.3 reported gives "v1.4.2.itch (Update Available)", while a match gives just
            // "v1.4.2.itch".
            var isUpToDate = latestVersion.latest.Equals(Application.version);
            var text = baseVersion + ".itch";
            
            if(!isUpToDate)
            {
                text+= " (Update Available)";
            }
            callback.Invoke(text, GetOnButtonClick());
        }
    }

    public override Action GetOnButtonClick()
    {
        return OnButtonClick;
    }

    private void OnButtonClick()
    {
        Application.OpenURL(onlineURL);
    }
}
