using UnityEngine;

public class PassengerEndPositionFinalPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Counts passengers reaching the final stop; the level completes when FinalPositionScript sees
	/// a count of 3.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if( other.GetComponent<Collider>().tag.Equals("passengers"))
		{
			FinalPositionScript.PassengerCount++;
			other.gameObject.SetActive(false);
		}
	}
}
