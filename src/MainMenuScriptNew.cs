/*
 * Controls the main menu. Start initialises Unity Ads, resets the dialogs and may show the rate
 * dialog. The buttons store the chosen mode and load the next scene, or open the rate and exit
 * dialogs, which hide the menu buttons while shown.
 */
using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour {
	
	public GameObject MainMenuButtons;
	public GameObject RateUsDialog;
	public GameObject ExitDialog;
	// Use this for initialization
	void Start () 
	{
		Time.timeScale = 1;
		// Ads are initialised here, before the Home and exit buttons elsewhere check IsReady and
		// Show.
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		RateUsDialog.SetActive (false);
		ExitDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
		// The counter starts at 1 and goes up once per visit, so the dialog appears on the third,
		// sixth, ninth and later visits until the player rates.
		int showRateDialog = PlayerPrefs.GetInt ("ShowRateDialog" , 1);
		int alreadyRated = PlayerPrefs.GetInt ("AlreadyRated");
		if (alreadyRated == 0 && showRateDialog % 3 == 0) {
			ShowRateDialog ();
		}
		showRateDialog++;
		PlayerPrefs.SetInt ("ShowRateDialog" , showRateDialog);
	}
	
	
	public void FreeModeButtonClicked ()
	{
		// ModeSelection is 0 for free mode and 1 for level mode; it is only written here.
		PlayerPrefs.SetInt ("ModeSelection", 0);
		Application.LoadLevel ("Environment Selection");
	
	}
	
	public void PlayButtonClicked ()
	{
   
		PlayerPrefs.SetInt ("ModeSelection", 1);
		
		Application.LoadLevel ("LevelSelection");
		
	}

	
	// Update is called once per frame
	void Update () {
		
		// Escape, the Android back key, opens the exit dialog on each press.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			ShowExitDialog();
		}
	}
	
	public void ShowRateDialog()
	{
		RateUsDialog.SetActive (true);
		MainMenuButtons.SetActive (false);
	}
	public void LikeButtonClicked()
	{
		// Once AlreadyRated is 1, Start never shows the rate dialog again.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		
		RateUsDialog.SetActive (false);
		MainMenuButtons.SetActive (true);
		Application.OpenURL("market://details?id=com.example.busparking");
	}
	
	public void LaterButtonClicked()
	{
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive (true);
	}
	public void ShowExitDialog()
	{
		// An ad is shown first if one is ready, then the exit dialog.
		if (UnityEngine.Advertisements.Advertisement.IsReady()) {
			UnityEngine.Advertisements.Advertisement.Show();
		}
		MainMenuButtons.SetActive (false);
	ExitDialog.SetActive(true);

	}
	
	public void YesButtonClicked()
	{
		
		Application.Quit ();
		
	}
	public void NoButtonClicked()
	{
		MainMenuButtons.SetActive (true);
		ExitDialog.SetActive(false);
	}
	
	public void QuitButtonClicked()
	{
		ShowExitDialog ();
	}
	
	public void MoreAppsButtonClicked()
	{
		
		Application.OpenURL ("market://search?q=pub:Example Publisher");
	}
}
