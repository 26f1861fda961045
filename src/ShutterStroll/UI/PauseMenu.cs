/*
 * Pause screen driven by the PAUSE, UNPAUSE and ENTER_BOAT events instead of direct calls; its
 * Continue button fires UNPAUSE, which comes back here to close it. Opening shows the screen,
 * fires UI_OPEN, sets the shared paused flag and unfocuses the camera. It also shows the last
 * photo if one was taken. Closing always hides the options without applying them and clears the
 * paused flag; unless the boat interrupts, it also fires UI_CLOSE and refocuses the camera.
 */
using ShutterStroll.Management;
using NorvaLio;
using UnityEngine;
using UnityEngine.UI;

namespace ShutterStroll.UI
{
    public class PauseMenu : UIScreen
    {
        [SerializeField]
        private OptionsMenu options;
        [SerializeField]
        private UIScreen controls;
        [SerializeField]
        private RawImage photoTaken;

        private Game gameManager;
        /// <summary>
        /// Fetches the game singleton on first use, so the event subscriptions in OnEnable find it
        /// without separate setup.
        /// </summary>
        private Game Game
        {
            get
            {
                if (gameManager == null)
                {
                    gameManager = Game.Instance;
                }
                return gameManager;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            Clear();
        }

        private void OnEnable()
        {
            Game.events.StartListening(EventManager.EventType.PAUSE, EnableUI);
            Game.events.StartListening(EventManager.EventType.UNPAUSE, Unpause);
            Game.events.StartListening(EventManager.EventType.ENTER_BOAT, EnterBoat);
        }
         private void OnDisable()
        {
            Game.events.StopListening(EventManager.EventType.PAUSE, EnableUI);
            Game.events.StopListening(EventManager.EventType.UNPAUSE, Unpause);
            Game.events.StopListening(EventManager.EventType.ENTER_BOAT, EnterBoat);
        }

        void Unpause() => DisableUI();
        /// <summary>
        /// Entering the boat closes the menu as interrupted, so UI_CLOSE is not fired and the
        /// camera is not refocused here.
        /// </summary>
        void EnterBoat() => DisableUI(true);


        void EnableUI()
        {
            Show();
            Game.events.TriggerEvent(EventManager.EventType.UI_OPEN);
            PauseMenuControls.paused = true;
            Game.Camera.Focused = false;
            FillInPicture();
        }

        void DisableUI(bool interrupted = false)
        {
            options.Hide(false);
            Hide();
            if(!interrupted)
            {
                Game.events.TriggerEvent(EventManager.EventType.UI_CLOSE);
                Game.Camera.Focused = true;
            }
            PauseMenuControls.paused = false;
        }

        public void Continue()
        {
            Game.events.TriggerEvent(EventManager.EventType.UNPAUSE);
        }

        public void ShowOptions()
        {
            options.Show();
        }

        public void ShowControls()
        {
            controls.Show();
        }

        /// <summary>
        /// Button target: marks the current island as a favourite, or forgets it if it is one.
        /// </summary>
        public void ToggleFavourite()
        {
            int seed = Game.GameState.Seed.GetSeed();
            if (MemoriesManager.Instance.IsFavourite(seed))
                MemoriesManager.Instance.RemoveFavourite(seed);
            else
                MemoriesManager.Instance.SetFavourite(seed);
        }

        public void ExitToMenu()
        {
            // The game state is reset before TO_MENU fires, so listeners reacting to that event
            // see the cleared state.
            Game.GameState.ResetGameState();
            Game.events.TriggerEvent(EventManager.EventType.TO_MENU);
        }

        private void FillInPicture()
        {
            if(!Game.GameState.HasTakenPhoto)
            {
                photoTaken.enabled = false;
                return;
            }

            // Reads the field directly; the Game property has already filled it by the time
            // EnableUI calls this.
            photoTaken.texture = gameManager.fileManager.LoadLastImage();
            photoTaken.enabled = true;
        }
    }
}
