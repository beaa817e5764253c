using UnityEngine;

public class GameFailScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Reloads the current scene by index, so every script starts from its initial state.
	/// </summary>
	public void RestartButtonClicked()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void HomeButtonClicked()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			UnityEngine.Advertisements.Advertisement.Show();
		}
		Time.timeScale = 1;
		// Set before the scene load so the main menu sees it when it starts.
		BGScript.BGG = true;
		Application.LoadLevel("MainMenu");
	}

}
