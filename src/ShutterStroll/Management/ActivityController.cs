using UnityEngine;

namespace ShutterStroll.Management
{
    /// <summary>
    /// Starts the activity services on its own object: Discord's presence and the Steam controller.
    /// </summary>
    public class ActivityController : MonoBehaviour
    {
        public void Init(Game game)
        {
            GetComponent<DiscordController>().Init(game);
            GetComponent<SteamController>().Init(this);
        }
    }
}
