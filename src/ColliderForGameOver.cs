/*
 * When the Player-tagged collider enters this trigger, the level fails two seconds later through
 * the first GameplayScript in the scene.
 */
using UnityEngine;

public class ColliderForGameOver : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			Invoke ("showgamefail", 2f);
		}

	}

	void showgamefail()
	{
		FindObjectOfType<GameplayScript>().GameFailforAdsCalling ();
	}
}
