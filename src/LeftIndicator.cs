/*
 * Blinks the assigned object without end: the on and off methods schedule each other every 0.35 s,
 * giving a 0.7 s cycle.
 */
using UnityEngine;

public class LeftIndicator : MonoBehaviour {

	public GameObject leftIndicator;
	void Start () {
		leftindicatoron ();
	}

	public void leftindicatoron()
	{
		leftIndicator.SetActive (true);
		Invoke ("leftindicatoroff", 0.35f);
	}

	public void leftindicatoroff()
	{
		leftIndicator.SetActive (false);
		Invoke ("leftindicatoron", 0.35f);
	}
}
