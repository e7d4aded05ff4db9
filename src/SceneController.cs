/*
 * Loads scenes either at once or asynchronously, holding an async load before activation until
 * ActivateSceneAsyncLoaded releases it. Only the latest async load is tracked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    AsyncOperation loadingScene;

    public void ChangeScene(string scene)
    {
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
    }

    public void LoadSceneAsync(string scene)
    {
        loadingScene = SceneManager.LoadSceneAsync(scene);
        loadingScene.allowSceneActivation = false;
    }

    public void ActivateSceneAsyncLoaded()
    {
        if (loadingScene != null)
        {
            loadingScene.allowSceneActivation = true;
            // Clearing the reference makes repeat calls do nothing.
            loadingScene = null;
        }
    }

}
