/*
 * Drives the main menu, its slideshow and camera, the two level-selection screens and both loading
 * screens through Host frames, then checks panel visibility, saved PlayerPrefs, the loaded scene
 * name and opened store links. Each helper builds a scene's objects by hand, wires the script's
 * public fields and runs one frame before any assertion. Host state is cleared only in the
 * constructor, so a test that calls a helper repeatedly sees saved values pile up across those
 * calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Level1Scene;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MenuTests {

	/// <summary>
	/// Each test gets a fresh Host, with Level1Scene's scene list registered so LoadLevel calls in
	/// the tests can resolve those names.
	/// </summary>
	public MenuTests () {
		Host.Reset ();
		Host.Levels = Scenes;
	}

	/// <summary>
	/// Every call loads MainMenu again and runs one frame, but Host is not reset in between, so
	/// consecutive calls count as further starts of the menu.
	/// </summary>
	static MainMenuScriptNew StartMenu () {
		Application.LoadLevel ("MainMenu");
		MainMenuScriptNew menu = Add<MainMenuScriptNew> ("MenuManager");
		menu.MainMenuButtons = Obj ("MainMenuButtons");
		menu.RateUsDialog = Obj ("RateUsDialog");
		menu.ExitDialog = Obj ("ExitDialog");
		Host.Frame ();
		return menu;
	}

	[Fact]
	public void MainMenuStartsWithTheButtonsAndShowsTheRateDialogOnTheThirdStart () {
		MainMenuScriptNew menu = StartMenu ();
		Assert.True (menu.MainMenuButtons.activeSelf);
		Assert.False (menu.RateUsDialog.activeSelf || menu.ExitDialog.activeSelf);
		Assert.True (UnityEngine.Advertisements.Advertisement.isInitialized);
		// The first start made the dialog-free checks above; these two calls make the current menu
		// the third start.
		StartMenu ();
		menu = StartMenu ();
		Assert.True (menu.RateUsDialog.activeSelf);
		Assert.False (menu.MainMenuButtons.activeSelf);
		// Rating saves AlreadyRated as 1, puts the buttons back and opens the store page for the
		// app.
		menu.LikeButtonClicked ();
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Assert.False (menu.RateUsDialog.activeSelf);
		Assert.True (menu.MainMenuButtons.activeSelf);
		Assert.Equal ("market://details?id=com.example.busparking", Host.OpenedURL);
	}

	[Fact]
	public void RateDialogShowsEveryThirdStartUntilRated () {
		// One character per start: R when the rate dialog came up and a dash otherwise, so the
		// expected string marks starts three and six.
		string shown = "";
		for (int start = 1; start <= 6; start++) {
			MainMenuScriptNew menu = StartMenu ();
			shown += menu.RateUsDialog.activeSelf ? "R" : "-";
			menu.LaterButtonClicked ();
			Assert.False (menu.RateUsDialog.activeSelf);
			Assert.True (menu.MainMenuButtons.activeSelf);
		}
		Assert.Equal ("--R--R", shown);
		// Once AlreadyRated is 1, starts seven to nine, including the ninth that would otherwise
		// be due, show no dialog.
		PlayerPrefs.SetInt ("AlreadyRated", 1);
		for (int start = 7; start <= 9; start++) {
			Assert.False (StartMenu ().RateUsDialog.activeSelf);
		}
	}

	[Fact]
	public void MainMenuButtonsSetTheModeAndLoadTheirScenes () {
		MainMenuScriptNew menu = StartMenu ();
		menu.PlayButtonClicked ();
		// Play saves mode 1 and opens level selection; free mode saves mode 0 and goes straight to
		// the environment choice.
		Assert.Equal (1, PlayerPrefs.GetInt ("ModeSelection"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		menu.FreeModeButtonClicked ();
		// The default of -1 makes sure a stored 0 is really there, not just the value of a missing
		// key.
		Assert.Equal (0, PlayerPrefs.GetInt ("ModeSelection", -1));
		Assert.Equal ("Environment Selection", Application.loadedLevelName);
		menu.MoreAppsButtonClicked ();
		Assert.Equal ("market://search?q=pub:Example Publisher", Host.OpenedURL);
	}

	[Fact]
	public void EscapeOrQuitShowsTheExitDialog () {
		MainMenuScriptNew menu = StartMenu ();
		// Escape and the Quit button both swap the buttons for the exit dialog; only Yes sets
		// QuitAsked.
		Host.Press (KeyCode.Escape);
		Assert.True (menu.ExitDialog.activeSelf);
		Assert.False (menu.MainMenuButtons.activeSelf);
		menu.NoButtonClicked ();
		Host.Frame ();
		Assert.False (menu.ExitDialog.activeSelf);
		Assert.True (menu.MainMenuButtons.activeSelf);
		menu.QuitButtonClicked ();
		Assert.True (menu.ExitDialog.activeSelf);
		Assert.False (Host.QuitAsked);
		menu.YesButtonClicked ();
		Assert.True (Host.QuitAsked);
	}

	[Fact]
	public void SlideshowShowsOneImageEverySixSeconds () {
		MainMenuAnimationScript slides = Add<MainMenuAnimationScript> ("Slideshow");
		GameObject[] images = { slides.img1 = Obj ("img1"), slides.img2 = Obj ("img2"), slides.img3 = Obj ("img3"), slides.img4 = Obj ("img4") };
		Host.Frame ();
		// Each image stays alone for six seconds, and after img4 the cycle wraps back to img1.
		foreach (string expected in new [] { "img1", "img2", "img3", "img4", "img1" }) {
			Assert.Equal (expected, string.Join (",", images.Where (i => i.activeSelf).Select (i => i.name)));
			// At 5.9 s the same image must still be on; the extra 0.1 s brings in the next one for
			// the following loop check.
			Host.Run (5.9f);
			Assert.True (GameObject.Find (expected).activeSelf);
			Host.Run (0.1f);
		}
	}

	[Fact]
	public void MenuCameraMovesTenPercentOfTheWayToItsMount () {
		MenuCamControl cam = Add<MenuCamControl> ("MenuCamera");
		cam.currentMount = Obj ("Mount1").transform;
		cam.currentMount.position = new Vector3 (10, 0, 0);
		// This rotation is 90 degrees about y, since its y and w are both sin 45 degrees.
		cam.currentMount.rotation = new Quaternion (0, 0.7071068f, 0, 0.7071068f);
		Host.Frame ();
		// One frame moves a tenth of the way: 10 percent of the distance from x = 0 to x = 10 is x
		// = 1.
		Assert.Equal (1, cam.transform.position.x, 4);
		// A tenth of 90 degrees is 9 degrees, whose half-angle of 4.5 degrees is PI/40, giving a
		// quaternion y of sin(PI/40).
		Assert.Equal (System.Math.Sin (System.Math.PI / 40), cam.transform.rotation.y, 4);
		cam.setMount (Obj ("Mount2").transform);
		Host.Frame ();
		// The new mount sits at x = 0, so from x = 1 a tenth of the way leaves x = 0.9.
		Assert.Equal (0.9, cam.transform.position.x, 4);
	}

	static LevelSelectionScript StartLevelSelection () {
		Application.LoadLevel ("LevelSelection");
		Add<AudioSource> ("buttonclick");
		Add<GoogleMobileAdsDemoScript> ("AdsManager");
		LevelSelectionScript select = Add<LevelSelectionScript> ("LevelSelection");
		// Ten lock objects, one per level button, so the test can count which ones the script left
		// active.
		select.locks = Enumerable.Range (1, 10).Select (i => Obj ("Lock" + i, null, false)).ToArray ();
		Host.Frame ();
		return select;
	}

	[Fact]
	public void LevelSelectionLocksTheLevelsNotReachedAndLoadsTheBusSelection () {
		// With no totalLevels saved, exactly one lock is inactive, so a single level is open.
		Assert.Equal (1, StartLevelSelection ().locks.Count (l => !l.activeSelf));
		PlayerPrefs.SetInt ("totalLevels", 3);
		LevelSelectionScript select = StartLevelSelection ();
		// With totalLevels at 3, the first three locks are off and the fourth is on.
		Assert.Equal (new [] { false, false, false, true }, select.locks.Take (4).Select (l => l.activeSelf));
		// The button index is one lower than the level saved: button 4 stores CurrentLevel 5.
		select.LevelButtonClicked (4);
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("BusSelection", Application.loadedLevelName);
		// BGG is cleared first so the assertion below shows that Back is what sets it.
		BGScript.BGG = false;
		StartLevelSelection ().BackButtonClicked ();
		Assert.True (BGScript.BGG);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ScrollingLevelSelectionShowsLoadingAndLoadsTheEnvironmentSelection () {
		Add<AudioSource> ("buttonclick");
		Image loading = Add<Image> ("Loading");
		loading.enabled = false;
		LevelSelectionScriptScroll select = Add<LevelSelectionScriptScroll> ("LevelSelection");
		Host.Frame ();
		// Button 2 saves level 3, turns the loading image on and opens the environment selection
		// rather than the bus selection.
		select.LevelButtonClicked (2);
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (loading.enabled);
		Assert.Equal ("Environment Selection", Application.loadedLevelName);
		Add<AudioSource> ("buttonclick");
		select.BackButtonClicked ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreensFollowTheLoadAndHoldUntilItIsReady () {
		Application.LoadLevel ("MainMenu");
		LoadingScene screen = Add<LoadingScene> ("LoadingManager");
		screen.LoadingObject = Obj ("LoadingObject", null, false);
		screen.sliders = Add<Slider> ("Slider");
		screen.txt = Add<Text> ("Percent");
		// The progress text climbs 33, 66 and 100 percent over three frames while MainMenu stays
		// loaded; the slider reads 1 only at 100.
		screen.loadScreen (4);
		Assert.True (screen.LoadingObject.activeSelf);
		foreach (string percent in new [] { "33%", "66%", "100%" }) {
			Host.Frame ();
			Assert.Equal (percent, screen.txt.text);
			Assert.Equal (percent == "100%", screen.sliders.value == 1);
			Assert.Equal ("MainMenu", Application.loadedLevelName);
		}
		// The scene changes only on the frame after the bar is full.
		Host.Frame ();
		Assert.Equal ("Level1", Application.loadedLevelName);

		LoadingScene1 screen1 = Add<LoadingScene1> ("LoadingManager");
		screen1.LoadingObject = Obj ("LoadingObject", null, false);
		screen1.sliders = Add<Slider> ("Slider");
		screen1.loadScreen (1);
		Host.Frame ();
		// The second loading screen jumps to 0.3 after one frame and to 1 within 0.1 s, yet still
		// switches scene only on the next frame, here to LevelSelection.
		Assert.Equal (0.3f, screen1.sliders.value);
		Host.Run (0.1f);
		Assert.Equal (1, screen1.sliders.value);
		Assert.Equal ("Level1", Application.loadedLevelName);
		Host.Frame ();
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}
}
