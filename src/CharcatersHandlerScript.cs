/*
 * Makes the businessman's Animator shout when a tagged object enters this trigger, and clears the
 * shout one second after any exit.
 */
using UnityEngine;

public class CharcatersHandlerScript : MonoBehaviour {

	public GameObject businessmancharacter;

	void Start () {

	
	}
	
	/// <summary>
	/// The businessman shouts while a passengershout object is inside.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("passengershout"))
		{
			businessmancharacter.GetComponent<Animator>().SetBool("shout", true);
		}


	}

	/// <summary>
	/// Any collider leaving, tagged or not, schedules the reset; several exits queue several
	/// resets.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		Invoke ("idleanimatorhandler", 1f);

	}

	public void idleanimatorhandler()
	{
		businessmancharacter.GetComponent<Animator>().SetBool("shout", false);
	}


}
