/*
 * Drives a booted game through hub travel. AtStation and ToHub set GameManager's scene, data file,
 * level name and entry point together with the level manager's current hub, then load the scene
 * and run three seconds of frames. CallMetro then walks the player into the platform trigger and
 * waits for the car. The tests check the level map and its departure prompt, hub regeneration, the
 * metro's arrival, its passenger rule and the trip, the tube gate while paused, and the journal
 * before and after a save and reload. Other test classes reuse AtStation to start in a hub.
 */
using System.IO;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

// Travel between hubs by metro, the journal, help and the HUD, on the boot scene the example builds.
// Map: hubs 00 (the random start hub), 01 "Station" and 02 "Terminal", linked 00-02 and 01-02.
public class TravelTests : EngineTest
{
	/// <summary>
	/// Every wait below advances in steps of this length, so a 26 s wait is 780 frames of one
	/// thirtieth of a second.
	/// </summary>
	const float Frame = 1f / 30f;

	// A new game, then the player stands at a hub's station (01 unless named) as arriving there by metro
	// leaves them (the steps of MetroTrigger.StartLoadScene; arriving is tested below).
	internal static BootScene AtStation(int slot, int index = 1) { return ToHub(BootTests.StartSlot(slot), index); }

	/// <summary>
	/// The globals and the level manager's hub fields are all set before LoadScene, and 90 frames
	/// then run so the hub is in place before a test looks at it.
	/// </summary>
	internal static BootScene ToHub(BootScene boot, int index)
	{
		HubBase hub = Hub(boot, index);
		GameManager.currentScene = hub.hubSceneName;
		GameManager.currentDataFile = hub.hubDataName;
		GameManager.currentLevelName = hub.hubName;
		// Entry 100 is the entry point the metro test below finds GameManager set to after a real
		// arrival.
		GameManager.entryID = 100;
		boot.LM.currentHub = hub;
		boot.LM.currentHubIndex = index;
		boot.SM.LoadScene(false);
		Engine.Run(3f, Frame);
		return boot;
	}

	/// <summary>
	/// Hubs are indexed by their position in the level manager's hubObjects; HubUI is that hub's
	/// button on the level map.
	/// </summary>
	static HubBase Hub(BootScene boot, int i) { return boot.LM.hubObjects[i].GetComponent<HubBase>(); }
	static HubBaseUI HubUI(BootScene boot, int i) { return Hub(boot, i).hubUI.GetComponent<HubBaseUI>(); }
	/// <summary>
	/// A missing object name makes GameObject.Find return null, so the lookup throws instead of
	/// returning a component.
	/// </summary>
	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	// The player walks into the platform's call trigger and waits for the car and its doors.
	static Metro CallMetro(BootScene boot)
	{
		// Standing at z = 6 sets off the call; 26 s covers the arrival traced in the metro test:
		// 22 s until the car stops, 2.1 s until the doors open and 1 s more until the control is
		// live.
		boot.Player.transform.position = new Vector3(0f, 0f, 6f);
		Engine.Run(26f, Frame);
		boot.Player.transform.position = new Vector3(0f, 0f, 9f);
		Engine.Step(Frame);
		return Find<Metro>("Metro");
	}

