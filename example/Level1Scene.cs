/*
 * Lays out one level's objects in the host's scene and keeps handles to them in public fields,
 * which the example and the tests read and drive. The constructor first sets the build list and
 * loads the scene, which empties the old scene. It then adds the managers, dialogs, UI, the bus,
 * both stops and their passengers, and last hands these objects to each script's fields. Every
 * object is made through Obj or Add, and each new GameObject joins the host's scene at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for Level1: sets the build list, adds the vehicle prefab, loads the level (or another
/// level that the tests name, laid out alike) and lays it out as its scene would, with every object that the level's scripts hold in their fields or find
/// by name. PlayerPrefs are left as they are.
/// </summary>
public class Level1Scene {
	/// <summary>
	/// Build-list order sets each name's index, since Application.LoadLevel looks the name up here:
	/// Level1 is index 4 and Level10 index 13.
	/// </summary>
	public static readonly string[] Scenes = { "MainMenu", "LevelSelection", "BusSelection", "Environment Selection",
		"Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10" };

	public GameplayScript gameplay;
	public ObjectiveDialogScript objective;
	public GameCompleteScript complete;
	public GameFailScript fail;
	public BusComponentsScript busComponents;
	public ParkingPositionScript firstStop;
	public FinalPositionScript finalStop;
	public Collider bus;
	public Collider[] passengers, finalPassengers;
	public GameObject[] buttons, spots = new GameObject[5], finals = new GameObject[5], ends = new GameObject[3], seated = new GameObject[3];
	public GameObject finalEnd, doorButton, mainCamera, parkingCamera;
	public Text time, cash;
	public Image bar, failImg, completeImg;

	/// <summary>
	/// An object made inactive, or one under an inactive parent, is not active in hierarchy: the
	/// host wakes, starts and updates none of its scripts, and GameObject.Find skips it until it is
	/// shown.
	/// </summary>
	public static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.SetActive (active);
		return go;
	}

	public static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Obj (name, parent, active).AddComponent<T> ();
	}

	public Level1Scene (string scene = "Level1") {
		// The list must be in place first, since loading looks the name up in it; loading ends the
		// current scene, so every object made after this line belongs to the new level.
		Host.Levels = Scenes;
		Application.LoadLevel (scene);
		// AddPrefab takes the object out of the scene and files it under its name for
		// Resources.Load; the tests expect a copy named School_Driving_01(Clone) after the first
		// frames.
		Host.AddPrefab (Add<EVP.VehicleManager> ("School_Driving_01").gameObject);

		gameplay = Add<GameplayScript> ("GameManager");
		gameplay.LevelTime = 180;
		// Order matters: the tests read the three as one string in this order, e.g. 110 for
		// Steering and Arrows shown.
		gameplay.GameButtons = buttons = new [] { Obj ("Steering"), Obj ("Arrows"), Obj ("Tilt") };
		gameplay.TimeText = time = Add<Text> ("TimeText");
		gameplay.cashh = cash = Add<Text> ("CashText");
		gameplay.ssound = Obj ("BackgroundSound");
		gameplay.plzwait = Obj ("PleaseWait", null, false);
		complete = Add<GameCompleteScript> ("GameCompleteDialog", null, false);
		gameplay.GameCompleteDialog = complete.gameObject;
		fail = Add<GameFailScript> ("GameFailDialog", null, false);
		gameplay.GameFailDialog = fail.gameObject;
		failImg = Add<Image> ("failImg");
		completeImg = Add<Image> ("completeImg");
		// The result images exist from the start but stay disabled; the tests take enabled as the
		// sign of a win or a loss.
		failImg.enabled = completeImg.enabled = false;
		Add<AudioSource> ("LevelCompleteSound");
		Add<AudioSource> ("LevelFailSound");
		Add<GoogleMobileAdsDemoScript> ("AdsManager");
		objective = Add<ObjectiveDialogScript> ("ObjectiveManager");
		objective.ObjectiveDialog = Obj ("ObjectiveDialog");
		objective.txt = Obj ("ObjectiveText");

		bus = Add<Collider> ("Bus");
		GameObject b = bus.gameObject;
		b.tag = "Player";
		b.AddComponent<Rigidbody> ();
		b.AddComponent<Animator> ();
		busComponents = b.AddComponent<BusComponentsScript> ();
		Obj ("Left-Ind", b);
		Obj ("right-ind", b);
		Obj ("Headlight", b);
		busComponents.l1 = Obj ("l1", b);
		busComponents.l2 = Obj ("l2", b);
		busComponents.l3 = Obj ("l3", b);
		busComponents.l4 = Obj ("l4", b);
		busComponents.l5 = Obj ("l5", b);
		busComponents.indctrCollider = Obj ("LeftSignalCollider");
		busComponents.indctrCollider1 = Obj ("RightSignalCollider");
		busComponents.RewardCollider = Obj ("RewardCollider", null, false);
		busComponents.horn = Add<AudioSource> ("Horn", b);
		busComponents.indicator = Add<AudioSource> ("IndicatorSound", b);
		busComponents.headlightonoff = Add<Image> ("HeadlightButton");
		// An Image's fill starts at 1, so the bar is emptied here as well as hidden.
		bar = Add<Image> ("ParkingBar", null, false);
		bar.fillAmount = 0;
		mainCamera = Obj ("Main Camera");
		parkingCamera = Obj ("ParkingCamera", null, false);
		doorButton = Obj ("DoorButton", null, false);

		// Starts at 1 because index 0 gets the scripted first stop below; i = 1 makes
		// Bus2ParkingPosition and Bus2FinalPosition.
		for (int i = 1; i < 5; i++) {
			spots [i] = Obj ("Bus" + (i + 1) + "ParkingPosition", null, false);
			finals [i] = Obj ("Bus" + (i + 1) + "FinalPosition", null, false);
		}
		firstStop = Add<ParkingPositionScript> ("Bus1ParkingPosition", null, false);
		spots [0] = firstStop.gameObject;
		firstStop.transform.position = new Vector3 (20, 0, 40);
		// Marker must be the stop's first child: the tests read GetChild(0) to check that it is
		// hidden after parking.
		Obj ("Marker", spots [0]);
		firstStop.Characters = Obj ("Characters", spots [0]);
		passengers = Passengers (firstStop.Characters);
		for (int i = 0; i < 3; i++) {
			PassengerEndPosition end = Add<PassengerEndPosition> ("PassengerEnd" + (i + 1), spots [0]);
			end.cha = seated [i] = Obj ("SeatedPassenger" + (i + 1), b, false);
			ends [i] = end.gameObject;
		}
		finalStop = Add<FinalPositionScript> ("Bus1FinalPosition", null, false);
		finals [0] = finalStop.gameObject;
		finalStop.transform.position = new Vector3 (-60, 0, 300);
		// A unit quaternion turning 90 degrees about the y axis, since 0.7071068 is sin 45°; the
		// tests expect the parked bus to end with this y.
		finalStop.transform.rotation = new Quaternion (0, 0.7071068f, 0, 0.7071068f);
		Obj ("Marker", finals [0]);
		// Unlike the first stop's, these walkers start hidden; the tests expect them shown once
		// the doors open here.
		finalStop.Characters = Obj ("Characters", finals [0], false);
		finalPassengers = Passengers (finalStop.Characters);
		finalEnd = Add<PassengerEndPositionFinalPosition> ("PassengerEnd", finals [0]).gameObject;

		gameplay.bus1parkingpos = spots [0];
		gameplay.bus2parkingpos = spots [1];
		gameplay.bus3parkingpos = spots [2];
		gameplay.bus4parkingpos = spots [3];
		gameplay.bus5parkingpos = spots [4];
		firstStop.bus1FinalPosition = finals [0];
		firstStop.bus2FinalPosition = finals [1];
		firstStop.bus3FinalPosition = finals [2];
		firstStop.bus4FinalPosition = finals [3];
		firstStop.bus5FinalPosition = finals [4];
		firstStop.OpenGateButton = doorButton;
		firstStop.parkingImage = finalStop.parkingImage = bar;
		firstStop.MainCamera = finalStop.MainCamera = mainCamera;
		firstStop.ParkingCamera = finalStop.ParkingCamera = parkingCamera;
		// Buses and busanim on both stops share one single-element array holding the bus.
		firstStop.Buses = finalStop.Buses = firstStop.busanim = finalStop.busanim = new [] { b };
	}

	/// <summary>
	/// Makes three walkers under the given Characters object, each tagged passengers, with a
	/// disabled splineMove and an Animator; they are returned with Passenger1 first.
	/// </summary>
	static Collider[] Passengers (GameObject characters) {
		Collider[] walkers = new Collider[3];
		for (int i = 0; i < 3; i++) {
			walkers [i] = Add<Collider> ("Passenger" + (i + 1), characters);
			walkers [i].gameObject.tag = "passengers";
			walkers [i].gameObject.AddComponent<SWS.splineMove> ().enabled = false;
			walkers [i].gameObject.AddComponent<Animator> ();
		}
		return walkers;
	}
}
