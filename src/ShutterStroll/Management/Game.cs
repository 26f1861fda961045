/*
 * Persistent singleton hub. The first instance survives scene loads; it builds the event bus,
 * scene manager, file manager and game state, loads and applies settings, and initializes audio,
 * activity and every extra manager listed in the inspector. Later copies destroy themselves. Other
 * code reaches these services through Game.Instance. Starting a game sets the game state's seed,
 * then raises TO_ISLAND or RESTART_SCENE for SceneManager to act on.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using ShutterStroll.Player;
using ShutterStroll.UI;
using DentedPixel;
using ShutterStroll.Photos;
using NorvaLio.DevConsole;
using NorvaLio;

using Seed = ShutterStroll.Management.Seed;

namespace ShutterStroll.Management
{
    public class Game : MonoBehaviour
    {
        [Header("Cross Scene")]

        public static Game Instance;
        public GameSettings Settings;
        [HideInInspector] public CameraLook Camera;
        [HideInInspector] public PlayerInput input;
        public AudioManager audioManager;
        public IslandNames Names;
        public EventManager events;
        public FileManager fileManager;
        public GameState GameState;
        public SceneManager sceneManager;
        public ActivityController activity;


        [SerializeField] private IManager[] miscManagers;


        private void Awake()
        {

            //Singleton
            if (Instance == null)
                Instance = this;
            else
            {
                // Returning here stops a duplicate from re-running setup and replacing the
                // services.
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
            // Must exist before SceneManager, whose constructor subscribes to it.
            events = new EventManager();
            sceneManager = new SceneManager(this);
            // Creates the photo folder, which PhotoAlbumMananger lists later in this method.
            fileManager = new FileManager(this);

            GameState = new GameState(this);
            // Settings are loaded before audio init, because AudioManager applies volumes from
            // them.
            Settings.Load();
            audioManager.Init(this);
            Settings.Apply();
            activity.Init(this);


            // These run last, so they can use every service set up above.
            foreach (var manager in miscManagers)
            {
                manager.Initialize(this);
            }
        }

        private void Start()
        {
            new SimpleConsoleCommand("seed", "Visits island with given seed.", "<seed:int>", CommandVisitIsland, true);
            new SimpleConsoleCommand("fps", "Sets maximum FPS.", "<fps:int>", CommandFPS, false);
        }

        public void StartGameRandom()
        {
            GameState.NextIsland(Random.Range(0, 99999999));

            events.TriggerEvent(EventManager.EventType.TO_ISLAND);
        }

        public void StartGameSeeded(int seed)
        {
            GameState.PrepareRegular(seed);

            events.TriggerEvent(EventManager.EventType.TO_ISLAND);
        }

        public void SetSeedAndRestart(int inputSeed)
        {
            GameState.NextIsland(inputSeed);

            events.TriggerEvent(EventManager.EventType.RESTART_SCENE);
        }


        #region Console Commands

        public string CommandVisitIsland(string[] args)
        {
            // With no argument, reports the current seed as coordinates instead of travelling.
            if (args.Length < 1)
            {
                return GameState.Seed.GetSeedString();
            }

            // A non-numeric seed is answered with a message, and nothing loads.
            if (int.TryParse(args[0], out int seed))
            {
                StartGameSeeded(seed);
                return $"Visiting island {seed}";
            }

            return "Invalid seed!";
        }

        public string CommandFPS(string[] args)
        {
            if (args.Length < 1)
            {
                return Application.targetFrameRate.ToString();
            }

            if (int.TryParse(args[0], out int fps))
            {
                // Any parsed integer becomes the frame cap; with no argument, the current cap is
                // reported instead.
                Application.targetFrameRate = fps;
                return $"Set FPS limit to {fps}";
            }

            return "Invalid number!";
        }

        #endregion
    }
}
