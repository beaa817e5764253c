/*
 * Checks the level scripts through Level1Scene under xUnit. Each test starts from Play, which
 * resets the host, writes PlayerPrefs and runs the first frames, then drives the level with
 * trigger messages, button calls and timed runs. It asserts on active flags, images, texts and
 * PlayerPrefs. Shown turns a row of objects into one string of 1s and 0s, and AssertResultSequence
 * checks the timing that winning and losing share. The host's state is static, so each test relies
 * on Play to start clean.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>A fresh run with the given PlayerPrefs, the level laid out and its first two frames run, so
	/// that the parking spot shown in the first has started too.</summary>
	static Level1Scene Play (string scene = "Level1", params (string key, int value)[] prefs) {
		Host.Reset ();
		// Prefs are written before the scene is laid out, so the scripts find them when they first
		// run.
		foreach ((string key, int value) in prefs) {
			PlayerPrefs.SetInt (key, value);
		}
		Level1Scene level = new Level1Scene (scene);
		Host.Run (0.1f);
		return level;
	}

	static string Shown (GameObject[] objects) {
		// E.g. only the third of five shown gives 00100.
		return string.Concat (objects.Select (o => o.activeSelf ? "1" : "0"));
	}

	/// <summary>The result image at once, please-wait at 1 s, the interstitial at 2 s, and at 2.5 s the
	/// sound, the dialog and the controls hidden.</summary>
	static void AssertResultSequence (Level1Scene level, UnityEngine.UI.Image image, GameObject dialog, string sound) {
		Assert.True (image.enabled);
		Host.Run (1);
		Assert.False (image.enabled);
		Assert.True (level.gameplay.plzwait.activeSelf);
		Host.Run (1);
		Assert.False (level.gameplay.plzwait.activeSelf || dialog.activeSelf);
		Host.Run (0.5f);
		Assert.True (dialog.activeSelf && GameObject.Find (sound).GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("000", Shown (level.buttons));
	}

	[Fact]
	public void LevelStartSpawnsTheVehicleAndStartsOnOk () {
		Level1Scene level = Play ();
		Assert.Equal ("School_Driving_01(Clone)", Object.FindObjectOfType<EVP.VehicleManager> ().gameObject.name);
		Assert.Equal ("10000", Shown (level.spots));
		Assert.Equal ("000", Shown (level.buttons));
		Host.Run (1);
		// Before OK the timer text stays empty.
		Assert.Equal ("", level.time.text);
		level.objective.OkButtonClicked ();
		Assert.Equal ("110", Shown (level.buttons));
		Assert.False (level.objective.ObjectiveDialog.activeSelf || level.objective.txt.activeSelf);
		Host.Run (1.5f);
		// 180 s less 1.5 s shows as 2 : 58.
		Assert.Equal ("2 : 58", level.time.text);
	}

	[Fact]
	public void ControlsSettingChoosesTheButtonsShown () {
		foreach ((int id, string shown) in new [] { (1, "110"), (2, "001"), (3, "000") }) {
			Level1Scene level = Play ("Level1", ("Controls", id));
			level.objective.OkButtonClicked ();
			Assert.Equal (shown, Shown (level.buttons));
		}
	}

	[Fact]
	public void SelectedBusChoosesTheParkingSpotAndTheFinalStop () {
		for (int bus = 1; bus <= 5; bus++) {
			Level1Scene level = Play ("Level1", ("SelectedBus", bus));
			// For bus 3 this is 00100.
			string expected = new string ('0', bus - 1) + "1" + new string ('0', 5 - bus);
			Assert.Equal (expected, Shown (level.spots));
			// Only the chosen bus's spot is shown, so the first is shown by hand and a frame
			// starts its script. Setting the static PassengerCount to 3 lets the final stop appear
			// 3 s on without boarding. Host.Reset leaves this value as it was set.
			level.spots [0].SetActive (true);
			Host.Frame ();
			ParkingPositionScript.PassengerCount = 3;
			Host.Run (3.1f);
			Assert.Equal (expected, Shown (level.finals));
		}
	}

	[Fact]
	public void TimerCountsDownAndCashButtonsChangeTheCash () {
		Level1Scene level = Play ("Level1", ("UserCash", 500));
		level.objective.OkButtonClicked ();
		Host.Run (1.5f);
		// One direct times() call plus a frame takes the display from 2 : 58 to 2 : 43, i.e. 15 s.
		level.gameplay.times ();
		Host.Frame ();
		Assert.Equal ("2 : 43", level.time.text);
		Assert.Equal (" 500", level.cash.text);
		// Cash1 takes 50 (500 to 450) and Cash3 adds 100, so the text reads 550.
		level.gameplay.Cash1 ();
		Assert.Equal (450, PlayerPrefs.GetInt ("UserCash"));
		level.gameplay.Cash3 ();
		Host.Frame ();
		Assert.Equal (" 550", level.cash.text);
	}

	[Fact]
	public void TimerRunsTheFailSequenceOnceAtZero () {
		Level1Scene level = Play ();
		level.objective.OkButtonClicked ();
		Host.Run (1);
		Assert.False (level.failImg.enabled);
		// Twelve calls at 15 s each cover all 180 s.
		for (int i = 0; i < 12; i++) {
			level.gameplay.times ();
		}
		Host.Frame ();
		Assert.True (level.failImg.enabled);
		// The image is off and please-wait gone by 2.2 s; the dialog is shown by 2.7 s.
		Host.Run (2.2f);
		Assert.False (level.failImg.enabled || level.gameplay.plzwait.activeSelf);
		Host.Run (0.5f);
		Assert.True (level.fail.gameObject.activeSelf);
	}

	[Fact]
	public void FirstStopParksTheBusBoardsThreePassengersAndShowsTheFinalStop () {
		Level1Scene level = Play ();
		level.spots [0].SendMessage ("OnTriggerEnter", level.bus);
		// Still parking at 0.8 s; the bus is in place by 1.1 s.
		Host.Run (0.8f);
		Assert.False (level.doorButton.activeSelf);
		Host.Run (0.3f);
		Assert.Equal (new Vector3 (20, 0, 40), level.bus.transform.position);
		Assert.True (level.bus.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (level.parkingCamera.activeSelf && level.doorButton.activeSelf);
		Assert.False (level.mainCamera.activeSelf || level.spots [0].transform.GetChild (0).gameObject.activeSelf);
		level.firstStop.DoorOpenButtonClicked ();
		Assert.True (level.bus.GetComponent<Animator> ().GetBool ("open"));
		Assert.True (level.passengers.All (p => p.GetComponent<SWS.splineMove> ().enabled && p.GetComponent<Animator> ().GetBool ("walk")));
		Assert.False (level.doorButton.activeSelf);
		for (int i = 0; i < 3; i++) {
			// Each end trigger seats its own walker at once: seated objects are shown and walkers
			// hidden with no frame between.
			level.ends [i].SendMessage ("OnTriggerEnter", level.passengers [i]);
		}
		Assert.Equal ("111", Shown (level.seated));
		Assert.Equal ("000", Shown (level.passengers.Select (p => p.gameObject).ToArray ()));
		Host.Frame ();
		Assert.True (level.bus.GetComponent<Animator> ().GetBool ("close"));
		// The final stop appears 3 s after the frame that set the close flag: hidden at 2.9 s,
		// shown at 3.0 s.
		Host.Run (2.9f);
		Assert.False (level.finals [0].activeSelf);
		Host.Run (0.1f);
		Assert.True (level.mainCamera.activeSelf && level.finals [0].activeSelf);
		Assert.False (level.parkingCamera.activeSelf || level.bus.GetComponent<Rigidbody> ().isKinematic);
		Assert.Null (GameObject.Find ("Bus1ParkingPosition"));
	}

	[Fact]
	public void LeavingTheStopEarlyEmptiesTheBar () {
		Level1Scene level = Play ();
		level.spots [0].SendMessage ("OnTriggerEnter", level.bus);
		Host.Run (0.5f);
		Assert.True (level.bar.gameObject.activeSelf);
		// Leaving the trigger empties and hides the bar. Entering again starts the count over, so
		// 0.8 s later the door button is still hidden.
		level.spots [0].SendMessage ("OnTriggerExit", level.bus);
		Assert.Equal (0, level.bar.fillAmount);
		Assert.False (level.bar.gameObject.activeSelf);
		level.spots [0].SendMessage ("OnTriggerEnter", level.bus);
		Host.Run (0.8f);
		Assert.False (level.doorButton.activeSelf);
	}

	[Fact]
	public void FinalStopParksOpensTheDoorsAndCompletesWhenThreePassengersArrive () {
		Level1Scene level = Play ();
		// The final position starts hidden, so it is shown and started by hand.
		level.finals [0].SetActive (true);
		Host.Frame ();
		level.finals [0].SendMessage ("OnTriggerEnter", level.bus);
		Host.Run (1.1f);
		Assert.Equal (new Vector3 (-60, 0, 300), level.bus.transform.position);
		Assert.Equal (0.7071068f, level.bus.transform.rotation.y);
		// The characters appear between 2.5 and 2.6 s after the trigger, with the doors open.
		Host.Run (1.4f);
		Assert.False (level.finalStop.Characters.activeSelf);
		Host.Run (0.1f);
		Assert.True (level.finalStop.Characters.activeSelf && level.bus.GetComponent<Animator> ().GetBool ("open"));
		Assert.True (level.finalPassengers.All (p => p.GetComponent<SWS.splineMove> ().enabled));
		level.finalEnd.SendMessage ("OnTriggerEnter", level.finalPassengers [0]);
		level.finalEnd.SendMessage ("OnTriggerEnter", level.finalPassengers [1]);
		// Two arrivals are not enough; the third completes the level on the next frame.
		Host.Frame ();
		Assert.False (level.completeImg.enabled);
		level.finalEnd.SendMessage ("OnTriggerEnter", level.finalPassengers [2]);
		Host.Frame ();
		Assert.True (level.completeImg.enabled);
	}

	[Fact]
	public void LevelCompleteShowsTheDialogUnlocksPaysAndGoesOn () {
		Level1Scene level = Play ();
		level.objective.OkButtonClicked ();
		// Level1 pays 1000 into empty prefs and raises totalLevels from 1 to 2; the sequence
		// leaves the time scale at 0 until Next restores 1.
		level.gameplay.GameCompleteforAdsCalling ();
		AssertResultSequence (level, level.completeImg, level.complete.gameObject, "LevelCompleteSound");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("UserCash"));
		level.complete.NextButtonClicked ();
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		// Cleared first so that the assert shows Home set it.
		BGScript.BGG = false;
		level.complete.HomeButtonClicked ();
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CompletingUnlocksOnlyFromTheHighestLevelAndPaysByLevel () {
		// Level 3, below the highest unlocked 5, leaves it at 5; level 5, the highest, unlocks 6.
		// Either pays the level number times 1000.
		foreach ((int current, int unlocked) in new [] { (3, 5), (5, 6) }) {
			Level1Scene level = Play ("Level" + current, ("CurrentLevel", current), ("totalLevels", 5));
			level.gameplay.ShowGameComplete ();
			Assert.Equal (unlocked, PlayerPrefs.GetInt ("totalLevels"));
			Assert.Equal (current * 1000, PlayerPrefs.GetInt ("UserCash"));
		}
		// After the last level, Next goes back to the main menu.
		Play ("Level10", ("CurrentLevel", 10)).complete.NextButtonClicked ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFailedShowsTheDialogAndRestartsOrGoesHome () {
		Level1Scene level = Play ("Level3");
		level.gameplay.GameFailforAdsCalling ();
		AssertResultSequence (level, level.failImg, level.fail.gameObject, "LevelFailSound");
		level.fail.RestartButtonClicked ();
		Assert.Equal ("Level3", Application.loadedLevelName);
		BGScript.BGG = false;
		level.fail.HomeButtonClicked ();
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CrashZonesFailThePlayerOnly () {
		Level1Scene level = Play ();
		// A passenger in either zone fails nothing. GameFailedScript2 fails the bus at once, and
		// ColliderForGameOver after 2 s: hidden at 1.9 s, shown at 2.0 s.
		GameObject zone = Level1Scene.Obj ("CrashZone");
		zone.AddComponent<ColliderForGameOver> ();
		zone.AddComponent<GameFailedScript2> ();
		zone.SendMessage ("OnTriggerEnter", level.passengers [0]);
		Host.Run (2.1f);
		Assert.False (level.failImg.enabled);
		Level1Scene.Add<GameFailedScript2> ("Cliff").gameObject.SendMessage ("OnTriggerEnter", level.bus);
		Assert.True (level.failImg.enabled);
		// A fresh level, since the first has already failed.
		level = Play ();
		Level1Scene.Add<ColliderForGameOver> ("Water").gameObject.SendMessage ("OnTriggerEnter", level.bus);
		Host.Run (1.9f);
		Assert.False (level.failImg.enabled);
		Host.Run (0.1f);
		Assert.True (level.failImg.enabled);
	}
}
