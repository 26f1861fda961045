/*
 * Decides what happens when the player touches the exit trigger. Without a photo, the objective
 * hint fades in and out and the player stays. With a photo, a regular run raises ENTER_BOAT, while
 * a daily run resets the game state and raises TO_MENU.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll {
  public class LeaveIsland : MonoBehaviour {
    [SerializeField] private CanvasGroup objective;

    private LTDescr tween;

    private void OnTriggerEnter(Collider other) {
      if (!other.CompareTag("Player")) return;
      Leave();
    }

    /// <summary>
    /// Fades the objective in and back out, like the return-to-boat hint; ignored while it runs.
    /// </summary>
    public void ShowGameObjective() {
      if (tween != null && LeanTween.isTweening(tween.id)) return;
      tween = LeanTween.alphaCanvas(objective, 1, 2).setLoopPingPong(1);
    }

    public void Leave() {
      var state = Game.Instance.GameState;
      if (!state.HasTakenPhoto) {
        ShowGameObjective();
        return;
      }

      if (state.Mode == GameState.GameMode.REGULAR) {
        Game.Instance.events.TriggerEvent(EventManager.EventType.ENTER_BOAT);
      }
      else {
        // Runs before TO_MENU, so its handlers already see MENU and no photo; the reset itself
        // raises no state-change event.
        state.ResetGameState();
        Game.Instance.events.TriggerEvent(EventManager.EventType.TO_MENU);
      }
    }
  }
}
