/*
 * openGates enables both gate Animators and silences the train sound three seconds later; nothing
 * in this class calls openGates.
 */
using UnityEngine;

public class OpenBarrier : MonoBehaviour {

	public Animator phatak1;
	public Animator phatak2;
	public AudioSource trainSound;
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void openGates()
	{
		phatak1.enabled = true;
		phatak2.enabled = true;
		Invoke ("disableTrain", 3f);
	}

	void disableTrain()
	{
		trainSound.enabled = false;
	}
}
