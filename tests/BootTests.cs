/*
 * Drives the game's start-up on the boot scene that BootScene.Create builds, with frames stepped
 * at 30 per second. RunUntilNext consumes the NEXT events that the game manager's graph receives,
 * and StartSlot chains boot, slot choice, Play and the level load on top of it. SaveSlot uses
 * StartSlot to leave a real save folder under the persistent path, then resets the engine, so a
 * later test's fresh boot reads that folder. GameManager holds static fields such as entryID and
 * isMainGameLoaded. Tests that change them set them back at the end.
 */
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using InControl;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

// Boot, title, new game, pause and return to title, on the boot scene the example builds. The game
// manager's PlayMaker graph is not written: where a graph state calls a method, the test calls it.
public class BootTests : EngineTest
{
	/// <summary>
	/// One frame at 30 frames per second. Every step and timing below is measured in these frames.
	/// </summary>
	const float Frame = 1f / 30f;

	// Runs frames until the game manager's graph is told "NEXT" (what moves it to its next state).
	internal static bool RunUntilNext(BootScene boot, float limit = 10f)
	{
		// Events are removed as they are matched, so a later call waits for a new NEXT rather than
		// seeing an old one.
		var events = boot.GM.FSM.Fsm.sentEvents;
		for (float t = 0f; t < limit; t += Frame)
		{
			// The check comes before the step, so a NEXT sent before the call returns at once
			// without running a frame.
			if (events.Remove("NEXT")) return true;
			Engine.Step(Frame);
		}
		// One last check catches a NEXT sent during the final frame. For a limit of 5.4 that is
		// about 162 frames.
		return events.Remove("NEXT");
	}

	// Boot, the graph's header state (TitleManager.Init), a slot click, Play (the graph's STARTGAME
	// state runs TitleManager.StartGame) and the level load.
	internal static BootScene StartSlot(int slot)
	{
		BootScene boot = BootScene.Create();
		// The graph's header state would call Init. Here the test calls it.
		boot.TM.Init();
		RunUntilNext(boot);
		boot.TM.HandleSlotClick("Slot" + slot);
		// StartGame is a coroutine, so it only makes progress as frames are run.
		boot.TM.StartCoroutine(boot.TM.StartGame());
		// Five seconds of frames cover the game start and the level load.
		Engine.Run(5f, Frame);
		return boot;
	}

	// A saved slot made by the game's own save.
	internal static void SaveSlot(int slot, float hp)
	{
		BootScene boot = StartSlot(slot);
		// The hp is changed before saving, so the slot holds this value.
		boot.PlayerInfo.stats.hp = hp;
		boot.SM.SaveGame(GameManager.currentDataFile, false);
		// The reset clears the scene. The save folder stays on disk for the next boot to read.
		Engine.Reset();
	}

