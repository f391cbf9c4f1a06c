using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DoorTests : EngineTest
{
	static Door NewDoor(Vector3 position)
	{
		var door = new GameObject("Door", typeof(BoxCollider)).AddComponent<Door>();
		door.transform.position = position;
		door.navMeshObs = door.gameObject.AddComponent<Pathfinding.NavmeshCut>();
		return door;
	}

	[Fact]
	public void UseKeyTogglesTheDoorAndItsNavMeshCutUnlessEventDriven()
	{
		var door = NewDoor(Vector3.zero);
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
		var inventory = StageManager.GM.playerInfo.playerInventory = managerObject.AddComponent<PlayerInventory>();
		inventory.playerInventory_Key = managerObject.AddComponent<PlayerInventory_Key>();
		Item_Keycard Card(string name) { var c = ScriptableObject.CreateInstance<Item_Keycard>(); c.itemName = name; return c; }
		var slot = new ItemContainer { item = Card("Blue"), count = 1 };
		inventory.playerInventory_Key.itemContainer = new List<ItemContainer> { slot };

		var door = NewDoor(Vector3.zero);
		door.lockDoor();
		door.keyItems.Add(Card("Red"));
		Assert.False(door.CanUnlock());
		door.keyItems.Add(Card("Blue"));
		Assert.True(door.CanUnlock());
		slot.count = 0;
		Assert.False(door.CanUnlock());
		StageManager.GM = null;
	}

	[Fact]
	public void DetectorIsTriggeredByAClosedDoorButNotAnOpenOne()
	{
		const int DoorLayer = 10;
		var detector = new GameObject("Detector", typeof(BoxCollider), typeof(Rigidbody));
		detector.GetComponent<BoxCollider>().isTrigger = true;
		detector.GetComponent<Rigidbody>().isKinematic = true;
		var detect = detector.AddComponent<Unit_DetectObject>();
		detect.detectLayers = 1 << DoorLayer;
		var door = NewDoor(new Vector3(0.5f, 0, 0));
		Engine.Run(0.1f, 0.05f);
		Assert.False(detect.isTriggered);
		door.gameObject.layer = DoorLayer;
		Engine.Run(0.1f, 0.05f);
		Assert.True(detect.isTriggered);
		door.OpenDoor();
		Engine.Run(0.1f, 0.05f);
		Assert.False(detect.isTriggered);
	}
}
