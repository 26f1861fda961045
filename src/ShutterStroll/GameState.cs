/*
 * Tracks the current run: menu or playing, regular or daily mode, the island seed and whether a
 * photo has been taken. Each of the three entry methods clears the run, sets the seed, switches to
 * PLAYING and only then raises GAME_STATE_CHANGED, so listeners read a complete state.
 * ResetGameState alone raises nothing and keeps the old seed. HasTakenPhoto is set by the
 * TAKE_PICTURE listener registered in the constructor.
 */
using NorvaLio;

namespace ShutterStroll {
  public class GameState {
    private readonly EventManager eventManager;
    public bool HasTakenPhoto;
    public GameMode Mode;
    public State CurrentState = State.MENU;
    public Management.Seed Seed;

    public GameState(Management.Game game) {
      eventManager = game.events;
      Seed = new Management.Seed();
      eventManager.StartListening(EventManager.EventType.TAKE_PICTURE,
        () => { HasTakenPhoto = true; });
      ResetGameState();
    }

    public void ResetGameState() {
      Mode = GameMode.REGULAR;
      CurrentState = State.MENU;
      HasTakenPhoto = false;
    }

    public void PrepareDaily(string seed) {
      ResetGameState();
      // int.Parse throws on text that is not a whole number in int range, after the reset but
      // before the seed, mode or state are set.
      Seed.SetSeed(int.Parse(seed));
      Mode = GameMode.DAILY;
      CurrentState = State.PLAYING;
      eventManager.TriggerEvent(EventManager.EventType.GAME_STATE_CHANGED);
    }

    public void PrepareRegular(int seed) {
      ResetGameState();
      Seed.SetSeed(seed);
      Mode = GameMode.REGULAR;
      CurrentState = State.PLAYING;
      eventManager.TriggerEvent(EventManager.EventType.GAME_STATE_CHANGED);
    }

    public void NextIsland(int seed) {
      ResetGameState();
      Seed.SetSeed(seed);
      Mode = GameMode.REGULAR;
      CurrentState = State.PLAYING;
      eventManager.TriggerEvent(EventManager.EventType.GAME_STATE_CHANGED);
    }

    public enum GameMode {
      REGULAR,
      DAILY
    }

    public enum State {
      PLAYING,
      MENU
    }
  }
}
