using System;
using System.Diagnostics;
using System.IO;
using NorvaLio.DevConsole;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Debug = UnityEngine.Debug;
using Process = System.Diagnostics.Process;

public class DevCommands : MonoBehaviour
{

    void Start()
    {
        // These commands are only constructed, not stored here, so any registration with the
        // console has to happen inside the SimpleConsoleCommand constructor.
        new SimpleConsoleCommand(
            "lospec",
            "Toggle off postprocessing.",
            null, LospecCommand
            );
        new SimpleConsoleCommand(
            "data",
            "Open the game data.",
            null, OpenData
            );
    }

    public string LospecCommand(string[] args)
    {
        UniversalAdditionalCameraData camData = Camera.main.GetUniversalAdditionalCameraData();
        // This flips the current state, so running the command twice restores post-processing.
        camData.renderPostProcessing = !camData.renderPostProcessing;
        
        return "Toggled postprocessing";
    }

    string OpenData(string[] args)
    {
        // Spaces are escaped by hand because OpenURL takes a URL, and a raw space in the
        // persistent data path would break it.
        string dataPath = "file://" + Application.persistentDataPath;
        dataPath = dataPath.Replace(" ", "%20");
        Application.OpenURL(dataPath);
        return "Opening data folder...";
    }
    
    /// <summary>
    /// Not called from the shown code.
    /// </summary>
    void OpenMac(string path) 
    {
        bool openInsidesOfFolder = false;
        // try mac
        string macPath = path.Replace("\\", "/"); // mac finder doesn't like backward slashes

        // A folder is opened to show its contents; a file is passed with -R so Finder reveals it
        // in its folder.
        if (Directory.Exists(macPath)) // if path requested is a folder, automatically open insides of that folder
        {
            openInsidesOfFolder = true;
        }

        // The path is wrapped in quotes so the open command takes a path with spaces as one
        // argument.
        if (!macPath.StartsWith("\"")) {
            macPath = "\"" + macPath;
        }
        if (!macPath.EndsWith("\"")) {
            macPath = macPath + "\"";
        }

        string arguments = (openInsidesOfFolder ? "" : "-R ") + macPath;
        try {
            Process.Start ("open", arguments);
        } catch (System.ComponentModel.Win32Exception e) {
            // tried to open mac finder in windows
            // just silently skip error
            // we currently have no platform define for the current OS we are in, so we resort to this
            e.HelpLink = ""; // do anything with this variable to silence warning about not using it
        }
    }
}
