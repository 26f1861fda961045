/*
 * Manages photo files in a folder under the persistent data path and creates that folder on
 * construction. Photo names come from the island's coordinate seed string or a daily name, plus an
 * optional timestamp. TakeScreenshot captures the screen to that path, signs the file with the
 * seed and registers it in the photo album. SavePhoto writes an already rendered texture. Both
 * record the path in the shared static lastPath, which LoadLastImage reads back. A helper also
 * pushes a file into the Steam screenshot library and sets its location text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using ShutterStroll.Photos;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ShutterStroll.Management
{
    public class FileManager
    {

        /// <summary>
        /// Static, so it is shared by every instance; both save paths set it before the file exists
        /// on disk.
        /// </summary>
        public static string lastPath = "";

        private const string PHOTO_PATH = "/Photos/";
        private const string PHOTO_EXTENSION = ".png";

        /// <summary>
        /// A fixed culture keeps the date text in file names the same whatever the player's locale.
        /// </summary>
        private static readonly CultureInfo dateFormat = CultureInfo.CreateSpecificCulture("es-ES");

        private readonly Game gameManager;

        public FileManager(Game gameManager)
        {
            this.gameManager = gameManager;

            //If photo folder doesn't exist, create it
            if (!Directory.Exists(Application.persistentDataPath + PHOTO_PATH))
            {
                Directory.CreateDirectory(Application.persistentDataPath + PHOTO_PATH);
            }
        }



        public void WriteFile(string name)
        {

        }

        public async void TakeScreenshot(bool isDaily)
        {
            string path = GetPhotoPath(isDaily);
            lastPath = path;

            // Unity writes the capture file later rather than during this call, so signing waits a
            // fixed second before touching it.
            ScreenCapture.CaptureScreenshot(path);
            await Task.Delay(1000);
            // The signature uses the current seed, the same one the file name was built from.
            PhotoAuthentication.SignPhoto(path, Game.Instance.GameState.Seed.GetSeed());
            PhotoAlbumMananger.instance.AddPhoto(path);
        }

        private async Task AddScreenShotToSteam(string path, int width, int height)
        {
            // Any exception is logged as a warning and not passed on.
            try
            {
                Debug.Log($"STEAMWORKS: Attempting to save screenshot with {width}x{height} dimensions...");
                await Task.Delay(2000);
                var status = SteamScreenshots.AddScreenshot(path, string.Empty, width, height);
                //Wait till screenshot was added or at most 12.5 seconds
                int wait = 0;
                while (status == null && wait < 25)
                {
                    await Task.Delay(500);
                    wait++;
                }

                if (status == null)
                {
                    Debug.LogWarning("STEAMWORKS: Screenshot could not be saved.");
                    return;
                }
                await Task.Delay(100);
                // The location text is the seed's coordinate string.
                var locationSet = status?.SetLocation(Game.Instance.GameState.Seed.GetSeedString());
                Debug.Log($"STEAMWORKS: Setting screenshot location worked: {locationSet}");
            }
            catch (Exception e)
            {
                Debug.LogWarning("STEAMWORKS: Adding screenshot failed. Reason: " + e.Message);
            }

            await Task.CompletedTask;
        }

        private string GetPhotoPath(bool isDaily)
        {
            string path = GetPhotoFolderPath();

            // For example, seed 445 gives 00°00'N 04°45'E as the base name.
            path += isDaily ? GetDailyFileName() : Game.Instance.GameState.Seed.GetSeedString(); //If the island is a daily island, save using daily name, else use island name

            // Without this setting, a later photo of the same island gets the same path and
            // replaces the earlier file.
            if (Game.Instance.Settings.AllowMultiplePhotos) //If player wants to save multiple photos
            {
                string multiplePath = "_" + DateTime.Now.ToString("G", dateFormat);
                // Spaces, slashes and colons in the timestamp become underscores and dashes so the
                // text can be part of a file name.
                multiplePath = multiplePath.Replace(' ', '_');
                multiplePath = multiplePath.Replace('/', '-');
                multiplePath = multiplePath.Replace(':', '-');

                path += multiplePath;
            }

            path += PHOTO_EXTENSION;

            return path;
        }

        /// <summary>
        /// Encodes to PNG and writes to a freshly built path, storing that path in lastPath in the
        /// same expression.
        /// </summary>
        public void SavePhoto(Texture2D tex, bool isDaily)
        {
            // Encode texture into PNG
            byte[] bytes = tex.EncodeToPNG();

            //Write to file
            File.WriteAllBytes(lastPath = GetPhotoPath(isDaily), bytes);
        }

        //Returns string of the full folder path for photos "C:/users/username/appdata/locallow/.."
        public static string GetPhotoFolderPath()
        {
            return Application.persistentDataPath + PHOTO_PATH;
        }

        /// <summary>
        /// Returns null when lastPath names no existing file.
        /// </summary>
        public Texture2D LoadLastImage()
        {
            Texture2D imageTexture = null;
            if (File.Exists(lastPath))
            {
                byte[] fileBytes = File.ReadAllBytes(lastPath);
                // The 2×2 size is a placeholder; LoadImage resizes the texture to the decoded
                // image.
                imageTexture = new Texture2D(2, 2);
                imageTexture.LoadImage(fileBytes);
            }
            return imageTexture;
        }

        private string GetDailyFileName()
        {
            // Short date with slashes turned into dashes, so all daily photos from one day share a
            // name unless timestamps are appended.
            return ("dailyIsland_" + DateTime.Now.ToString("d", dateFormat)).Replace('/', '-');
        }



    }
}
