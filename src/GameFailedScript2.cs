using UnityEngine;

public class GameFailedScript2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any "Player"-tagged collider entering this trigger fails the level through the same delayed
	/// ad path used by the timer.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Player") )
		{
			FindObjectOfType<GameplayScript>().GameFailforAdsCalling();
		}
	}

}
