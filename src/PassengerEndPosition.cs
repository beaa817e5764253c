using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
	public GameObject cha;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<Collider>().tag.Equals ("passengers")) {
			// There is no check for a passenger arriving twice; a fourth count would never equal
			// 3.
			ParkingPositionScript.PassengerCount++;
			other.gameObject.SetActive (false);
			cha.SetActive(true);
		}
	}
}
