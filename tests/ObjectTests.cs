/*
 * Builds the bus scene, blinker, rail crossing, bus stop and store scripts, operates them through
 * their public handlers, trigger messages and Host time, and checks the objects, components and
 * animator flags that result. Indicator timing is measured against the last press, and several
 * checks sit just before and after a time limit to pin it down. The store test also checks that a
 * second store script after a Host reset leaves the first registration in place.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static Level1Scene;

public class ObjectTests {

	public ObjectTests () {
		Host.Reset ();
	}

	/// <summary>
	/// Runs 0.2 s of Host time after building the scene, so the controls are checked only after
	/// that start-up time has passed.
	/// </summary>
	static BusComponentsScript StartBus () {
		BusComponentsScript controls = new Level1Scene ().busComponents;
		Host.Run (0.2f);
		return controls;
	}

	/// <summary>
	/// Two characters for the indicator lamps: L or dash for the left, R or dash for the right.
	/// </summary>
	static string Lamps (BusComponentsScript controls) {
		return (controls.transform.Find ("Left-Ind").gameObject.activeSelf ? "L" : "-") + (controls.transform.Find ("right-ind").gameObject.activeSelf ? "R" : "-");
	}

	[Fact]
	public void BusControlsSwitchLightsHornAndIndicators () {
		BusComponentsScript controls = StartBus ();
		Assert.Equal ("--", Lamps (controls));
		GameObject headlight = controls.transform.Find ("Headlight").gameObject;
		Assert.False (headlight.activeSelf);
		controls.headlightclicked ();
		Assert.True (headlight.activeSelf);
		// The button sprite shows the opposite of the lamp, so a lit headlight shows the off
		// image.
		Assert.Equal ("light-of", controls.headlightonoff.sprite.name);
		controls.headlightclicked ();
		Assert.False (headlight.activeSelf);
		Assert.Equal ("light-on", controls.headlightonoff.sprite.name);
		controls.HornbtnClickeddown ();
		Assert.True (controls.horn.enabled);
		controls.HornbtnClickedup ();
		Assert.False (controls.horn.enabled);
		controls.emergencyindicatorclicked ();
		Assert.Equal ("LR", Lamps (controls));
		controls.emergencyindicatorclicked ();
		Assert.Equal ("--", Lamps (controls));
		Assert.False (controls.indicator.enabled);
		controls.leftIndicatorclicked ();
		Assert.Equal ("L-", Lamps (controls));
		// A single indicator also starts the indicator sound and enables the reward collider while
		// disabling the indicator collider.
		Assert.True (controls.indicator.enabled && controls.RewardCollider.activeSelf);
		Assert.False (controls.indctrCollider.activeSelf);
		controls.rightIndicatorclicked ();
		Assert.Equal ("-R", Lamps (controls));
		// The right indicator goes off six seconds after it was pressed, and both indicator
		// colliders come back on while the reward collider goes off.
		Host.Run (5.9f);
		Assert.Equal ("-R", Lamps (controls));
		Host.Run (0.1f);
		Assert.Equal ("--", Lamps (controls));
		Assert.True (controls.indctrCollider.activeSelf && controls.indctrCollider1.activeSelf);
		Assert.False (controls.RewardCollider.activeSelf);
		// Setting the static flag turns on all five lights l1 to l5 on the next frame.
		BusComponentsScript.lightt = true;
		Host.Frame ();
		Assert.True (new [] { controls.l1, controls.l2, controls.l3, controls.l4, controls.l5 }.All (l => l.activeSelf));
	}

	[Fact]
	public void IndicatorsToggleConvertHazardsAndGoOffSixSecondsAfterTheLastPress () {
		BusComponentsScript controls = StartBus ();
		controls.leftIndicatorclicked ();
		// A second press on the same side turns that indicator off.
		controls.leftIndicatorclicked ();
		Assert.Equal ("--", Lamps (controls));
		controls.emergencyindicatorclicked ();
		// With hazards on, a side press leaves only that side lit.
		controls.rightIndicatorclicked ();
		Assert.Equal ("-R", Lamps (controls));
		Host.Run (4);
		// Pressing left at 4 s restarts the timer: at 6.5 s after the right press the left lamp is
		// still on, and it goes off 6.1 s after its own press.
		controls.leftIndicatorclicked ();
		Assert.Equal ("L-", Lamps (controls));
		Host.Run (2.5f);
		Assert.Equal ("L-", Lamps (controls));
		Host.Run (3.6f);
		Assert.Equal ("--", Lamps (controls));
		controls.leftIndicatorclicked ();
		Assert.Equal ("L-", Lamps (controls));
		Host.Run (6);
		// Hazards light both lamps even when an indicator has already timed out.
		controls.emergencyindicatorclicked ();
		Assert.Equal ("LR", Lamps (controls));
	}

	[Fact]
	public void IndicatorBlinksEveryThirtyFiveHundredths () {
		LeftIndicator blink = Add<LeftIndicator> ("Blinker");
		blink.leftIndicator = Obj ("Lamp");
		string seen = "";
		for (int i = 0; i < 32; i++) {
			Host.Frame ();
			seen += blink.leftIndicator.activeSelf ? "1" : "0";
		}
		// The lamp stays on for seven frames and then off for seven, starting on.
		Assert.Equal ("11111110000000111111100000001111", seen);
	}

	[Fact]
	public void RailCrossingStartsTheTrainAndOpensTheGates () {
		MoveTrain train = Add<MoveTrain> ("TrainTrigger");
		train.train = Add<Animator> ("Train");
		train.trainSound = train.train.gameObject.AddComponent<AudioSource> ();
		train.train.enabled = train.trainSound.enabled = false;
		// A collider without the Player tag leaves the train and its sound disabled.
		train.gameObject.SendMessage ("OnTriggerEnter", Add<Collider> ("Car"));
		Assert.False (train.train.enabled || train.trainSound.enabled);
		Collider bus = Add<Collider> ("Bus");
		bus.gameObject.tag = "Player";
		train.gameObject.SendMessage ("OnTriggerEnter", bus);
		Assert.True (train.train.enabled && train.trainSound.enabled);
		OpenBarrier barrier = Add<OpenBarrier> ("Barrier");
		barrier.phatak1 = Add<Animator> ("Gate1");
		barrier.phatak2 = Add<Animator> ("Gate2");
		barrier.phatak1.enabled = barrier.phatak2.enabled = false;
		barrier.trainSound = train.trainSound;
		barrier.openGates ();
		Assert.True (barrier.phatak1.enabled && barrier.phatak2.enabled);
		// Opening the gates enables both gate animators, and the shared train sound is turned off
		// 3 s later: still on at 2.9 s, off at 3.0 s.
		Host.Run (2.9f);
		Assert.True (train.trainSound.enabled);
		Host.Run (0.1f);
		Assert.False (train.trainSound.enabled);
	}

	[Fact]
	public void BusinessmanShoutsWhileAPassengerIsInside () {
		CharcatersHandlerScript stop = Add<CharcatersHandlerScript> ("StopCharacters");
		Animator businessman = Add<Animator> ("Businessman");
		stop.businessmancharacter = businessman.gameObject;
		Collider passenger = Add<Collider> ("Passenger");
		passenger.gameObject.tag = "passengershout";
		stop.gameObject.SendMessage ("OnTriggerEnter", passenger);
		Assert.True (businessman.GetBool ("shout"));
		// The shout flag outlives the passenger's exit by one second: still set at 0.9 s and
		// cleared at 1.0 s.
		stop.gameObject.SendMessage ("OnTriggerExit", passenger);
		Host.Run (0.9f);
		Assert.True (businessman.GetBool ("shout"));
		Host.Run (0.1f);
		Assert.False (businessman.GetBool ("shout"));
	}

	[Fact]
	public void StoreGetsItsItemsOnceARun () {
		// Clearing the flag makes the first store script register its items.
		GameConstants.soomlaInit = false;
		SoomlaIAPScript store = Add<SoomlaIAPScript> ("Store");
		Host.Frame ();
		// The script itself becomes the store's asset source: one coins currency, a no_ads
		// lifetime good bought through the market, a pack of 10 coins and no categories.
		Assert.Same (store, SoomlaStore.StoreAssets);
		Assert.Equal ("coins_id", SoomlaStore.StoreAssets.GetCurrencies ().Single ().ItemId);
		LifetimeVG noAds = (LifetimeVG)SoomlaStore.StoreAssets.GetGoods ().Single ();
		Assert.Equal ("no_ads", noAds.ItemId);
		Assert.IsType<PurchaseWithMarket> (noAds.PurchaseType);
		VirtualCurrencyPack pack = SoomlaStore.StoreAssets.GetCurrencyPacks ().Single ();
		Assert.Equal ((10, "coins_id"), (pack.CurrencyAmount, pack.CurrencyItemId));
		Assert.Empty (SoomlaStore.StoreAssets.GetCategories ());
		// After a Host reset, a second store script does not replace the first registration.
		Host.Reset ();
		Add<SoomlaIAPScript> ("Store");
		Host.Frame ();
		Assert.Same (store, SoomlaStore.StoreAssets);
	}
}
