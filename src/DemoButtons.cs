using ShutterStroll.Management;
using UnityEngine;

/// <summary>
/// Button targets for the demo build.
/// </summary>
public class DemoButtons : MonoBehaviour
{
    public void BackToMenu()
    {
        // Resets the game state, then loads the menu scene through the game's scene manager.
        Game.Instance.GameState.ResetGameState();
        Game.Instance.sceneManager.LoadScene("MainMenu", false);
    }
    
    public void Quit()
    {
        Application.Quit();
    }
    
}
