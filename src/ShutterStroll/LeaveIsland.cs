using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;

namespace ShutterStroll {
  public class LeaveIsland : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
      if (!other.CompareTag("Player")) return;
      Leave();
    }

    public void ShowGameObjective() {
    }

    /// <summary>
    /// Leaving needs a photo first; regular mode goes to the boat, daily mode returns to the menu.
    /// </summary>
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
        // Reset before TO_MENU so handlers already see MENU state.
        state.ResetGameState();
        Game.Instance.events.TriggerEvent(EventManager.EventType.TO_MENU);
      }
    }
  }
}
