using UnityEngine;

public class CharcatersHandlerScript : MonoBehaviour {

	public GameObject businessmancharacter;

	void Start () {

	
	}
	
	/// <summary>
	/// Matching tag currently triggers nothing.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("passengershout"))
		{
		}


	}

	void OnTriggerExit(Collider other)
	{
		Invoke ("idleanimatorhandler", 1f);

	}

	public void idleanimatorhandler()
	{
	}


}
