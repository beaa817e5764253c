using UnityEngine;

public class BGScript : MonoBehaviour {

	/// <summary>
	/// Set before the main menu is loaded from a level or the level selection.
	/// </summary>
	public static bool BGG;
}
