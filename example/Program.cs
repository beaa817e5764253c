/*
 * Lays out the level, then drives it step by step with frames, trigger messages and button calls,
 * printing the state after each step. The run lengths follow the timings that the tests assert.
 */
using System;
using UnityEngine;

// Plays Level1 from the objective dialog's OK to Next. This file does the host's part (layout, frames,
// triggers, button presses); every value printed was set by the scripts in src/.
Level1Scene level = new Level1Scene ();
// Read before play so the last line can show before and after; totalLevels counts as 1 when unset.
int cash = PlayerPrefs.GetInt ("UserCash"), unlocked = PlayerPrefs.GetInt ("totalLevels", 1);
Host.Frame ();
Console.WriteLine ("Level1 started: first stop shown " + level.spots [0].activeSelf + ", controls shown " + level.buttons [0].activeSelf);

level.objective.OkButtonClicked ();
Host.Run (1);
Console.WriteLine ("OK pressed: controls shown " + level.buttons [0].activeSelf + ", time " + level.time.text);

level.spots [0].SendMessage ("OnTriggerEnter", level.bus);
// Parking finishes between 0.8 and 1.1 s after the trigger, as the tests show.
Host.Run (1.2f);
Console.WriteLine ("Parked at the first stop: bus at " + level.bus.transform.position + ", door button shown " + level.doorButton.activeSelf);

level.firstStop.DoorOpenButtonClicked ();
for (int i = 0; i < 3; i++) {
	level.ends [i].SendMessage ("OnTriggerEnter", level.passengers [i]);
	Host.Frame ();
	Console.WriteLine ("Passenger " + (i + 1) + " boarded: seated " + level.seated [i].activeSelf + ", count " + ParkingPositionScript.PassengerCount);
}
// The final stop appears 3 s after the frame that follows the third boarding.
Host.Run (3.1f);
Console.WriteLine ("Doors closed: final stop shown " + level.finals [0].activeSelf + ", first stop gone " + (GameObject.Find ("Bus1ParkingPosition") == null) + ", time " + level.time.text);

level.finals [0].SendMessage ("OnTriggerEnter", level.bus);
Host.Run (1.2f);
Console.WriteLine ("Parked at the final stop: bus at " + level.bus.transform.position);
// 1.2 + 1.5 = 2.7 s passes the 2.6 s at which the final stop's passengers appear.
Host.Run (1.5f);
Console.WriteLine ("Doors open: passengers walking out " + level.finalPassengers [0].GetComponent<SWS.splineMove> ().enabled);
foreach (Collider passenger in level.finalPassengers) {
	level.finalEnd.SendMessage ("OnTriggerEnter", passenger);
}
// The dialog shows 2.5 s into the result sequence.
Host.Run (3);
Console.WriteLine ("Level complete: dialog shown " + level.complete.gameObject.activeSelf + ", time scale " + Time.timeScale);
Console.WriteLine ("Cash " + cash + " -> " + PlayerPrefs.GetInt ("UserCash") + ", levels unlocked " + unlocked + " -> " + PlayerPrefs.GetInt ("totalLevels", 1));
level.complete.NextButtonClicked ();
Console.WriteLine ("Next loaded " + Application.loadedLevelName);
