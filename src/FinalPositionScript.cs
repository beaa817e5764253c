/*
 * Runs the second stop of a level. While the player's bus stays inside this trigger, a UI fill bar
 * grows. When the bar is full, every bus in Buses is snapped onto this spot and frozen, and the
 * view switches to the parking camera. After 1.5 s the doors open and three passengers start
 * walking their splines. PassengerEndPositionFinalPosition raises the static PassengerCount as
 * each passenger arrives, and at 3 the level is reported complete to GameplayScript once.
 */
using UnityEngine;

public class FinalPositionScript : MonoBehaviour {

	bool isInParkingPosition;
	bool isReadyTostartParking;
    public UnityEngine.UI.Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject [] Buses;
	/// <summary>
	/// Static, so it is shared with the passenger trigger scripts; Start resets it to 0 for each
	/// scene load.
	/// </summary>
	public static int PassengerCount;
	bool isLevelCompleted;
	public GameObject Characters;
	public GameObject[] busanim;
	// Use this for initialization
	void Start () {
		PassengerCount = 0;
		isLevelCompleted = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// fillAmount rises by deltaTime, so about one second of unbroken time in the trigger fills
		// it from 0 to 1; isReadyTostartParking stops both branches after the first activation.
		if(isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking)
		{
			parkingImage.fillAmount += Time.deltaTime;
		}
		else if(isInParkingPosition && !isReadyTostartParking)
		{
			ActivateParking();
		}

		// The exact compare with 3 plus isLevelCompleted makes CompleteLevel run a single time.
		if(PassengerCount == 3 && !isLevelCompleted)
		{
			CompleteLevel();
		}
	}

	void CompleteLevel()
	{
		isLevelCompleted = true;
		FindObjectOfType<GameplayScript>().GameCompleteforAdsCalling();

	}

	void ActivateParking()
	{
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;
		foreach(GameObject bus in Buses)
		{
			// Takes x and z from this spot but keeps the bus's own height.
			bus.transform.position = new Vector3(transform.position.x , bus.transform.position.y ,transform.position.z);
			bus.transform.rotation = transform.rotation;
			// Kinematic bodies ignore physics forces, so the bus stays on the spot while
			// passengers board.
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}
		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		transform.GetChild(0).gameObject.SetActive(false);
		// The 1.5 s delay gives the parking camera a moment before the doors open.
		Invoke ("DoorOpenButtonClicked" , 1.5f);
	}



	public void DoorOpenButtonClicked()
	{
		foreach(GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("close",false);
			bus.GetComponent<Animator>().SetBool("open",true);
		}
		Characters.SetActive(true);
		// This object needs a child named Characters with at least three children, each carrying
		// splineMove and Animator.
		GameObject go = transform.Find("Characters").gameObject;

		go.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(0).GetComponent<Animator>().SetBool("walk" , true);
		go.transform.GetChild(1).GetComponent<Animator>().SetBool("walk" , true);
		go.transform.GetChild(2).GetComponent<Animator>().SetBool("walk" , true);
	}

	void OnTriggerEnter(Collider other)
	{
			if( other.GetComponent<Collider>().tag.Equals("Player"))
			{
				isInParkingPosition = true;
				parkingImage.gameObject.SetActive(true);
			}
	}

	void OnTriggerExit(Collider other)
	{
			if( other.GetComponent<Collider>().tag.Equals("Player"))
			{
				isInParkingPosition = false;
				parkingImage.fillAmount = 0;
				parkingImage.gameObject.SetActive(false);
			}
	}

}
