/*
 * Shows a loading panel and loads a scene by build index in the background, updating a slider and
 * a percentage label each frame until the new scene activates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public GameObject LoadingObject;
    public Slider sliders;
    public Text txt;
    AsyncOperation async = null;


    public void loadScreen(int LVL)
    {
        StartCoroutine(LoadingScreen(LVL));
    }

    IEnumerator LoadingScreen(int lvl)
    {

        LoadingObject.SetActive(true);
		async = SceneManager.LoadSceneAsync(lvl);
		// With activation held back, Unity stops progress at 0.9 and isDone stays false until
		// activation is allowed.
		async.allowSceneActivation = false ;

		while (!async.isDone) { 

			sliders.value = async.progress ;
			// Progress is rescaled so 0.9 reads as full; for example, 0.45 becomes 0.5 and shows
			// "50%".
			float progress = Mathf.Clamp01 (async.progress / 0.9f);
			sliders.value = progress;
			txt.text = (int)(progress * 100) + "%";
			
			// Once loading is held at 0.9, activation is released, and the loop keeps yielding
			// until the scene switch completes.
			if (async.progress == 0.9f) {
				
				sliders.value = 1 ;

				async.allowSceneActivation = true;
			}
			
			yield return null;
		}
     

    }
}
