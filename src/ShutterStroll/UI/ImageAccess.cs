/*
 * Opens external web pages and the local photo folder from menu buttons. Each web link goes
 * through OpenWithWarning, which reads a preference file. Unless the user has turned the notice
 * off, it shows a modal naming the link before opening it. The photo folder is opened as a file
 * URL, and a separate helper builds a quoted argument for the system open command.
 */
using UnityEngine;
using System;
using System.IO;
using ShutterStroll.Management;
using NorvaLio;
using NorvaLio.Savefiles;

namespace ShutterStroll.UI
{
    public class ImageAccess : MonoBehaviour
    {
        const string prefFileName = "config";
        const string showBrowserWarningKey = "showBrowserWarning";


        const string twitterURL = "https://twitter.com/search?q=%23ShutterStroll&f=live";
        const string discordURL = "https://discord.link/ShutterStroll";
        const string steamURL = "https://store.steampowered.com/app/1513480/Shutter_Stroll/";
        const string itchURL = "https://games.example/shutterstroll";
        const string monolithsURL = "https://games.example/monoliths";

        public void OpenTwitter()
        {
            OpenWithWarning(twitterURL);

        }

        public void OpenDiscord()
        {
            OpenWithWarning(discordURL);
        }

        public void OpenSteam()
        {
            OpenWithWarning(steamURL);
        }

        public void OpenItch()
        {
            OpenWithWarning(itchURL);
        }
       
        public void OpenMonoliths()
        {
            OpenWithWarning(monolithsURL);
        }

        void OpenWithWarning(string url)
        {
            // The warning flag defaults to true when the key is absent, so the notice appears
            // until the user opts out.
            PrefsSaveFile prefFile = SaveFiles.GetSaveFile<PrefsSaveFile>(prefFileName, false);

            if(prefFile.GetBool(showBrowserWarningKey, true))
            {
                UIModalWindow.Instance.Show("Opening Link...", "The following link will open in your default web browser:\n" + url,
                    "Okay!", "Don't remind me", (i) =>
                    {
                        // Button index 1 is the second label, so only that choice turns the notice
                        // off; the link opens whichever button is chosen.
                        if (i == 1)
                        {
                            prefFile.SetBool(showBrowserWarningKey, false);
                        }
                        Application.OpenURL(url);
                    });
            }
            else
            {
                Application.OpenURL(url);
            }
        }

        public void OpenLocal()
        {
            string path = "file://" + FileManager.GetPhotoFolderPath();
            // Spaces are percent-encoded because the path is handed over as a URL; no other
            // character is escaped.
            path = path.Replace(" ", "%20");
            Application.OpenURL(path);
        }

        private const string backslash = "\\";
        void OpenMac(string path)
        {


            bool openInsidesOfFolder = false;

            // mac paths are written with forward slashes (/), not backslashes (\)
            string macPath = path.Replace(backslash, "/");

            if (Directory.Exists(macPath)) // if path requested is a folder, automatically open insides of that folder
            {
                openInsidesOfFolder = true;
            }

            // add quotes to beginning and end if not present, as paths might contain spaces
            if (!macPath.StartsWith("\""))
            {
                macPath = "\"" + macPath;
            }
            if (!macPath.EndsWith("\""))
            {
                macPath = macPath + "\"";
            }

            // An existing folder is opened directly; any other path gets -R so the open command
            // reveals it inside its parent folder instead of opening it.
            string arguments = (openInsidesOfFolder ? "" : "-R ") + macPath;

            try
            {
                System.Diagnostics.Process.Start("open", arguments);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                e.HelpLink = "";

            }
        }

    }
}
