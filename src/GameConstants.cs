/*
 * Holds process-wide static values that keep their state across scene loads but are not saved to
 * PlayerPrefs.
 */
using UnityEngine;

public static class GameConstants {
	public static int enviormentNo = 1;
	public static bool animalPicked = false;
    public static bool soomlaInit = false;
}
