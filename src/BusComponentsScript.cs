/*
 * Drives the bus dashboard: headlights, a held horn, hazards and two turn signals, each tracked as
 * an int state where 1 is off and 2 is on. The static lightt flag is copied every frame onto five
 * lights. Signal presses schedule OffIndctr six seconds ahead to reset all indicator states and
 * colliders.
 */
using UnityEngine;
public class BusComponentsScript : MonoBehaviour {
	private  int leftIndicatorState;
	private int rightIndicatorState;
	public GameObject l1,l2,l3,l4,l5;
	public static bool lightt;

	private int emergencyindicatorstate;
	private int headlightstate;
	GameObject leftIndicator,rightIndicator;
	/// <summary>
	/// indctrCollider belongs to the left signal and indctrCollider1 to the right; each is switched
	/// off while its signal runs, with RewardCollider switched on.
	/// </summary>
	public GameObject indctrCollider, indctrCollider1, RewardCollider;
	public AudioSource horn, indicator;
	GameObject headlights;
	public UnityEngine.UI.Image headlightonoff;
	float timer;

	void Start () {
		lightt = false;
		// GameObject.Find only returns active objects and matches names exactly, so these must be
		// active and spelled this way when Start runs.
		leftIndicator = GameObject.Find ("Left-Ind");
		rightIndicator = GameObject.Find ("right-ind");
		headlights = GameObject.Find ("Headlight");
		leftIndicatorState = 1;
		rightIndicatorState = 1;
		emergencyindicatorstate = 1;
		headlightstate = 1;
		headlights.SetActive (false);
		// Both indicator lamps stay visible for 0.1 s until indicatorsoff hides them.
		Invoke ("indicatorsoff", 0.1f);
	
	}


	void indicatorsoff ()
	{
		leftIndicator.SetActive (false);
		rightIndicator.SetActive (false);

	}

	/// <summary>
	/// Lights are rewritten every frame, so toggling l1 to l5 directly elsewhere is undone on the
	/// next frame.
	/// </summary>
	void Update () {
		if (lightt == true) {
			l1.SetActive (true);
			l2.SetActive (true);
			l3.SetActive (true);
			l4.SetActive (true);
			l5.SetActive (true);
		} else {
			l1.SetActive (false);
			l2.SetActive (false);
			l3.SetActive (false);
			l4.SetActive (false);
			l5.SetActive (false);
		}
	}


	public void headlightclicked ()
	{
		if (headlightstate == 1) {
			headlightonoff.sprite = Resources.Load <Sprite> ("light-of");
			headlights.SetActive (true);

			headlightstate = 2;
		} 
		else if (headlightstate == 2) {				
			headlightonoff.sprite = Resources.Load <Sprite> ("light-on");
			headlights.SetActive (false);
			headlightstate = 1;
		}
	}


public void HornbtnClickeddown ()
	{
		horn.enabled = true;
	}

	public void HornbtnClickedup ()
	{
		horn.enabled = false;
	}


	/// <summary>
	/// Hazards neither schedule OffIndctr nor touch the colliders; switching them off also resets
	/// both signal states to 1.
	/// </summary>
	public void emergencyindicatorclicked ()
	{
		if(emergencyindicatorstate ==1)
		{
			indicator.enabled = true;
			leftIndicator.SetActive (true);
			rightIndicator.SetActive (true);
			emergencyindicatorstate = 2;
		}
		else if(emergencyindicatorstate ==2)
		{
			leftIndicatorState = 1;
			rightIndicatorState = 1;
			indicator.enabled = false;
			leftIndicator.SetActive (false);
			rightIndicator.SetActive (false);
			emergencyindicatorstate = 1;
		}
	}

	public void leftIndicatorclicked() {
		// Each press restarts the six-second shutoff.
		CancelInvoke ("OffIndctr");
		Invoke ("OffIndctr", 6);
		// Right is shown then hidden in the same call, so only the left lamp ends up lit.
		if (leftIndicatorState == 1) {
			indicator.enabled = true;
			leftIndicator.SetActive (true);
			rightIndicator.SetActive (true);
			indctrCollider.SetActive (false);
			RewardCollider.SetActive (true);

			rightIndicator.SetActive (false);
			leftIndicatorState = 2;
		}  else if (leftIndicatorState == 2) {
			// A dark right lamp means the left signal is running, so this press turns it off; a
			// lit right lamp, as with hazards, switches to left only.
			if (!rightIndicator.activeInHierarchy) {
				emergencyindicatorstate = 1;
				indicator.enabled = false;
				leftIndicator.SetActive (false);
				leftIndicatorState = 1;
				rightIndicatorState = 1;
			} else {
				leftIndicator.SetActive (true);
				indctrCollider.SetActive (false);
				RewardCollider.SetActive (true);
				rightIndicator.SetActive (false);
				indicator.enabled = true;
		}
	}
	
	}

	public void rightIndicatorclicked() {
		CancelInvoke ("OffIndctr");
		Invoke ("OffIndctr", 6);
		if (rightIndicatorState == 1) {
			indicator.enabled = true;
			rightIndicator.SetActive (true);
			indctrCollider1.SetActive (false);
			RewardCollider.SetActive (true);
			leftIndicator.SetActive (false);
			rightIndicatorState = 2;
		}  else if (rightIndicatorState == 2) {
			// Mirror of the left case, using indctrCollider1 and the left lamp.
			if (!leftIndicator.activeInHierarchy) {
				leftIndicatorState = 1;
				emergencyindicatorstate = 1;
				indicator.enabled = false;
				rightIndicator.SetActive (false);
				rightIndicatorState = 1;
			} else {
				indicator.enabled = true;
				rightIndicator.SetActive (true);
				indctrCollider1.SetActive (false);
				RewardCollider.SetActive (true);
				leftIndicator.SetActive (false);
			}
		
		} 
	}

	/// <summary>
	/// Also cancels hazards, sets the indicator states back to off, and restores the signal
	/// colliders while removing the reward collider.
	/// </summary>
	public void OffIndctr ()
	{
		leftIndicatorState = 1;
		rightIndicatorState = 1;
		emergencyindicatorstate = 1;
		indicator.enabled = false;
		leftIndicator.SetActive (false);
		rightIndicator.SetActive (false);
		// Only here are the signal colliders switched back on, so a cancelled signal keeps its
		// collider off until the timer runs out.
		indctrCollider1.SetActive (true);
		indctrCollider.SetActive (true);
		RewardCollider.SetActive (false);
	}

}