	[Fact]
	public void LevelMapMarksTheCurrentAndReachableHubsAndYesDepartsToTheChosenOne()
	{
		BootScene boot = AtStation(0);
		Metro metro = CallMetro(boot);
		// The 0.2 s run gives the map panel time to reach full alpha.
		boot.UI.Show_LevelMap();
		Engine.Run(0.2f, Frame);
		UI_LevelMap map = boot.UI.ui_LevelMap;
		Assert.Equal(1f, map.mapPanel.alpha);
		Assert.All(boot.LM.linkObjects, l => Assert.True(l.GetComponentInChildren<MeshRenderer>().enabled));
		Assert.Equal(new[] { Hub(boot, 0).hubName, "Halden", "Norvik" }, Enumerable.Range(0, 3).Select(i => HubUI(boot, i).hubName.text));
		// The current-hub marker is on 01 only, since the player stands at hub 01.
		Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => HubUI(boot, i).currentHubIndicator.gameObject.activeSelf));
		// Only 02 is marked reachable, because 01 is linked to 02 alone; 00 is not linked to 01,
		// so a click on it is not taken.
		Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => HubUI(boot, i).activeHubIndicator.gameObject.activeSelf));
		Assert.False(UICamera.Click(HubUI(boot, 0).gameObject));
		// The map centres on the hub the player is at.
		Assert.Same(HubUI(boot, 1).gameObject, map.centerChild.centeredObject);

		GameObject norvik = HubUI(boot, 2).gameObject;
		// Hovering shows the hub's cover and whitens its name; leaving takes the cover away again.
		UICamera.Hover(norvik, true);
		Assert.True(HubUI(boot, 2).cover.gameObject.activeSelf);
		Assert.Equal(Color.white, HubUI(boot, 2).hubName.color);
		UICamera.Hover(norvik, false);
		Assert.False(HubUI(boot, 2).cover.gameObject.activeSelf);

		// A reachable hub asks for confirmation with a notice and pauses the player; while the
		// notice is up, a further click on the hub is not taken.
		UICamera.Click(norvik);
		Assert.True(NoticeCtrl.IsNotice());
		Assert.True(boot.PlayerInfo.playerStatus.isPaused);
		Assert.False(UICamera.Click(norvik));
		// No only dismisses the notice: the map stays open and the hub can be clicked again.
		UICamera.Click(boot.UI.noticeCtrl.transform.Find("No").gameObject);
		Assert.False(NoticeCtrl.IsNotice());
		Assert.True(map.gameObject.activeSelf);
		Assert.True(UICamera.Click(norvik));
		UICamera.Click(boot.UI.noticeCtrl.transform.Find("Yes").gameObject);

		// Yes first saves under the current hub's data name in slot 0's folder and reports the
		// save event, then points every MetroTrigger at the chosen hub and sets the car moving.
		Assert.True(File.Exists(Path.Combine(persistent, "Data/Slot0/Station.dat")));
		Assert.Contains(GA.SentEvents, e => e.eventName == "Game:SaveGame");
		Assert.All(Object.FindObjectsOfType<MetroTrigger>(), t => Assert.Same(Hub(boot, 2), t.hubBase));
		Assert.True(metro.isTransit);
		Assert.False(map.gameObject.activeSelf);
	}

	// The map's hubs and their buttons, links and indicators nested under them, all removed for new ones.
	[Fact]
	public void RegeneratingTheHubsRemovesEveryHubAndItsNestedButtons()
	{
		BootScene boot = BootTests.StartSlot(0);
		// Before regenerating, the 00-02 link has spline segments nested under it, so there are
		// deep children to remove.
		Assert.NotEmpty(boot.LM.hubUIParent.Find("Link 00-02/Spline").GetComponentsInChildren<CurvySplineSegment>(true));
		boot.UI.Show_LevelMap();
		boot.LM.GenerateNewHubs();
		// These checks run straight after the call, with no step in between, so the removal takes
		// effect at once and leaves only the two parents themselves.
		Assert.Equal(new[] { boot.LM.transform }, boot.LM.GetComponentsInChildren<Transform>(true));
		Assert.Equal(new[] { boot.LM.hubUIParent }, boot.LM.hubUIParent.GetComponentsInChildren<Transform>(true));
		Assert.Empty(boot.LM.hubObjects);
	}

	[Fact]
	public void MetroComesOpensLeavesOnlyWithoutPassengersAndArrivalLoadsTheHubAtEntry100()
	{
		// From Norvik (its spitter's wander seeded) to the first level.
		Random.InitState(5);
		// Index 2 puts the player at Norvik's station.
		BootScene boot = AtStation(0, 2);
		Metro metro = Find<Metro>("Metro");
		EventHandler_Metro control = metro.eventHandler;
		// Until the car has come, the doors are locked and the control can't be used.
		Assert.True(metro.doors.Length == 2 && metro.doors.All(d => d.isLocked && !d.isOpen) && !control.collider.enabled);
		// Clearing the audio records first means playedSounds holds only sounds from here on.
		MasterAudio.ClearRecords();
		boot.Player.transform.position = new Vector3(0f, 0f, 6f);
		// One frame in the call trigger is enough to start the car, play its arrival sound and
		// light the control.
		Engine.Step(Frame);
		Assert.True(metro.isTransit);
		Assert.Contains("Env_Subway_Arrive", MasterAudio.playedSounds);
		Assert.Equal("Metro_Control machine_on", control.controlSprite.spriteName);
		Engine.Run(22f, Frame);
		// After 22 s the car has stopped at the origin, but its doors are still shut.
		Assert.Equal(Vector3.zero, metro.transform.position);
		Assert.False(metro.doors[0].isOpen);
		Engine.Run(2.1f, Frame);
		// 2.1 s later both doors are unlocked and open and the nav obstacle is on, while the
		// control stays off.
		Assert.True(metro.doors.All(d => !d.isLocked && d.isOpen) && metro.navObsBase.activeSelf);
		Assert.False(control.collider.enabled);
		Engine.Run(1f, Frame);
		// A further second makes the control usable and ends the transit; the door panel has risen
		// to y = 1.
		Assert.True(control.collider.enabled && !metro.isTransit);
		Assert.Equal(1f, metro.doors[0].door1.transform.localPosition.y, 3);
		Assert.Equal("Metro_Control machine_off", control.controlSprite.spriteName);

		// The player faces the control and uses it: the stage graph hands the Event layer's object its event, and the map opens.
		WorldTests.UseFacing(boot, control);
		Assert.True(boot.UI.ui_LevelMap.gameObject.activeSelf);

		// A Biomass passenger aboard keeps the car in.
		var passenger = new GameObject("Walker", typeof(BoxCollider));
		// The Biomass layer is what makes the walker count as a passenger; at (2, 0, 0) it stands
		// inside the car.
		passenger.layer = LayerMask.NameToLayer("Biomass");
		passenger.transform.position = new Vector3(2f, 0f, 0f);
		boot.Player.transform.position = new Vector3(0f, 0f, 1f);
		Engine.Step(Frame);
		// A player inside the car is parented to it, so it travels with the car.
		Assert.Same(metro.transform, boot.Player.transform.parent);
		Tube tube = Find<Tube>("Tube");
		// The tube is pointed at hub 0, the first level, before departing.
		tube.hubBase = Hub(boot, 0);
		tube.Depart();
		Engine.Step(Frame);
		// With a passenger aboard, Depart refuses: it posts the chat warning, closes the map and
		// leaves the doors open with the car at rest.
		Assert.Contains("Unauthorized passenger detected", boot.UI.playerChat.chatLables.Select(l => l.text));
		Assert.False(boot.UI.ui_LevelMap.gameObject.activeSelf);
		Assert.True(metro.doors[0].isOpen && !metro.isTransit);
		// Moving the walker 20 units away takes it out of the car, so the next Depart goes ahead.
		passenger.transform.position = new Vector3(0f, 0f, 20f);
		Engine.Step(Frame);

		tube.Depart();
		// A departure locks and shuts both doors at once, before any time passes.
		Assert.True(metro.doors.All(d => d.isLocked && !d.isOpen));
		Engine.Run(1.1f, Frame);
		// Within 1.1 s the door panel is back at y = 0, the nav obstacle is off and the departure
		// sound has played.
		Assert.Equal(0f, metro.doors[0].door1.transform.localPosition.y, 3);
		Assert.False(metro.navObsBase.activeSelf);
		Assert.Contains("Env_Subway_Depart", MasterAudio.playedSounds);
		// The 12 s run covers the ride and the load of the first level.
		Engine.Run(12f, Frame);
		// Back at the first level, beside its platform.
		Assert.Equal("Maintenance", Application.loadedLevelName);
		Assert.Equal(100, GameManager.entryID);
		Assert.Equal(Hub(boot, 0).hubName, GameManager.currentLevelName);
		Assert.Same(Hub(boot, 0), boot.LM.currentHub);
		Assert.Equal(0, boot.LM.currentHubIndex);
		// The player arrives at (2, 0, 9) and is parented back under Managers, no longer to the
		// car.
		Assert.Equal(new Vector3(2f, 0f, 9f), boot.Player.transform.position);
		Assert.Equal("Managers", boot.Player.transform.parent.name);
		Assert.False(boot.PlayerInfo.playerStatus.isPaused || boot.PlayerInfo.playerStatus.isLoading);
	}

	[Fact]
	public void TubeGateOpensAndClosesWhilePausedAndSignalsTheTube()
	{
		BootScene boot = AtStation(2);
		TubeGate gate = Find<TubeGate>("TubeGate");
		Tube tube = Find<Tube>("Tube");
		// The gate's tween must run independently of time scale, because the game is paused next
		// and the doors still have to move.
		gate.SetIndependentOfTimeTween();
		boot.SM.PauseGame();
		MasterAudio.ClearRecords();
		// Opening sets the gate open and turns on the tube's signal together, and plays the gate
		// sound.
		gate.OpenDoor();
		Assert.True(gate.isOpen && tube.isSignalOn);
		Assert.Contains("Env_Tube_Gate_Open", MasterAudio.playedSounds);
		// A close requested while the doors are still opening is not taken: the gate and the
		// signal stay on.
		gate.CloseDoor();
		Assert.True(gate.isOpen && tube.isSignalOn);
		Engine.Run(4.1f, Frame);
		// After 4.1 s the two panels have parted to +1.5 and -1.5.
		Assert.Equal(1.5f, gate.door1.transform.localPosition.y, 3);
		Assert.Equal(-1.5f, gate.door2.transform.localPosition.y, 3);
		// Once the gate has fully opened, a close clears both flags at once, and 4.1 s later the
		// doors are back at 0.
		gate.CloseDoor();
		Assert.False(gate.isOpen || tube.isSignalOn);
		Engine.Run(4.1f, Frame);
		Assert.Equal(0f, gate.door1.transform.localPosition.y, 3);
	}

	/// <summary>
	/// Holds the key for one frame and releases it for one frame, so each call is a single press
	/// and release.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step(Frame);
		Input.SetKey(key, false);
		Engine.Step(Frame);
	}

	[Fact]
	public void LogsWalkedIntoAreJournaledListedOnceShownWhilePausedAndBackAfterLoading()
	{
		BootScene boot = AtStation(3);
		UI_Journal journal = boot.UI.ui_Journal;
		PlayerJournal logs = boot.PlayerInfo.playerJournal;
		// The expected log content is read from the log's own text file under
		// Resources/JournalLogs.
		string shift = File.ReadAllText(Path.Combine(Application.dataPath, "Resources/JournalLogs/Shift Report.txt"));
		// Walking to x = 5 and then x = -5 along z = 9 picks up the two logs in that order, as the
		// title order below shows.
		boot.Player.transform.position = new Vector3(5f, 0f, 9f);
		Engine.Run(0.1f, Frame);
		boot.Player.transform.position = new Vector3(-5f, 0f, 9f);
		Engine.Run(0.1f, Frame);
		Assert.Equal(new[] { "Shift report, day 3", "Evacuation notice" }, logs.logs.Select(l => l.title));
		// A log that has been picked up is removed from the level.
		Assert.Null(GameObject.Find("ShiftReport"));
		Assert.True(journal.newLogAvaliableIndicator.gameObject.activeSelf);
		Assert.Equal("2", journal.newLogCountLabel.text);

		Press(KeyCode.J);
		// J opens the journal on its first log and pauses the game; showing that log marks it
		// read, so the new count drops from 2 to 1.
		Assert.True(journal.isJournalActive() && boot.PlayerInfo.playerStatus.isPaused);
		Assert.Equal("Shift report, day 3", journal.title.text);
		Assert.Equal(shift, journal.content.text);
		Assert.StartsWith("Day : 1  00 hours", journal.dateTime.text);
		Assert.Equal("1", journal.newLogCountLabel.text);
		Transform second = journal.journalLogItemGrid.transform.Find("1");
		// An unread log's list label carries a yellow [New] prefix, which goes away once it is
		// clicked.
		Assert.Equal("[ffff00][New][-] Evacuation notice", second.GetComponent<UILabel>().text);
		UICamera.Click(second.gameObject);
		Assert.Equal("Evacuation notice", journal.title.text);
		Assert.Equal("Evacuation notice", second.GetComponent<UILabel>().text);
		Assert.False(journal.newLogAvaliableIndicator.gameObject.activeSelf);
		Press(KeyCode.J);
		Assert.False(journal.isJournalActive() || boot.PlayerInfo.playerStatus.isPaused);
		Press(KeyCode.J);
		// Reopening the journal leaves two rows in the grid, so the logs are not listed again on
		// each open.
		Assert.Equal(2, journal.journalLogItemGrid.transform.childCount);
		Press(KeyCode.J);

		// The journal is saved, the engine is reset and slot 3 is started again to check that the
		// logs survive the reload.
		boot.SM.SaveGame(GameManager.currentDataFile, false);
		Engine.Reset();
		boot = BootTests.StartSlot(3);
		// A log read before saving is not placed in the level again after loading.
		Assert.Null(GameObject.Find("ShiftReport"));
		boot.PlayerInfo.playerJournal.currentJournalIndex = 0;
		Press(KeyCode.J);
		Assert.Equal(shift, boot.UI.ui_Journal.content.text);
	}
}
