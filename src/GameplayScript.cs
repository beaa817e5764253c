/*
 * Runs one level. Awake spawns a vehicle prefab from Resources. Start activates the parking spot
 * for the SelectedBus pref and hides the controls until ObjectiveDialogScript sets isGameStarted.
 * Update counts LevelTime down while the game is unpaused and starts the fail sequence at zero.
 * Fail and completion each pass through an overlay, a wait image and an interstitial before their
 * dialog. Completion unlocks the next level and pays 1000 times the level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete; 
	public Text TimeText;
	public static bool timesl;
	public Text cashh;
	public float LevelTime;
	public GameObject ssound;
    public GameObject plzwait;

	/// <summary>
	/// Remaining seconds for the level, set from LevelTime in Start.
	/// </summary>
	private float currentTime;
    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
	public GameObject bus1parkingpos;
	public GameObject bus2parkingpos;
	public GameObject bus3parkingpos;
	public GameObject bus4parkingpos;
	public GameObject bus5parkingpos;


	private int currentBus = 1;

	void Awake () {
		// This runs in Awake so the vehicle exists before the Start methods of the scene's objects
		// run.
		Instantiate (Resources.Load ("School_Driving_01", typeof(GameObject)));
		Debug.Log (FindObjectOfType<EVP.VehicleManager> ().defaultVehicle);
	}

	// Use this for initialization
	void Start () {
		// A pref outside 1–5 activates no parking spot at all.
		currentBus = PlayerPrefs.GetInt("SelectedBus" , 1);

		if(currentBus == 1)
		{
			bus1parkingpos.SetActive(true);
			
		}
		else if(currentBus == 2)
		{
			
			bus2parkingpos.SetActive(true);
		}
		else if(currentBus == 3)
		{
			
			bus3parkingpos.SetActive(true);
		}
		else if(currentBus == 4)
		{
			
			bus4parkingpos.SetActive(true);
		}
		else if(currentBus == 5)
		{
			bus5parkingpos.SetActive(true);
			
		}
		isGameStarted = false;
		isGameComplete = false;
		HideGameButtons ();
		currentTime = LevelTime;
	}

	public void HideGameButtons()
	{
		foreach (GameObject obj in GameButtons) 
		{
			obj.SetActive(false);
		}
	}

	public void ShowGameButtons()
	{
		foreach (GameObject obj in GameButtons) 
		{
			obj.SetActive(true);
		}

		// The Controls pref keeps a subset of the first three buttons: 1 hides index 2, 2 hides 0
		// and 1, and 3 hides all three, so GameButtons needs at least three entries.
		int id = PlayerPrefs.GetInt("Controls" ,1);

		if( id == 1)
		{
			GameButtons[2].SetActive(false);
		}
		else if(id == 2)
		{GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
		}
		else if(id == 3)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
			GameButtons[2].SetActive(false);

		}
	}
	

	void Update () {
		// The cash label is re-read from PlayerPrefs every frame, so any award or deduction shows
		// up at once.
		cashh.text = " " + PlayerPrefs.GetInt("UserCash");
		if(isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
		{
			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds(currentTime);
		}
		
		// Once the timer is at or below zero the fail path fires; isGameComplete keeps it from
		// repeating on later frames.
		if(isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
		{
			GameFailforAdsCalling();
			
			print("failupdTE");
			isGameComplete = true;
		}
	}
	public void times(){
				// There is no lower bound, so a penalty near the end drives the time negative and
				// the next Update fails the level.
				currentTime = currentTime - 15;
		}
	public void ShowGameOver()
	{
		GameObject.Find ("LevelFailSound").GetComponent<AudioSource> ().Play();
		isGameComplete = true;
		HideGameButtons ();
		GameFailDialog.SetActive (true);
		// The fail dialog leaves time running, unlike ShowGameComplete, which freezes it.
		Time.timeScale = 1;
		print("GameOver");
	}

	public void ShowGameComplete()
	{
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play();
		int totalLevels = PlayerPrefs.GetInt ("totalLevels" , 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel" , 1);
		
		// Only finishing the highest unlocked level unlocks another: totalLevels 3 with
		// CurrentLevel 3 becomes 4, while replaying level 2 changes nothing.
		if(currentLevel == totalLevels)
		{
			totalLevels  = totalLevels +1;
			PlayerPrefs.SetInt("totalLevels" , totalLevels);
		}
		ssound.SetActive (false);
		isGameComplete = true; 
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);
		// Time is frozen here, and GameCompleteScript sets it back to 1 on its buttons.
		Time.timeScale = 0;
		// The reward is 1000 times the level number for Level1 to Level10; any other scene name
		// earns nothing.
		if(Application.loadedLevelName == "Level1")
		{
			AddCash(1000);
		}
		else if(Application.loadedLevelName == "Level2")
		{
			AddCash(2000);
		}
		else if(Application.loadedLevelName == "Level3")
		{
			AddCash(3000);
		}
		else if(Application.loadedLevelName == "Level4")
		{
			AddCash(4000);
		}
		else if(Application.loadedLevelName == "Level5")
		{
			AddCash(5000);
		}
		else if(Application.loadedLevelName == "Level6")
		{
			AddCash(6000);
		}
		else if(Application.loadedLevelName == "Level7")
		{
			AddCash(7000);
		}
		else if(Application.loadedLevelName == "Level8")
		{
			AddCash(8000);
		}
		else if(Application.loadedLevelName == "Level9")
		{
			AddCash(9000);
		}
		else if(Application.loadedLevelName == "Level10")
		{
			AddCash(10000);
		}

	}
	/// <summary>
	/// Timed sequence: result image at once, "please wait" at 1 s, interstitial at 2 s, fail dialog
	/// at 2.5 s. Runs once a level; later calls, or one after completion, do nothing.
	/// </summary>
	public void GameFailforAdsCalling()
	{
		if (isGameComplete)
		{
			return;
		}
		isGameComplete = true;
		print ("fail");
		GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 1);
		Invoke ("AdsCalling", 2);
		Invoke ("ShowGameOver" , 2.5f);
	}
	public void GameCompleteforAdsCalling()
	{
		// Setting the flag makes Update's timeout check and GameFailforAdsCalling do nothing
		// afterwards.
		isGameComplete = true;
		GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled = true;
		Invoke ("PleaseWaitImage", 1);
		Invoke ("AdsCalling", 2);
		Invoke ("ShowGameComplete" , 2.5f);
	}
	public void PleaseWaitImage()
	{if (GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled)
		{
			GameObject.Find ("failImg").transform.GetComponent<Image> ().enabled = false;
		}
		if (GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled)
		{
			GameObject.Find ("completeImg").transform.GetComponent<Image> ().enabled = false;
		}
		plzwait.SetActive (true);
	}
	void AdsCalling()
	{
		plzwait.SetActive (false);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}

	void AddCash(int cashWin)
	{
		// A missing key reads as 0.
		int totalCash = PlayerPrefs.GetInt("UserCash");
		totalCash = totalCash + cashWin;
		PlayerPrefs.SetInt("UserCash" , totalCash);
	}
	public void Cash1()
	{
		DeductCash(50);
	}
	void DeductCash(int cashfail)
	{
		int totalCash = PlayerPrefs.GetInt("UserCash");
		// There is no floor, so the balance can drop below zero.
		totalCash = totalCash - cashfail;
		PlayerPrefs.SetInt("UserCash" , totalCash);
	}
	public void Cash3()
	{
		Cash3(100);
	}
	/// <summary>
	/// Adds the amount exactly as AddCash does.
	/// </summary>
	void Cash3(int cashWin)
	{
		int totalCash = PlayerPrefs.GetInt("UserCash");
		totalCash = totalCash + cashWin;
		PlayerPrefs.SetInt("UserCash" , totalCash);
	}
	string ToMinuteSeconds(float time)
	{
		// The cast applies before dividing, so 125.7 s becomes 125, which is shown as "2 : 05".
		int minutes = (int) time / 60;
		int seconds = (int) time % 60;
		if(seconds < 10)
		{
			return minutes + " : 0" + seconds;
		}
		return minutes + " : " + seconds;
	}
}
