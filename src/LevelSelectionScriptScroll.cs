/*
 * Drives a lock-free level picker. It stores the chosen level 1-based, shows a Loading image and
 * loads environment selection; Back returns to the main menu.
 */
using UnityEngine;

public class LevelSelectionScriptScroll : MonoBehaviour {

	// Use this for initialization

	
	void Start () {
		Time.timeScale = 1;
	}
	
	public void LevelButtonClicked (int level) {
	GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("CurrentLevel", level + 1);
		// The image is enabled before the blocking LoadLevel call, so it stays on screen while the
		// next scene loads.
		GameObject.Find ("Loading").GetComponent<UnityEngine.UI.Image> ().enabled = true;
		Application.LoadLevel ("Environment Selection");
	}
	
	void Update () {
	
	}

	public void BackButtonClicked()
	{
	GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel ("MainMenu");
	}
}
