/*
 * Handles the level-complete dialog buttons. Both buttons set timeScale back to 1, because
 * ShowGameComplete freezes time. Home may show a Unity ad before loading the main menu.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextButtonClicked()
	{
		Time.timeScale = 1;
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel" , 1);
		currentLevel  = currentLevel + 1;

		
		PlayerPrefs.SetInt ("CurrentLevel" , currentLevel);




			// Scene names are built as "Level" plus the number; for example, a stored level of 10
			// becomes 11 and loads MainMenu instead.
			if(currentLevel <= 10)
			{

				Application.LoadLevel("Level" + (currentLevel));
			}
			else
			{
				Application.LoadLevel("MainMenu");
			}
		
	}

	public void HomeButtonClicked()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			UnityEngine.Advertisements.Advertisement.Show();
		}
		Time.timeScale = 1;
		BGScript.BGG = true;
		Application.LoadLevel("MainMenu");
	}


}
