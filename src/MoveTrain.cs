/*
 * The Player entering this trigger starts the train by enabling its Animator and sound source;
 * nothing here disables them.
 */
using UnityEngine;

public class MoveTrain : MonoBehaviour {

	public Animator train;

	public AudioSource trainSound;
	void Start () {	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			train.enabled = true;
			trainSound.enabled = true;
		}
	}
}
