/*
 * Main menu screen that starts games in three ways. Each way prepares the shared game state and
 * then fires the event that moves play to the island. Start unlocks and shows the cursor and
 * announces a state change; it also caches the game singleton that the start methods use. The
 * opening tween fades the canvas in and slides each button in from 500 units to its left, with
 * later buttons taking longer.
 */
using ShutterStroll.Management;
using NorvaLio;
using System;
using UnityEngine;

namespace ShutterStroll.UI
{
    public class MainMenu : UIScreen
    {
        private Game gameManager;
        [SerializeField]
        private UIMemoryScreen m_Memories;

        [Header("Tweening References")]
        [SerializeField]
        private GameObject[] m_Buttons;


        void Start()
        {
            gameManager = Game.Instance;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            gameManager.events.TriggerEvent(EventManager.EventType.GAME_STATE_CHANGED);
        }

        protected override void TweenIn()
        {
            LeanTween.alphaCanvas(m_CanvasGroup, 1, 0.35f).setFrom(0f);
            for (int i = 0; i < m_Buttons.Length; i++)
            {
                float x = m_Buttons[i].transform.localPosition.x;
                // Button i slides for 0.15 + i * 0.075 seconds, for example 0.3 for the third (i =
                // 2), giving a staggered entrance that ends at each button's placed X.
                LeanTween.moveLocalX(m_Buttons[i], x, 0.15f + (i * 0.075f)).setFrom(x - 500f).setEase(LeanTweenType.easeOutQuad);
            }
        }

        public void StartGameNormal()
        {
            // The integer overload of Random.Range excludes its upper bound, so seeds run from 0
            // to 99999998.
            gameManager.GameState.PrepareRegular(UnityEngine.Random.Range(0, 99999999));
            gameManager.events.TriggerEvent(EventManager.EventType.TO_ISLAND);
        }

        public void StartGameSeeded(int seed)
        {
            gameManager.GameState.PrepareRegular(seed);
            gameManager.events.TriggerEvent(EventManager.EventType.TO_ISLAND);
        }

        public void StartGameDaily()
        {

            string year = DateTime.Now.Year.ToString("D4");
            string month = DateTime.Now.Month.ToString("D2");
            string day = DateTime.Now.Day.ToString("D2");
            // The seed string is a leading 2 followed by a four-digit year and a two-digit month
            // and day, nine characters in all, so each local date yields one fixed string.
            string seed = "2" + year + month + day;

            gameManager.GameState.PrepareDaily(seed);
            gameManager.events.TriggerEvent(EventManager.EventType.TO_ISLAND);
        }

        public void Quit()
        {
            UIModalWindow.Instance.Show("Really Leave?", "I hope you enjoyed your stroll. Are you sure you don't want to stay for one more?",
                    "Yes, leave", "No, stay", (i) =>
                    {
                        // Index 0 is the first label, the one that confirms leaving.
                        if (i == 0)
                        {
                            QuitGame();
                        }
                    });
        }

        public void OpenMemories()
        {
            m_Memories.Show();
        }

        void QuitGame()
        {
            Application.Quit();
        }
    }
}
