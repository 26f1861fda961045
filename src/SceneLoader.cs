/*
 * LoadToScene spawns a copy of the fade prefab. LoadSceneAsync loads a scene additively, activates
 * it, then unloads the old scene.
 */
using System.Collections;
using NorvaLio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : ScriptableObject
{
	public ScreenFade screenFade;
	public string loadingScreenScene;

	public void LoadToScene(string newScene)
	{
		Instantiate(screenFade.gameObject).GetComponent<ScreenFade>();
	}

	private IEnumerator LoadSceneAsync(string oldSceneName, string newSceneName)
	{
		AsyncOperation loadingNewScene = SceneManager.LoadSceneAsync(newSceneName, LoadSceneMode.Additive);
		loadingNewScene.allowSceneActivation = false;

		// While activation is held, Unity stops progress at 0.9, so this loop waits for loading to
		// finish.
		while (loadingNewScene.progress < 0.9f)
		{
			yield return null;
		}

		loadingNewScene.allowSceneActivation = true;

		while (!loadingNewScene.isDone)
		{
			yield return null;
		}

		SceneManager.UnloadSceneAsync(oldSceneName);
	}
}
