/*
 * Loads a scene by build index in the background while a panel and slider show progress.
 * Activation is held back until loading reaches the 0.9 stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingScene1 : MonoBehaviour
{
    public GameObject LoadingObject;
    public Slider sliders;
    public Text txt;
    private AsyncOperation async = null;


    public void loadScreen(int LVL)
    {
        StartCoroutine(LoadingScreen(LVL));
    }

    /// <summary>
    /// Same as LoadingScene but with no percentage text.
    /// </summary>
    private IEnumerator LoadingScreen(int lvl)
    {

        LoadingObject.SetActive(true);
		async = SceneManager.LoadSceneAsync(lvl);
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            // The raw progress is used, so the slider stops at 0.9 until the branch below sets it
            // to 1.
            sliders.value = async.progress;
  if (async.progress == 0.9f)
            {

                sliders.value = 1;
                
                // After this, isDone becomes true on a later frame and the coroutine ends.
                async.allowSceneActivation = true;
            }
            yield return null;
        }


    }
}
