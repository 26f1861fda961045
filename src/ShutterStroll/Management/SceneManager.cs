/*
 * Switches scenes behind a loading screen. The constructor subscribes to the game's scene events
 * and additively loads the LoadingScreen scene, which stays loaded because only the previously
 * active scene is ever unloaded. A load fades the screen in, unloads the old scene, and loads the
 * new one additively. It can then wait for LOAD_FINISHED before it makes the new scene active and
 * fades out.
 */
using System.Collections;
using System.Collections.Generic;
using NorvaLio;
using ShutterStroll.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

namespace ShutterStroll.Management
{
    public class SceneManager
    {
        private const string MAIN_MENU = "MainMenu";
        private const string ISLAND = "3D Island";

        private Coroutine _loadCoroutine;
        /// <summary>
        /// Set by LOAD_FINISHED and cleared at the start of each load, so only a signal raised
        /// during the current load ends the wait.
        /// </summary>
        private bool codeFinished;

        private readonly Game gameManager;
        private LoadingScreen sceneTransitionAnim;

        public SceneManager(Game gameManager)
        {
            this.gameManager = gameManager;

            //Add events
            EventManager events = gameManager.events;
            events.StartListening(EventManager.EventType.TO_MENU, () =>
            {
                LoadScene(MAIN_MENU);
            });

            events.StartListening(EventManager.EventType.TO_ISLAND, () =>
            {
                LoadScene(ISLAND, true);
            });

            events.StartListening(EventManager.EventType.RESTART_SCENE, () =>
            {
                ReloadScene();
            });

            events.StartListening(EventManager.EventType.LOAD_FINISHED, () =>
            {
                codeFinished = true;
            });


            //Register animations
            UnitySceneManager.LoadSceneAsync("LoadingScreen", LoadSceneMode.Additive).completed += (asyncOperation) =>
            {
                // Runs only once the loading-screen scene has finished loading; loads use
                // sceneTransitionAnim, so they need this to have run first.
                sceneTransitionAnim = GameObject.Find("LoadingScreen").GetComponent<LoadingScreen>();
            };

        }

        public void LoadScene(string name, bool waitForCode = false)
        {
            // A request made while another load is running is dropped, not queued.
            if (_loadCoroutine != null) return; //Only one load at a time.

            _loadCoroutine = gameManager.StartCoroutine(LoadSceneAsync(name, waitForCode));

        }



        public void ReloadScene()
        {
            // Each load ends by making its new scene active, so this reloads the gameplay scene
            // rather than the loading screen.
            LoadScene(UnitySceneManager.GetActiveScene().name, true);
        }

        IEnumerator LoadSceneAsync(string newScene, bool waitForCode)
        {
            //Reset code finished flag
            codeFinished = false;

            string oldScene = UnitySceneManager.GetActiveScene().name;

            //Fade loading screen in
            yield return sceneTransitionAnim.FadeToLoadingScreen();

            var sceneUnloading = UnitySceneManager.UnloadSceneAsync(oldScene);
            while (!sceneUnloading.isDone)
            {
                yield return null;
            }

            // prevent loaded scene from activating when done loading
            AsyncOperation load = UnitySceneManager.LoadSceneAsync(newScene, LoadSceneMode.Additive);
            // While activation is held, progress stops at 0.9, so the next loop waits for that
            // value rather than for isDone.
            load.allowSceneActivation = false;

            // Wait until we are done loading the scene
            while (load.progress < 0.9f)
            {
                yield return null;
            }

            load.allowSceneActivation = true;
            while (!load.isDone)
            {
                yield return null;
            }

            if (waitForCode)
            {
                // If LOAD_FINISHED never arrives, the loading screen stays up and no further load
                // can start.
                while (!codeFinished)
                {
                    yield return null;
                }
            }

            //Set new scene as active to switch skybox and environment lighting
            UnitySceneManager.SetActiveScene(UnitySceneManager.GetSceneByName(newScene));

            //Fade loading screen out
            yield return sceneTransitionAnim.FadeFromLoadingScreen();

            // Cleared only at the very end, which lets LoadScene accept the next request.
            _loadCoroutine = null;
        }
    }
}
