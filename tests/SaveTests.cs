/*
 * Exercises saving and continuing through the game's own save manager. The first test saves slot 1
 * into an emptied folder and checks each slot file and the analytics event. It then boots a fresh
 * title screen and reads the slot's header. The second test changes stats, food, a locker, a door
 * and the player's position in slot 2, then saves. It resets the engine and starts the slot again,
 * expecting each change back. Both tests call Engine.Reset between saving and loading.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Saving a game and continuing it from its slot, through the game's own save and load.
public class SaveTests : EngineTest
{
	const float Frame = 1f / 30f;

	[Fact]
	public void SaveWritesTheSlotFilesAndTheSlotListShowsTheLevelAndDate()
	{
		BootScene boot = BootTests.StartSlot(1);
		string slot = Path.Combine(persistent, "Data/Slot1");
		// The folder is emptied first, so the File.Exists checks pass only for files this save
		// writes.
		foreach (string file in Directory.GetFiles(slot)) File.Delete(file);
		boot.PlayerInfo.stats.dateTime.AddSeconds(3 * 86400f + 5 * 3600f);
		// Departing by metro (Tube.Depart) saves this way, with the player placed at the hub scene's
		// DummyPoint.
		Object.FindObjectOfType<DummyPoint>().transform.position = new Vector3(4f, 0f, 1f);
		// The true flag gives the departure save, so the stored position is the moved DummyPoint's
		// rather than the player's, as the next checks show.
		boot.SM.SaveGame(GameManager.currentDataFile, true);
		foreach (string file in new[] { "LevelSave.dat", "Maintenance.dat", "SaveShot.png", "Header.dat", "GameStats.dat" })
			Assert.True(File.Exists(Path.Combine(slot, file)), file);
		Assert.Equal(new Vector3(4f, 0f, 1f), boot.PlayerInfo.stats.playerTransform_position);
		Assert.Contains(GA.SentEvents, e => e.eventName == "Game:SaveGame");

		// A fresh boot that stops at the title screen. Clicking Slot1 fills the header label from
		// that slot's saved header.
		Engine.Reset();
		boot = BootScene.Create();
		boot.TM.Init();
		BootTests.RunUntilNext(boot);
		boot.TM.HandleSlotClick("Slot1");
		// The label's second line must read Day 4 at hour 05, with any single minute digit. Its
		// last line is the build.
		Assert.Matches("^.+\nDay 4 05:0\\d\nbuild: 1.0$", boot.TitleUI.headerLabel.text);
		Assert.StartsWith(boot.Headers[1].levelName + "\n", boot.TitleUI.headerLabel.text);
		Assert.Equal("Maintenance", boot.Headers[1].sceneName);
	}

	[Fact]
	public void ContinueBringsBackStatsMapLevelObjectsAndPosition()
	{
		BootScene boot = BootTests.StartSlot(2);
		GameStats stats = boot.PlayerInfo.stats;
		stats.hp = 64f;
		stats.credit = 321;
		boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer[0].count = 1;
		string hub = boot.LM.currentHub.hubName, level = GameManager.currentLevelName;
		Container locker = GameObject.Find("Locker").GetComponent<Container>();
		// Emptying the first locker slot and recording every slot as asset path plus count gives
		// the full locker layout to compare after loading.
		locker.itemContainer[0].Empty();
		string[] contents = locker.itemContainer.Select(c => c.assetPath + c.count).ToArray();
		GameObject.Find("Door").GetComponent<Door>().OpenDoor();
		boot.Player.transform.position = new Vector3(1f, 0f, 2f);
		boot.SM.SaveGame(GameManager.currentDataFile, false);

		Engine.Reset();
		boot = BootTests.StartSlot(2);
		stats = boot.PlayerInfo.stats;
		Assert.Equal(64f, stats.hp);
		Assert.Equal(321, stats.credit);
		ItemContainer food = boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer[0];
		Assert.Equal(1, food.count);
		Assert.Equal("Canned food", food.item.itemName);
		Assert.Equal(hub, boot.LM.currentHub.hubName);
		Assert.Equal(level, GameManager.currentLevelName);
		locker = GameObject.Find("Locker").GetComponent<Container>();
		Assert.Equal(contents, locker.itemContainer.Select(c => c.assetPath + c.count).ToArray());
		Assert.Equal("Empty", locker.itemContainer[0].item.itemName);
		Assert.True(GameObject.Find("Door").GetComponent<Door>().isOpen);
		// Restoring the open door must not leave a second object named Door beside the scene's
		// own.
		Assert.Single(Object.FindObjectsOfType<Door>(), d => d.name == "Door");
		Assert.Equal(new Vector3(1f, 0f, 2f), boot.Player.transform.position);
		Assert.False(boot.PlayerInfo.playerStatus.isPaused);
	}
}
