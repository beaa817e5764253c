/*
 * Runs the first stop of a level. Staying in this trigger fills a bar; when it is full, the buses
 * are snapped to this spot and frozen, the parking camera turns on, and the open-gate button
 * appears. The button opens the doors and sends three passengers walking. PassengerEndPosition
 * counts each arrival, and at 3 the doors close. Three seconds later the main camera and physics
 * return, the final spot for the selected bus is activated, and this object is destroyed.
 */
using UnityEngine;

public class ParkingPositionScript : MonoBehaviour {

	bool isInParkingPosition;
	bool isReadyTostartParking;
	public UnityEngine.UI.Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject [] Buses;
	public GameObject Characters;
	public GameObject OpenGateButton;
	/// <summary>
	/// This counter is separate from FinalPositionScript.PassengerCount; PassengerEndPosition
	/// raises it, and Start resets it to 0.
	/// </summary>
	public static int PassengerCount;
	/// <summary>
	/// Set when boarding finishes, so closegateanim runs a single time.
	/// </summary>
	bool isPassengerIsInTheBus;
	public GameObject bus1FinalPosition;
	public GameObject bus2FinalPosition;
	public GameObject bus3FinalPosition;
	public GameObject bus4FinalPosition;
	public GameObject bus5FinalPosition;

	public GameObject[] busanim;
	// Use this for initialization
	void Start () {
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking)
		{
			// About one second of unbroken time in the trigger fills the bar.
			parkingImage.fillAmount += Time.deltaTime;
		}
		else if(isInParkingPosition && !isReadyTostartParking)
		{
			ActivateParking();
		}

		if(PassengerCount == 3 && !isPassengerIsInTheBus)
		{
			closegateanim();
		}
	}

	void closegateanim()
	{
		foreach(GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("close",true);
			bus.GetComponent<Animator>().SetBool("open",false);
		}
		isPassengerIsInTheBus = true;
		// The 3 s delay lets the close animation play before the player regains control.
		Invoke ("DriveBusAgain", 3);
		}
	void DriveBusAgain()
	{
		foreach(GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("open",false);
			bus.GetComponent<Animator>().SetBool("close",true);
		}
		MainCamera.SetActive(true);
		ParkingCamera.SetActive(false);
		
		foreach(GameObject bus in Buses)
		{
			// Physics is restored here, after ActivateParking made the buses kinematic.
			bus.GetComponent<Rigidbody>().isKinematic = false;
		}
		
		// Only values 1–5 activate a final spot; any other value leaves none, and the level cannot
		// finish through FinalPositionScript.
		int selectedBus = PlayerPrefs.GetInt("SelectedBus" , 1);
		if(selectedBus == 1)
		{
			bus1FinalPosition.SetActive(true);
			
		}
		else if(selectedBus == 2)
		{
			
			bus2FinalPosition.SetActive(true);
		}
		else if(selectedBus == 3)
		{
			
			bus3FinalPosition.SetActive(true);
		}
		else if(selectedBus == 4)
		{
			
			bus4FinalPosition.SetActive(true);
		}
		else if(selectedBus == 5)
		{
			bus5FinalPosition.SetActive(true);
			
		}
		
		// Destroying this object removes the trigger, so driving back through it cannot restart
		// parking.
		Destroy (this.gameObject);
	}
	void ActivateParking()
	{
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;
		foreach(GameObject bus in Buses)
		{
			bus.transform.position = new Vector3(transform.position.x , bus.transform.position.y ,transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}
		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		// Unlike the final spot, boarding waits here for the player to press the gate button.
		OpenGateButton.SetActive(true);
		transform.GetChild(0).gameObject.SetActive(false);

	}
	
	public void DoorOpenButtonClicked()
	{
		foreach(GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("open",true);
		}
		
		// This object needs a child named Characters with at least three children, each carrying
		// splineMove and Animator.
		GameObject go = transform.Find("Characters").gameObject;
		
		print ("vv");

		go.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
		go.transform.GetChild(0).GetComponent<Animator>().SetBool("walk" , true);
		go.transform.GetChild(1).GetComponent<Animator>().SetBool("walk" , true);
		go.transform.GetChild(2).GetComponent<Animator>().SetBool("walk" , true);
		// The button is hidden so boarding cannot be started a second time.
		OpenGateButton.SetActive(false);
		
		}
	

	void OnTriggerEnter(Collider other)
	{
		if( other.GetComponent<Collider>().tag.Equals("Player"))
		{
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive (true);
			print ("Enter"+ isInParkingPosition );
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if( other.GetComponent<Collider>().tag.Equals("Player"))
		{
			isInParkingPosition = false;
			// Leaving early clears the bar, so parking needs one unbroken second inside the
			// trigger.
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive (false);
			print ("exit"+ isInParkingPosition );
		}
		
	}

}