	[Fact]
	public void BootPublishesTheGameManagerAndLoadsTheItemTags()
	{
		BootScene boot = BootScene.Create();
		// The boot publishes the game manager as the PlayMaker global variable "GameManager".
		Assert.Same(boot.GM, FsmVariables.GlobalVariables.GetFsmObject("GameManager").Value);
		Assert.Equal("Food/Canned Food", GameManager.itemTags.Tags[GameManager.itemTags.FindTag("Food")].Items[0]);
		// Tags not present in the item tag data give -1.
		Assert.Equal(-1, GameManager.itemTags.FindTag("Weapon"));
		Assert.Same(boot.LM, GameManager.LM_Cache);
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void BootWithoutDefaultDataQuits()
	{
		string assets = Application.dataPath, warned = null;
		Application.dataPath = persistent;
		// Only the first warning is kept. Later logs leave warned as it is.
		Application.RegisterLogCallback((text, stack, type) => warned = warned ?? (type == LogType.Warning ? text : null));
		try
		{
			// persistent holds no default data, so the boot should ask to quit.
			BootScene.Create();
			Assert.True(Application.quitRequested);
			Assert.StartsWith("Default data path not found", warned);
		}
		finally { Application.dataPath = assets; }
	}

	[Fact]
	public void BootOpensTheDaysLogFileAndWritesEachLogToIt()
	{
		BootScene.Create();
		string message = "Logged " + System.Guid.NewGuid();
		Debug.LogWarning(message);
		// The file is named after today's date.
		Assert.Equal("Logs/log-" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt", Logger.gLogger.Filename);
		// The logger still holds the file open, so it is opened here with FileShare.ReadWrite.
		using var file = new FileStream(Logger.gLogger.Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		// Each log line is written tab-separated, with the message between tabs.
		Assert.Contains("\t" + message + "\t\t", new StreamReader(file, System.Text.Encoding.Unicode).ReadToEnd());
	}

	[Fact]
	public void TitleShowsEachSlotsSavedLevelAndDateAndTheChosenSlotsPicture()
	{
		SaveSlot(1, 80f);
		SaveSlot(3, 70f);
		BootScene boot = BootScene.Create();
		boot.TM.Init();
		Assert.True(RunUntilNext(boot));
		string[] names = boot.Headers.Select(h => h.saveGameName).ToArray();
		// A saved slot's name is the level name, a newline and the game time. A slot saved right
		// after start is still in the first ten minutes of day 1.
		Assert.Matches("^.+\nDay 1 00:0\\d$", names[1]);
		Assert.Matches("^.+\nDay 1 00:0\\d$", names[3]);
		Assert.Equal("Empty - press play to start a new game", names[0]);
		Assert.False(boot.Headers[3].isEmpty);
		Assert.Equal("Maintenance.dat", boot.Headers[3].dataFileName);

		boot.TM.HandleSlotClick("Slot3");
		// One frame lets the title UI show the chosen slot.
		Engine.Step(Frame);
		Assert.Same(boot.Headers[3], GameManager.currentHeader);
		Assert.Equal("SAVE SLOT 3", boot.TitleUI.slotLabel.text);
		Assert.Equal(names[3] + "\nbuild: 1.0", boot.TitleUI.headerLabel.text);
		Assert.NotNull(boot.TitleUI.slotImage.mainTexture);
		// The Play and Delete buttons are moved under the chosen slot.
		Assert.Same(boot.TitleUI.slots[3].transform, boot.TitleUI.playDelete.transform.parent);
		boot.TM.HandleSlotClick("Slot0");
		// An empty slot has no saved picture to show.
		Assert.Null(boot.TitleUI.slotImage.mainTexture);
	}

	[Fact]
	public void LogoTitleAndMainMenuRunTheirTimings()
	{
		BootScene boot = BootScene.Create();
		TitleUIManager ui = boot.TitleUI;
		ui.StartCoroutine(ui.Handle_Logo());
		// NEXT is expected after 5.4 seconds and no later than 5.6.
		Assert.False(RunUntilNext(boot, 5.4f));
		Assert.True(RunUntilNext(boot, 0.2f));
		// The logo particle is checked at about 1.9 seconds after NEXT and is off again 0.2
		// seconds later.
		Engine.Run(1.9f, Frame);
		Assert.True(ui.logoParticle.gameObject.activeSelf);
		Engine.Run(0.2f, Frame);
		Assert.False(ui.logoParticle.gameObject.activeSelf);

		ui.StartCoroutine(ui.Handle_Title());
		// The start button stays disabled while the title plays.
		Assert.False(ui.start_button.isEnabled);
		// The title's NEXT comes between 1.9 and 2.1 seconds.
		Assert.False(RunUntilNext(boot, 1.9f));
		Assert.True(RunUntilNext(boot, 0.2f));

		ui.StartCoroutine(ui.Handle_MainMenuFadeIn());
		Assert.True(ui.mainMenu_Container.gameObject.activeSelf);
		// The main menu's NEXT comes between 0.9 and 1.1 seconds, and by then the buttons are
		// enabled.
		Assert.False(RunUntilNext(boot, 0.9f));
		Assert.True(RunUntilNext(boot, 0.2f));
		Assert.True(ui.start_button.isEnabled && ui.slots.All(s => s.GetComponent<UIButton>().isEnabled));
	}

	[Fact]
	public void DeletingASlotRemovesItsFolderAndEmptiesItsHeader()
	{
		SaveSlot(2, 90f);
		BootScene boot = BootScene.Create();
		boot.TM.Init();
		RunUntilNext(boot);
		boot.TM.HandleSlotClick("Slot2");
		boot.TM.HandleDeleteClick();
		// Deleting removes the slot's whole folder under persistent's Data.
		Assert.False(Directory.Exists(Path.Combine(persistent, "Data/Slot2")));
		Assert.True(boot.Headers[2].isEmpty);
		Assert.Equal("Empty - press play to start a new game", boot.TitleUI.headerLabel.text);
	}

	[Fact]
	public void NewGameCopiesTheDefaultsDrawsTheMapAndEntersTheFirstLevelAtItsStartPoint()
	{
		BootScene boot = StartSlot(4);
		string slot = Path.Combine(persistent, "Data/Slot4");
		// A new game fills the slot folder with these five files, copied or written at start.
		foreach (string file in new[] { "Header.dat", "GameStats.dat", "SaveShot.png", "Maintenance.dat", "LevelSave.dat" })
			Assert.True(File.Exists(Path.Combine(slot, file)), file);
		GameStats stats = boot.PlayerInfo.stats;
		Assert.Equal(100f, stats.hp);
		Assert.Equal(200, stats.credit);
		Assert.Equal(2, boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer[0].count);
		Assert.Equal("Canned food", boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer[0].item.itemName);

		SubBase sub = boot.LM.currentHub.subs[0];
		Assert.Equal("Maintenance", sub.subSceneName);
		Assert.Equal("Maintenance", boot.LM.currentHub.hubSceneName);
		// The first level is a sub of its hub and has its own name. The current level name is the
		// sub's name.
		Assert.NotEqual(sub.subName, boot.LM.currentHub.hubName);
		Assert.Equal(sub.subName, GameManager.currentLevelName);
		Assert.Equal("Maintenance", Application.loadedLevelName);

		// The level's data file made its objects, with their saved fields.
		Assert.Equal("Locker", GameObject.Find("SerializeBase/Locker").GetComponent<Container>().inventoryName);
		Assert.Equal(6, GameObject.Find("Locker").GetComponent<Container>().itemContainer.Count(c => c.item.itemName == "Canned food"));
		Assert.False(GameObject.Find("Door").GetComponent<Door>().isOpen);
		Assert.True(GameObject.Find("StartPoint").GetComponent<ExitPoint>().startPointUsed);
		// The player is placed at the StartPoint's position, and that point is then marked used.
		Assert.Equal(new Vector3(-6f, 0f, -6f), boot.Player.transform.position);
		Assert.True(boot.Player.isActiveAndEnabled);
		Assert.False(boot.PlayerInfo.playerStatus.isPaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PausePromptCancelResumesAndYesReturnsToTheTitle()
	{
		BootScene boot = StartSlot(0);
		InputControl menu = InputManager.ActiveDevice.GetControl(InputControlType.Menu);
		// The Menu control is held for exactly one frame, as a single press.
		menu.SetPressed(true);
		Engine.Step(Frame);
		menu.SetPressed(false);
		Assert.True(NoticeCtrl.IsNotice());
		Assert.True(boot.PlayerInfo.playerStatus.isPaused);
		Assert.Equal(0f, Time.timeScale);
		// Choosing No on the notice closes it and unpauses the game.
		UICamera.Click(boot.UI.noticeCtrl.transform.Find("No").gameObject);
		Assert.False(NoticeCtrl.IsNotice());
		Assert.False(boot.PlayerInfo.playerStatus.isPaused);

		boot.SM.ReturnToTitle();
		// The return prompt is answered with Y for one frame. Two more seconds cover the level
		// change.
		Input.SetKey(KeyCode.Y, true);
		Engine.Step(Frame);
		Input.SetKey(KeyCode.Y, false);
		Engine.Run(2f, Frame);
		Assert.False(NoticeCtrl.IsNotice());
		Assert.Contains("RETURNTOTITLE", boot.GM.FSM.Fsm.sentEvents);
		Assert.Equal("ReturnToTitle", Application.loadedLevelName);
		Assert.Equal("Title", GameManager.currentScene);
		// Going back to the title removes the loaded level objects. The player is kept, inactive,
		// under the managers object.
		Assert.Null(GameObject.Find("SerializeBase"));
		Assert.False(boot.Player.gameObject.activeSelf);
		Assert.Same(boot.Managers.transform, boot.Player.transform.parent);

		// The graph's return states: the title again, the headers, the main menu; then Play again.
		boot.TitleUI.Reset();
		Assert.True(boot.TitleUI.welcome_Container.gameObject.activeSelf);
		Assert.False(boot.UI.gameObject.activeSelf);
		boot.TM.Init();
		Assert.True(RunUntilNext(boot));
		boot.TitleUI.StartCoroutine(boot.TitleUI.Handle_MainMenuFadeIn());
		Assert.True(RunUntilNext(boot));
		boot.TM.HandleSlotClick("Slot0");
		boot.TM.StartCoroutine(boot.TM.StartGame());
		Engine.Run(5f, Frame);
		Assert.Equal("Maintenance", Application.loadedLevelName);
		// A second Play brings the player and UI back and unpauses time.
		Assert.True(boot.Player.isActiveAndEnabled && boot.UI.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameOverReturnsToTheTitleWithoutAPromptAndExitQuits()
	{
		BootScene boot = StartSlot(0);
		// Zero hp is enough to trigger game over on the next frame.
		boot.PlayerInfo.stats.hp = 0f;
		Engine.Step(Frame);
		Assert.True(boot.PlayerInfo.playerStatus.isGameOver);
		Assert.True(boot.UI.GameOver.activeSelf);
		// Death is reported as the "Player:Death" analytics event.
		Assert.Contains(GA.SentEvents, e => e.eventName == "Player:Death");
		// This path returns without a notice, unlike ReturnToTitle.
		boot.SM.ReturnToTitle_GameOver();
		Engine.Run(2f, Frame);
		Assert.False(NoticeCtrl.IsNotice());
		Assert.Equal("ReturnToTitle", Application.loadedLevelName);

		boot.TM.ClickHandle_Exit();
		Assert.Contains("EXIT", boot.GM.FSM.Fsm.sentEvents);
		boot.TM.StartCoroutine(boot.TM.ExitGame());
		Engine.Run(0.9f, Frame);
		// The quit request comes between 0.9 and 1.1 seconds after ExitGame starts.
		Assert.False(Application.quitRequested);
		Engine.Run(0.2f, Frame);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SequencerCommandsAndDialoguePauseAndResumeTheGame()
	{
		BootScene boot = StartSlot(0);
		PlayerStatus status = boot.PlayerInfo.playerStatus;
		Sequencer sequencer = boot.Dialogue.GetComponent<Sequencer>();
		var speaker = new GameObject("Speaker");
		speaker.transform.position = new Vector3(2f, 0f, 3f);
		PlayMakerFSM speakerFsm = speaker.AddComponent<PlayMakerFSM>();

		sequencer.PlayCommand("PauseGame", speaker.transform, null);
		Engine.Step(Frame);
		Assert.True(status.isPaused);
		Assert.Equal(0f, Time.timeScale);
		sequencer.PlayCommand("ResumeGame", speaker.transform, null);
		// ResetPlayerPosition moves the player to the speaker's transform, and SendFSMEvent sends
		// "OPEN" to the speaker's graph.
		sequencer.PlayCommand("ResetPlayerPosition", speaker.transform, null);
		sequencer.PlayCommand("SendFSMEvent", speaker.transform, null, "OPEN");
		Engine.Step(Frame);
		Assert.False(status.isPaused);
		Assert.Equal(new Vector3(2f, 0f, 3f), boot.Player.transform.position);
		Assert.Contains("OPEN", speakerFsm.Fsm.sentEvents);
		// Each command component is removed from the sequencer once it has run.
		Assert.Empty(sequencer.GetComponents<SequencerCommand>());

		// A conversation pauses the game until it ends; the stage graph is then in its dialogue state.
		boot.Dialogue.StartDialogue("Intro");
		DialogueSystemController dialogue = boot.Dialogue.GetComponent<DialogueSystemController>();
		Assert.True(status.isPaused && dialogue.IsConversationActive && boot.Dialogue.dialogueUI.enabled);
		Assert.Equal("DialogueEventNormal", boot.SM.FSM.ActiveStateName);
		// While the conversation is on, the INVENTORY event does not open the inventory.
		boot.SM.FSM.Fsm.Event("INVENTORY");
		Assert.False(boot.UI.invCtrl.gameObject.activeSelf);
		dialogue.StopConversation();
		Assert.False(status.isPaused || boot.Dialogue.dialogueUI.enabled || boot.Dialogue.isDialogueOn);
		// Ending the conversation returns the stage graph to its Input state.
		Assert.Equal("Input", boot.SM.FSM.ActiveStateName);
	}

	[Fact]
	public void OlderBootPathResetsSlotsWhoseFolderIsGoneThenLoadsTheFirstScene()
	{
		BootScene boot = BootScene.Create();
		// A default header is copied into persistent's Data folder. Only Slot0 gets a folder.
		File.Copy(Path.Combine(Application.streamingAssetsPath, "Data/Default/Header.dat"), Path.Combine(persistent, "Header.dat"));
		Directory.CreateDirectory(Path.Combine(persistent, "Data"));
		File.Move(Path.Combine(persistent, "Header.dat"), Path.Combine(persistent, "Data/Header.dat"));
		Directory.CreateDirectory(Path.Combine(persistent, "Data/Slot0"));
		// Both slots are marked as used. Slot 1 has no folder, so LoadGame is expected to empty
		// it.
		boot.Headers[0].isEmpty = boot.Headers[1].isEmpty = false;
		boot.Managers.AddComponent<LoadGame>();
		Engine.Run(0.5f, Frame);
		// Half a second in, the loader is still on level 0. By 1.5 seconds it has reset the
		// headers and loaded level 1.
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(1f, Frame);
		Assert.False(boot.Headers[0].isEmpty);
		Assert.True(boot.Headers[1].isEmpty);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("SaveGameHeader"));

		// The first scene marks the main game loaded and names itself.
		string logged = null;
		Application.RegisterLogCallback((text, stack, type) => logged = text);
		GameManager.isMainGameLoaded = false;
		// An object with both managers stands in for the first scene's base object.
		new GameObject("Base", typeof(LoadManager), typeof(BaseManager));
		Engine.Step(Frame);
		Assert.True(GameManager.isMainGameLoaded);
		Assert.Equal("Current scene : Base", logged);
		// The flag is static, so it is cleared again for the tests that follow.
		GameManager.isMainGameLoaded = false;
	}

	[Fact]
	public void EntryPointIsTheUnusedStartPointThenTheOneMatchingTheEntryIdElseTheFirst()
	{
		BootScene boot = BootScene.Create();
		ExitPoint Point(string name, int id) { var p = new GameObject(name).AddComponent<ExitPoint>(); p.ID = id; return p; }
		ExitPoint east = Point("East", 100), start = Point("StartPoint", 0), west = Point("West", 200);
		// GameManager.entryID is set before GetEntryPoints, which returns an index into
		// _exitPoints.
		ExitPoint Entry(int id) { GameManager.entryID = id; int i = boot.SM.GetEntryPoints(); return boot.SM._exitPoints[i]; }
		// With StartPoint still unused, it wins even though id 200 matches West.
		Assert.Same(start, Entry(200));
		// StartPoint is now used, so id 200 picks West.
		Assert.Same(west, Entry(200));
		Assert.Same(east, Entry(100));
		// No point has id 7, so the first one created, East, is used.
		Assert.Same(east, Entry(7));
		// entryID is static, so it is set back to 0.
		GameManager.entryID = 0;
	}

	[Fact]
	public void StationNamesDoNotRepeatUntilTheyRunOut()
	{
		var names = new MetroName();
		// 62 draws are expected to give 62 different names.
		var drawn = Enumerable.Range(0, 62).Select(i => names.GetNewName()).ToList();
		Assert.Equal(62, drawn.Distinct().Count());
		// Once those run out, the name is a number from 0 to 9999.
		Assert.True(int.TryParse(names.GetNewName(), out int n) && n >= 0 && n < 10000);
	}
}
