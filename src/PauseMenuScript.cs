using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	/// <summary>
	/// While true, GameplayScript stops the level timer.
	/// </summary>
	public static bool isGamePaused;
}
