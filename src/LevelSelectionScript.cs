/*
 * Drives the level-select screen. A lock is shown over every level button past the unlocked count.
 * Picking a level stores it 1-based, shows an interstitial and loads bus selection.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	// Use this for initialization
	public GameObject [] locks;
	
	void Start () {
		Time.timeScale = 1;
		int totalLevels = PlayerPrefs.GetInt ("totalLevels" , 1);
		
		// Every lock is turned on first, so locks must hold at least ten entries.
		for(int i = 0 ; i < 10 ; i++)
		{
			locks[i].SetActive(true);
		}
		
		// For example, totalLevels 3 unlocks indices 0 to 2.
		for(int i = 0 ; i < totalLevels && i < locks.Length ; i++)
		{
			locks[i].SetActive(false);
		}
	}
	
	public void LevelButtonClicked (int level) {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		// Buttons pass a 0-based index, while GameCompleteScript builds scene names from the
		// 1-based value.
		PlayerPrefs.SetInt ("CurrentLevel", level + 1);
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		Application.LoadLevel("BusSelection");
	}
	
	void Update () {
	
	}

	public void BackButtonClicked()
	{
	GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		BGScript.BGG = true;
		Application.LoadLevel ("MainMenu");
	}
}
