/*
 * Controls the level-start objective dialog. Game controls stay hidden until OK, which shows them,
 * sets GameplayScript.isGameStarted so the timer starts, and hides the dialog and text.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;
    public GameObject txt;
	// Use this for initialization
	void Start () 
	{

		// GameplayScript.Start also hides the buttons, so they stay hidden whichever Start runs
		// first.
		FindObjectOfType<GameplayScript> ().HideGameButtons ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive (true);
	}

	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive (false);
	}

	public void OkButtonClicked()
	{
		FindObjectOfType<GameplayScript> ().ShowGameButtons ();
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog ();
        txt.SetActive(false);
	}

}
