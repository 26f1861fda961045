/*
 * Mirrors the game's state into a Discord rich-presence activity. Init creates the client and its
 * activity manager, subscribes UpdateState to GAME_STATE_CHANGED and publishes the current state
 * at once. From then on, every state change rebuilds the activity and sends it. Update pumps the
 * client's callbacks each frame, which is what lets the result of each send be logged, and the
 * client is disposed on quit. Until Init runs, the client is null and both Unity hooks do nothing.
 */
using System;
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll {
  public class DiscordController : MonoBehaviour {
    private const long DiscordClientId = 0;
    public IslandNames names;
    private Discord.ActivityManager activities;
    private Discord.Activity currentActivity;
    private Discord.Discord discord;
    private Game Game;

    private void Update() {
      discord?.RunCallbacks();
    }

    private void OnApplicationQuit() {
      discord?.Dispose();
    }

    public void Init(Game game) {
      // NoRequireDiscord lets creation go ahead when no Discord client is running, instead of
      // requiring one.
      discord = new Discord.Discord(DiscordClientId, (UInt64) Discord.CreateFlags.NoRequireDiscord);
      activities = discord.GetActivityManager();
      Game = game;
      Game.events.StartListening(EventManager.EventType.GAME_STATE_CHANGED, UpdateState);
      InitializeActivity();
    }

    private void UpdateState() {
      var state = Game.GameState;
      switch (state.CurrentState) {
        case GameState.State.PLAYING:
          currentActivity = GetGameActivity(state);
          break;
        case GameState.State.MENU:
          currentActivity = new Discord.Activity {
            State = "Preparing Exploration",
            Assets = {
              LargeImage = "shutterstroll_icon"
            }
          };
          break;
        default:
          currentActivity = new Discord.Activity {
            State = "Idle"
          };
          break;
      }

      UpdateActivity(currentActivity);
    }

    /// <summary>
    /// Details reads "On " plus a place and State reads the goal. A daily run gives "On Daily
    /// Island". A seed with a known name gives "On " plus that name, and State becomes the
    /// coordinates, replacing "Exploring" or "Returning to boat". Any other seed gives "On " plus
    /// the coordinates. The compass image after a photo is kept in every case.
    /// </summary>
    private Discord.Activity GetGameActivity(GameState state) {
      string topText = "On ";
      string bigImageKey = "shutterstroll_icon";
      string bottomText = "Exploring";

      // After a photo, the big image and text switch to the return-to-boat goal.
      if (state.HasTakenPhoto) {
        bigImageKey = "compass";
        bottomText = "Returning to boat";
      }

      if (state.Mode == GameState.GameMode.DAILY) {
        topText += "Daily Island";
      }
      else if (names.HasName(state.Seed.GetSeed())) {
        topText += names.GetName(state.Seed.GetSeed());
        bottomText = Seed.SeedToCoordinates(state.Seed.GetSeed());
      }
      else {
        topText += Seed.SeedToCoordinates(state.Seed.GetSeed());
      }

      return new Discord.Activity {
        Details = topText,
        State = bottomText,
        Assets = {
          LargeImage = bigImageKey
        }
      };
    }

    private void InitializeActivity() {
      UpdateState();
    }

    private void UpdateActivity(Discord.Activity activity) {
      activities.UpdateActivity(activity, res => {
        if (res == Discord.Result.Ok)
          Debug.Log("Discord: Activity successfully updated");
        else
          Debug.LogError(res);
      });
    }
  }
}
