// Stand-in for the Steamworks SDK wrapper's SteamScreenshots and Steamworks.Data.Screenshot; no Steam client runs here.
namespace Steamworks
{
    public static class SteamScreenshots
    {
        /// <summary>
        /// Null: without a Steam client no screenshot is added.
        /// </summary>
        public static Data.Screenshot? AddScreenshot(string filename, string thumbnail, int width, int height) => null;
    }
}

namespace Steamworks.Data
{
    public struct Screenshot
    {
        /// <summary>
        /// False: without a Steam client no location is stored.
        /// </summary>
        public bool SetLocation(string location) => false;
    }
}
