/*
 * Door behaviour, from the bare component up to doors placed in a loaded station. NewDoor builds a
 * door with a box collider and a stored nav mesh cut, and the first three tests drive such doors
 * directly. The later tests boot a station or level through the TravelTests and WorldTests
 * helpers, aim at a door, press use and run frames. They check the cursor tip, lock state, slide
 * position, key inventory and damage. The test that sets StageManager.GM clears it again at its
 * end.
 */
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class DoorTests : EngineTest
{
	static Door NewDoor(Vector3 position)
	{
		var door = new GameObject("Door", typeof(BoxCollider)).AddComponent<Door>();
		door.transform.position = position;
		// Stored on the door so tests can see the cut switch off whenever the door opens.
		door.navMeshObs = door.gameObject.AddComponent<Pathfinding.NavmeshCut>();
		return door;
	}

	[Fact]
	public void UseKeyTogglesTheDoorAndItsNavMeshCutUnlessEventDriven()
	{
		var door = NewDoor(Vector3.zero);
		// Each interaction flips isOpen and sets the cut to the opposite state. After eventDriven
		// is set, interaction leaves the closed door shut.
		door.HandleInteraction();
		Assert.True(door.isOpen);
		Assert.False(door.navMeshObs.enabled);
		door.HandleInteraction();
		Assert.False(door.isOpen);
		Assert.True(door.navMeshObs.enabled);
		door.eventDriven = true;
		door.HandleInteraction();
		Assert.False(door.isOpen);
	}

	[Fact]
	public void LockedDoorIsUnlockableOnlyWhileAMatchingCardIsHeld()
	{
		// The parts of the game manager the door reads: the player's key inventory.
		var managerObject = new GameObject("GameManager");
		managerObject.SetActive(false);
		StageManager.GM = managerObject.AddComponent<GameManager>();
		StageManager.GM.playerInfo = managerObject.AddComponent<PlayerInfo>();
		// The door reaches the key slots through
		// StageManager.GM.playerInfo.playerInventory.playerInventory_Key, so each link in that
		// chain is filled in.
		var inventory = StageManager.GM.playerInfo.playerInventory = managerObject.AddComponent<PlayerInventory>();
		inventory.playerInventory_Key = managerObject.AddComponent<PlayerInventory_Key>();
		// Each call makes a new card object. The door's Blue and the slot's Blue are different
		// instances, yet they are expected to match.
		Item_Keycard Card(string name) { var c = ScriptableObject.CreateInstance<Item_Keycard>(); c.itemName = name; return c; }
		var slot = new ItemContainer { item = Card("Blue"), count = 1 };
		inventory.playerInventory_Key.itemContainer = new List<ItemContainer> { slot };

		var door = NewDoor(Vector3.zero);
		door.lockDoor();
		door.keyItems.Add(Card("Red"));
		// A Red-only list fails, adding Blue passes, and setting the slot count to 0 fails again.
		// The card must be held with a nonzero count.
		Assert.False(door.CanUnlock());
		door.keyItems.Add(Card("Blue"));
		Assert.True(door.CanUnlock());
		slot.count = 0;
		Assert.False(door.CanUnlock());
		// Cleared so later tests don't inherit this manager.
		StageManager.GM = null;
	}

	[Fact]
	public void DetectorIsTriggeredByAClosedDoorButNotAnOpenOne()
	{
		const int DoorLayer = BootScene.DoorLayer;
		var detector = new GameObject("Detector", typeof(BoxCollider), typeof(Rigidbody));
		detector.GetComponent<BoxCollider>().isTrigger = true;
		// A kinematic trigger body that only reports colliders on the door layer.
		detector.GetComponent<Rigidbody>().isKinematic = true;
		var detect = detector.AddComponent<Unit_DetectObject>();
		detect.detectLayers = 1 << DoorLayer;
		// At x 0.5 the door's unit box overlaps the detector. It is still on the default layer, so
		// nothing triggers until its layer is changed.
		var door = NewDoor(new Vector3(0.5f, 0, 0));
		Engine.Run(0.1f, 0.05f);
		Assert.False(detect.isTriggered);
		door.gameObject.layer = DoorLayer;
		Engine.Run(0.1f, 0.05f);
		Assert.True(detect.isTriggered);
		// An opened door must no longer trigger the detector.
		door.OpenDoor();
		Engine.Run(0.1f, 0.05f);
		Assert.False(detect.isTriggered);
	}

	// Norvik's slide door at this x.
	static T NorvikDoor<T>(float x) where T : Door { return Object.FindObjectsOfType<T>().Single(d => d.transform.position.x == x); }

	[Fact]
	public void UseOpensALockedDoorWithItsKeyCardAndClosesItOnceNoBiomassStandsInIt()
	{
		// Norvik's red door, and the red card in its desk.
		BootScene boot = TravelTests.AtStation(0, 2);
		SlideDoor door = NorvikDoor<SlideDoor>(-4f);
		UILabel tip = boot.UI.ui_Cursor.objectInfoLabel;
		WorldTests.Face(boot, door, 0.5f);
		// Without the card the tip reports the lock, and using the door leaves it shut.
		Assert.Equal("Locked, require Red pass", tip.text);
		WorldTests.Use();
		Engine.Run(2f, WorldTests.Frame);
		Assert.False(door.isOpen);
		// The stick pushes him into the shut door just beside its left side: he stays outside the cold room.
		Transform player = boot.Player.transform;
		void WalkUp() { InputManager.ActiveDevice.LeftStickY.SetValue(1f); Engine.Run(1.5f, WorldTests.Frame); InputManager.ActiveDevice.LeftStickY.SetValue(0f); }
		// Started at z 12.5, the player stops at 12.8 against the closed door.
		player.position = new Vector3(-5.03f, 0f, 12.5f);
		WalkUp();
		Assert.Equal(12.8f, player.position.z, 3);

		WorldTests.UseFacing(boot, GameObject.Find("Desk").transform);
		// Taking from the desk container fills the first key slot with the Red card.
		Assert.True(UICamera.Click(boot.UI.contCtrl.GetComponentInChildren<ContainerItemCtrl>().gameObject, 1));
		WorldTests.Use();
		ItemContainer slot = boot.PlayerInfo.playerInventory.playerInventory_Key.itemContainer[0];
		Assert.Equal("Red", slot.item.itemName);
		WorldTests.Face(boot, door, 0.5f);
		Assert.Equal("Unlockable, use Red pass", tip.text);
		WorldTests.Use();
		Engine.Run(2f, WorldTests.Frame);
		// The unlock uses up the card (count 0) and raises door1 to local y 1. The same walk then
		// carries the player past z 14.5.
		Assert.True(door.isOpen && !door.isLocked);
		Assert.Equal(0, slot.count);
		Assert.Equal(1f, door.door1.transform.localPosition.y, 3);
		WalkUp();
		Assert.True(player.position.z > 14.5f);

		// A walker in the doorway keeps it from closing.
		WorldTests.Face(boot, door, 0.5f);
		// A guard in the doorway keeps the door open after use. Once the guard is moved to (5, 0,
		// 5), the door closes within 1.5 s and door1 returns to y 0.
		GameObject walker = WorldTests.Place(WorldTests.Guard, door.transform.position);
		WorldTests.Use();
		Engine.Run(1f, WorldTests.Frame);
		Assert.True(door.isOpen);
		walker.transform.position = new Vector3(5, 0, 5);
		Engine.Run(1.5f, WorldTests.Frame);
		Assert.False(door.isOpen);
		Assert.Equal(0f, door.door1.transform.localPosition.y, 3);

		// The card is used up: another red door stays locked.
		var other = WorldTests.Place("Interior/03_Corridoor/SlideDoor", new Vector3(0, 0, -5.5f)).GetComponent<SlideDoor>();
		WorldTests.Face(boot, other, 0.5f);
		// With the slot count at 0, a second Red door placed elsewhere reports the lock again.
		Assert.Equal("Locked, require Red pass", tip.text);
		WorldTests.Use();
		Engine.Run(2f, WorldTests.Frame);
		Assert.True(other.isLocked && !other.isOpen);
	}

	[Fact]
	public void BrokenDoorNeverOpensAPlainOneDoesAndHitsDestroyADoor()
	{
		// Norvik's broken and plain doors.
		BootScene boot = TravelTests.AtStation(0, 2);
		Door broken = NorvikDoor<SlideDoor_Broken>(12f);
		WorldTests.Face(boot, broken, 0.5f);
		Assert.Equal("Non-functional, can't open by key pass", boot.UI.ui_Cursor.objectInfoLabel.text);
		WorldTests.Use();
		Engine.Run(2f, WorldTests.Frame);
		// The broken door stays shut even after use.
		Assert.False(broken.isOpen);

		SlideDoor door = NorvikDoor<SlideDoor>(6f);
		WorldTests.Face(boot, door, 0.5f);
		WorldTests.Use();
		Engine.Run(2f, WorldTests.Frame);
		Assert.True(door.isOpen);
		WorldTests.Use();
		// The second use closes the plain door again before it is shot.
		Engine.Run(2f, WorldTests.Frame);
		var gun = WorldTests.Gun(boot, Velvelin.Weapon.DamageType.Instant, new Damage { damageMinValue = 60, damageMaxValue = 60 });
		WorldTests.FireAt(boot, gun, door.transform);
		// 60-damage shots: the closed door survives the first. The second destroys it, leaves it
		// open and switches off its collider, door1, tag object and nav mesh cut.
		Assert.False(door.isDestroyed || door.isOpen);
		WorldTests.FireAt(boot, gun, door.transform);
		Assert.True(door.isDestroyed && door.isOpen);
		Assert.False(door.collider.enabled || door.door1.activeSelf || door.doorTagObject.activeSelf || door.navMeshObs.enabled);
	}

	[Fact]
	public void KeyCardPanelListsTheCardsGivenAndAMetroDoorTakesThem()
	{
		BootScene boot = WorldTests.Level();
		MetroDoor door = GameObject.Find("Metro").GetComponent<Metro>().doors[0];
		door.keyItems.Add((Item_Keycard)Resources.Load("Unity_Asset_Files/Key/Red keycard"));
		// The first metro door needs the Red keycard, which the player doesn't hold yet.
		Assert.False(door.CanUnlock());
		// A card given to the player (UI_Control.MoveToInventory, as a dialogue gives one); the
		// panel's button shows it.
		boot.UI.MoveToInventory("Key/Red keycard", 1);
		UI_KeyCardInventory panel = boot.UI.ui_KeyCardInventory;
		Assert.True(UICamera.Click(panel.transform.Find("Button").gameObject));
		Assert.True(panel.keyCard_Base.gameObject.activeSelf);
		// Clicking Button shows keyCard_Base with a single Red label, and interacting then unlocks
		// the door.
		Assert.Equal(new[] { "Red" }, panel.keyCard_Panel.GetChildList().Select(t => t.GetComponent<UILabel>().text));
		door.HandleInteraction();
		Assert.False(door.isLocked);
	}
}
