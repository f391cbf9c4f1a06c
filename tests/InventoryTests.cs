using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

// The inventory, gear slots, containers and item use, on the boot scene after a new game. The
// stage graph opens the inventory and containers: the tests call the UI_Control methods it calls.
public class InventoryTests : EngineTest
{
	const float Frame = 1f / 30f;

	static BootScene Game(out InvCtrl inv)
	{
		BootScene boot = BootTests.StartSlot(0);
		boot.UI.ShowInventory();
		Engine.Step(Frame);
		inv = boot.UI.invCtrl;
		return boot;
	}

	// The i-th slot of a panel (a page "TabView/Page2" of the inventory, or a gear panel).
	static T Slot<T>(Component panel, int i, string at = null) where T : ItemCtrl
	{
		return (at == null ? panel.transform : panel.transform.Find(at)).GetComponentsInChildren<T>(true)[i];
	}

	static InventoryItemCtrl Slot(InvCtrl inv, int page, int i) { return Slot<InventoryItemCtrl>(inv, i, "TabView/Page" + page); }

	static string Text(Component panel, string at) { return panel.transform.Find(at).GetComponent<UILabel>().text; }

	[Fact]
	public void InventoryWindowFillsSixPagesFromTheInventoriesTabsSwitchPagesAndWeightIsSummed()
	{
		BootScene boot = Game(out InvCtrl inv);
		PlayerInventory data = boot.PlayerInfo.playerInventory;
		Inventory[] pages = { data.playerInventory_Equipment, data.playerInventory_Medic, data.playerInventory_Food,
			data.playerInventory_Misc, data.playerInventory_Material, data.playerInventory_Key };
		for (int i = 0; i < 6; i++)
			Assert.Equal(pages[i].itemContainer.Select(c => c.item.itemName),
				inv.transform.Find("TabView/Page" + i).GetComponentsInChildren<InventoryItemCtrl>(true).Select(s => s.title));
		Assert.Equal(2, Slot(inv, 2, 0).count);
		Assert.True(inv.transform.Find("TabView/Page0").gameObject.activeSelf);
		Assert.Equal("Equipment", Text(inv, "TabStrip/TabNameBg/TabName"));

		Assert.True(UICamera.Click(inv.transform.Find("TabStrip/Tab2").gameObject));
		Assert.False(inv.transform.Find("TabView/Page0").gameObject.activeSelf);
		Assert.True(inv.transform.Find("TabView/Page2").gameObject.activeSelf);
		Assert.Equal("Food", Text(inv, "TabStrip/TabNameBg/TabName"));
		// A stun gun (2 kg) with a capacitor (0.25 kg) and two cans (0.4 kg each).
		Assert.Equal("3.05", Text(inv, "LowerBar/Weight"));
		Assert.Equal(3.05f, boot.PlayerInfo.stats.weight, 4);
	}

	[Fact]
	public void PickedUpItemTopsUpItsStackThenTakesABlankSlotOnItsCategorysPage()
	{
		BootScene boot = Game(out InvCtrl inv);
		boot.UI.MoveToInventory("Food/Canned Food", 4);
		// The open window stays open, on the page the item went to.
		Assert.True(inv.gameObject.activeSelf);
		Assert.Equal((5, 1), (Slot(inv, 2, 0).count, Slot(inv, 2, 1).count));
		Assert.Equal(new[] { 5, 1, 0 }, boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer.Take(3).Select(c => c.count));
		Assert.Equal("Food", Text(inv, "TabStrip/TabNameBg/TabName"));
		boot.UI.MoveToInventory("Key/Key card", 1);
		Assert.Equal("Key card", Slot(inv, 5, 0).title);
		Assert.Equal("Key", Text(inv, "TabStrip/TabNameBg/TabName"));
		Assert.Equal(4.65f, boot.PlayerInfo.stats.weight, 4);
	}

	// Notes whether the drag cursor shows the can't-drop mark while it is over this object.
	class DropMark : MonoBehaviour
	{
		public bool shown;
		void OnDragOver() { shown = GameObject.Find("Drag/CantDrop").GetComponent<UISprite>().enabled; }
	}

	[Fact]
	public void DroppingOnASlotFillsAnEmptyOneStacksUpToTheMaximumSwapsOrShowsTheCantDropMark()
	{
		BootScene boot = Game(out InvCtrl inv);
		GameObject quick = Slot<TacticalItemCtrl>(boot.UI.tactInvCtrl, 0).gameObject;
		UICamera.Click(inv.transform.Find("TabStrip/Tab2").gameObject);
		Assert.True(UICamera.Drag(Slot(inv, 2, 0).gameObject, null, quick));
		Assert.Equal(("Canned food", 2), (quick.GetComponent<ItemCtrl>().title, quick.GetComponent<ItemCtrl>().count));
		Assert.Equal(0, Slot(inv, 2, 0).count);
		Assert.Equal(0, boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer[0].count);

		// 4 more on the 2 there: the slot holds 5 at most, 1 stays behind.
		boot.UI.MoveToInventory("Food/Canned Food", 4);
		boot.UI.ShowInventory();
		UICamera.Drag(Slot(inv, 2, 0).gameObject, null, quick);
		Assert.Equal((5, 1), (quick.GetComponent<ItemCtrl>().count, Slot(inv, 2, 0).count));
		Assert.Equal(5, boot.PlayerInfo.playerTacticalInventory.itemContainer[0].count);

		// Water on the food: they change places.
		boot.UI.MoveToInventory("Drink/Water", 1);
		boot.UI.ShowInventory();
		UICamera.Drag(Slot(inv, 2, 1).gameObject, null, quick);
		Assert.Equal(("Water", 1), (quick.GetComponent<ItemCtrl>().title, quick.GetComponent<ItemCtrl>().count));
		Assert.Equal(new[] { 1, 5, 0 }, boot.PlayerInfo.playerInventory.playerInventory_Food.itemContainer.Take(3).Select(c => c.count));

		// The weapon slot takes weapons only.
		GameObject weapon = Slot<WeaponItemCtrl>(boot.UI.weaponInvCtrl, 0).gameObject;
		DropMark mark = weapon.AddComponent<DropMark>();
		UICamera.Drag(Slot(inv, 2, 0).gameObject, null, weapon);
		Assert.True(mark.shown);
		Assert.Equal(0, weapon.GetComponent<ItemCtrl>().count);
		Assert.Equal(("Canned food", 1), (Slot(inv, 2, 0).title, Slot(inv, 2, 0).count));
		Assert.False(DragItemCtrl.isDrag);

		// The cursor shown with an icon and a count alone hides when the left button is up.
		DragItemCtrl.Show("Canned_food", 2, Item.Category.Food, Vector2.zero);
		Engine.Step(Frame);
		Assert.False(GameObject.Find("Drag").GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void RightAndDoubleClicksSendItemsToTheirGearSlotsOrTheQuickSlotsOrUseThem()
	{
		// A flashlight and two medkits from the first level's cabinet, a pipe and a lab coat from Norvik's wardrobe.
		UnityEngine.Random.InitState(3);
		BootScene boot = BootTests.StartSlot(0);
		WorldTests.Loot(boot, "Cabinet", "Flashlight", "Medkit", "Medkit");
		TravelTests.ToHub(boot, 2);
		WorldTests.Loot(boot, "Wardrobe", "Pipe", "Lab coat");
		boot.UI.ShowInventory();
		Engine.Step(Frame);
		InvCtrl inv = boot.UI.invCtrl;
		UICamera.Click(inv.transform.Find("TabStrip/Tab0").gameObject);
		Assert.Equal(new[] { "Stun gun", "Flashlight", "Pipe", "Lab coat" }, Enumerable.Range(0, 4).Select(i => Slot(inv, 0, i).title));

		Assert.True(UICamera.DoubleClick(Slot(inv, 0, 0).gameObject));
		Assert.Equal("Stun gun", Slot<WeaponItemCtrl>(boot.UI.weaponInvCtrl, 0).title);
		UICamera.DoubleClick(Slot(inv, 0, 0).gameObject);
		Assert.Equal("Flashlight", Slot<FlashItemCtrl>(boot.UI.flashInvCtrl, 0).title);
		// The weapon slot is taken, so a right click puts the pipe on the sub-weapon bar.
		Assert.True(UICamera.Click(Slot(inv, 0, 0).gameObject, 1));
		Assert.Equal("Pipe", Slot<WeaponItemLCtrl>(boot.UI.weaponInvLCtrl, 0).title);
		// The lab coat is put on and the jumpsuit comes back.
		UICamera.DoubleClick(Slot(inv, 0, 0).gameObject);
		Assert.Equal("Lab coat", Slot<WearableItemCtrl>(boot.UI.wearInvCtrl, 0).title);
		Assert.Equal("Labcoat", boot.Player.player_Wear.wearName);
		Assert.Equal(new[] { "Jumpsuit", "Empty" }, Enumerable.Range(0, 2).Select(i => Slot(inv, 0, i).title));

		UICamera.Click(inv.transform.Find("TabStrip/Tab2").gameObject);
		UICamera.Click(Slot(inv, 2, 0).gameObject, 1);
		Assert.Equal(("Canned food", 2), (Slot<TacticalItemCtrl>(boot.UI.tactInvCtrl, 0).title, Slot<TacticalItemCtrl>(boot.UI.tactInvCtrl, 0).count));
		UICamera.Click(inv.transform.Find("TabStrip/Tab1").gameObject);
		UICamera.DoubleClick(Slot(inv, 1, 0).gameObject);
		Assert.Equal(1, Slot(inv, 1, 0).count);
		Assert.Equal("Medkit", Assert.Single(boot.PlayerInfo.stats.effects).effectName);
	}

	static void Press(InputControlType control)
	{
		InputManager.ActiveDevice.GetControl(control).SetPressed(true);
		Engine.Step(Frame);
		InputManager.ActiveDevice.GetControl(control).SetPressed(false);
		Engine.Step(Frame);
	}

	[Fact]
	public void QuickSlotKeysUseTheSlotsItemOrPutItOn()
	{
		BootScene boot = BootTests.StartSlot(0);
		boot.UI.MoveToInventory("Wearable/Lab coat", 1);
		boot.UI.ShowInventory();
		Engine.Step(Frame);
		InvCtrl inv = boot.UI.invCtrl;
		UICamera.Click(Slot(inv, 0, 1).gameObject, 1);
		UICamera.Click(inv.transform.Find("TabStrip/Tab2").gameObject);
		UICamera.Click(Slot(inv, 2, 0).gameObject, 1);
		boot.UI.CloseInventory();
		TacticalItemCtrl food = Slot<TacticalItemCtrl>(boot.UI.tactInvCtrl, 1), coat = Slot<TacticalItemCtrl>(boot.UI.tactInvCtrl, 0);
		Assert.Equal(("Canned food", "2", "Lab coat", "1"), (food.title, Text(food, "Key"), coat.title, Text(coat, "Key")));

		// Slot 1 is the D-pad's left, slot 2 its up.
		Press(InputControlType.DPadUp);
		Assert.Equal(1, food.count);
		Assert.Equal(Item.Effect.Hunger, Assert.Single(boot.PlayerInfo.stats.effects).effectType);
		Press(InputControlType.DPadLeft);
		Assert.Equal("Lab coat", Slot<WearableItemCtrl>(boot.UI.wearInvCtrl, 0).title);
		Assert.Equal("Jumpsuit", coat.title);
		Assert.Equal("Labcoat", boot.Player.player_Wear.wearName);
	}

	static void Wheel(float turn, float seconds = Frame)
	{
		Input.SetAxis("Mouse ScrollWheel", turn);
		Engine.Run(seconds, Frame);
		Input.SetAxis("Mouse ScrollWheel", 0f);
		Engine.Run(0.3f, Frame);
	}

	[Fact]
	public void EquippingAWeaponMakesItThePlayersWeaponShowsAmmoOrDurabilityAndTheWheelTurnsTheSubWeaponBar()
	{
		BootScene boot = BootTests.StartSlot(0);
		boot.UI.MoveToInventory("Weapon/Pipe", 1);
		boot.PlayerInfo.playerInventory.playerInventory_Equipment.itemContainer[1].value = 40f;	// worn to 40 of 50
		boot.UI.ShowInventory();
		Engine.Step(Frame);
		InvCtrl inv = boot.UI.invCtrl;
		PlayerStatus status = boot.PlayerInfo.playerStatus;
		WeaponInvCtrl gear = boot.UI.weaponInvCtrl;
		UICamera.DoubleClick(Slot(inv, 0, 0).gameObject);
		Assert.Equal(("Stun gun", Velvelin.Weapon.HandType.Handgun), (status.currentWeapon.gunName, status.currentWeapon.handType));
		Assert.Same(boot.Player.player_Wear.spriteManager.R_hand.transform, status.currentWeaponGameObject.transform.parent);
		Assert.True(gear.transform.Find("AmmoInfo").gameObject.activeSelf);
		Assert.Equal(("20", "60"), (Text(gear, "AmmoInfo/CurAmmo"), Text(gear, "AmmoInfo/MaxAmmo")));
		Assert.Equal(1f / 3f, gear.transform.Find("AmmoInfo/Progress").GetComponent<UISprite>().fillAmount, 4);
		UICamera.Click(Slot(inv, 0, 0).gameObject, 1);
		UICamera.Hover(Slot(inv, 0, 0).gameObject, false);
		boot.UI.CloseInventory();

		// Off the interface, each turn down: the upper sub weapon comes up, then the lower one takes the rest.
		WeaponItemLCtrl upper = Slot<WeaponItemLCtrl>(boot.UI.weaponInvLCtrl, 0), lower = Slot<WeaponItemLCtrl>(boot.UI.weaponInvLCtrl, 1);
		Assert.Equal(("Pipe", "Empty"), (upper.title, lower.title));
		Wheel(-0.1f);
		Assert.Equal(("Stun gun", "Pipe", "Fist"), (upper.title, lower.title, status.currentWeapon.gunName));
		Assert.Equal("Fist", Text(Slot<WeaponItemCtrl>(gear, 0), "Name"));
		Assert.False(gear.transform.Find("AmmoInfo").gameObject.activeSelf || gear.transform.Find("MeleeInfo").gameObject.activeSelf);
		Wheel(-0.1f);
		Assert.Equal(("Empty", "Stun gun", "Pipe"), (upper.title, lower.title, status.currentWeapon.gunName));
		Assert.True(gear.transform.Find("MeleeInfo").gameObject.activeSelf);
		Assert.Equal("80", Text(gear, "MeleeInfo/Percent"));
		// The wheel turned on for half a second swaps once.
		Wheel(-0.1f, 0.5f);
		Assert.Equal(("Pipe", "Empty", "Stun gun"), (upper.title, lower.title, status.currentWeapon.gunName));
	}

	// A new game on a slot, the hub at the given difficulty.
	static BootScene NewGame(int slot, float difficulty)
	{
		BootScene boot = BootScene.Create();
		boot.LM.currentHub.difficulityLevel = difficulty;
		boot.TM.Init();
		BootTests.RunUntilNext(boot);
		boot.TM.HandleSlotClick("Slot" + slot);
		boot.TM.StartCoroutine(boot.TM.StartGame());
		Engine.Run(5f, Frame);
		return boot;
	}

	static string[] Loot(string name) { return GameObject.Find(name).GetComponent<Container>().itemContainer.Select(c => c.item.itemName + c.count).ToArray(); }

	[Fact]
	public void ContainerFillsItsLootOnceByTheHubsDifficultyShowsInItsPanelAndKeepsItOverSaveAndLoad()
	{
		// Water is found from difficulty 0.6 up (the crate gives it before materials), canned food everywhere.
		BootScene boot = NewGame(1, 0.9f);
		Container crate = GameObject.Find("Crate").GetComponent<Container>();
		Assert.All(crate.itemContainer, c => Assert.True(c.item.itemName == "Water" && c.count >= 1 && c.count <= 3));
		Assert.Equal(6, crate.itemContainer.Count);
		Assert.All(Loot("Locker"), l => Assert.StartsWith("Canned food", l));

		// The player faces the crate and uses it: the stage graph opens what the cursor names.
		WorldTests.UseFacing(boot, crate);
		ContCtrl panel = boot.UI.contCtrl;
		Assert.True(panel.gameObject.activeSelf && boot.UI.invCtrl.gameObject.activeSelf);
		Assert.Equal("Crate", Text(panel, "UpperBar/Name"));
		Assert.Equal(Loot("Crate"), panel.GetComponentsInChildren<ContainerItemCtrl>(true).Select(s => s.title + s.count));
		// A right click takes the first water into the inventory; the crate closes up.
		int first = crate.itemContainer[0].count;
		string[] rest = Loot("Crate").Skip(1).Append("Empty0").ToArray();
		Assert.True(UICamera.Click(Slot<ContainerItemCtrl>(panel, 0).gameObject, 1));
		Assert.Equal(("Water", first), (Slot(boot.UI.invCtrl, 2, 1).title, Slot(boot.UI.invCtrl, 2, 1).count));
		Assert.Equal(rest, Loot("Crate"));
		Press(InputControlType.Action1);
		Assert.False(panel.gameObject.activeSelf || boot.PlayerInfo.playerStatus.isInventory);
		boot.SM.SaveGame(GameManager.currentDataFile, false);

		Engine.Reset();
		BootTests.StartSlot(1);
		Assert.Equal(rest, Loot("Crate"));
		Engine.Reset();
		BootTests.StartSlot(2);
		// At the start hub's difficulty no water is found, and the crate's second tag gives materials.
		Assert.All(GameObject.Find("Crate").GetComponent<Container>().itemContainer, c => Assert.Contains(c.assetPath, GameManager.itemTags.Tags[GameManager.itemTags.FindTag("Material")].Items));
	}

	[Fact]
	public void CreditFoundInAContainerCarriesARandomAmountShownBesideItsName()
	{
		BootTests.StartSlot(0);
		var go = new GameObject("Safe");
		go.SetActive(false);
		var safe = go.AddComponent<Container>();
		safe.overallChanceOfItem = 100;
		safe.itemContainer = new List<ItemContainer>();
		safe.TagsChances = new List<Inventory.TagChance> { new Inventory.TagChance("Credit") { min = 0, max = 101 } };
		go.SetActive(true);
		safe.GenerateItems();
		Assert.All(safe.itemContainer, c =>
		{
			Assert.Equal("Credit", c.item.itemName);
			Assert.InRange(c.value, 100f, 499f);
			Assert.Equal(" [23E9B0]" + c.value + "[-]", c.additionalName);
		});
	}

	[Fact]
	public void HoveringAnItemShowsItsDetailAndAGunsStatBarsWithItsFittedParts()
	{
		BootScene boot = Game(out InvCtrl inv);
		ItemDetailCtrl detail = boot.UI.detailCtrl;
		float Bar(string bar) { return detail.transform.Find("Weapon/StatsBg/" + bar).GetComponent<UISprite>().fillAmount; }
		GameObject gun = Slot(inv, 0, 0).gameObject;
		Assert.True(UICamera.Hover(gun, true));
		Assert.True(detail.gameObject.activeSelf && detail.transform.Find("Weapon").gameObject.activeSelf);
		Assert.False(detail.transform.Find("Default").gameObject.activeSelf);
		Assert.Equal(("Stun gun", "2.25"), (Text(detail, "Name"), Text(detail, "Weight")));
		Assert.Equal("effect_stun", detail.transform.Find("Weapon/Bg/PartA").GetComponent<UISprite>().spriteName);
		Assert.False(detail.transform.Find("Weapon/Bg/PartC").GetComponent<UISprite>().enabled);
		// Damage 10 of 25, critical 10 of 20, 2 shots a second of 10, range 7.5 of 15; the
		// capacitor's 2 s stun fills 2 of 5 on the fifth bar.
		Assert.Equal(new[] { 0.4f, 0.5f, 0.2f, 0.5f, 0f }, new[] { 1, 2, 3, 4, 5 }.Select(i => Bar("Stats" + i + "/Progress")));
		Assert.Equal(0.4f, Bar("Stats5/ProgressEx"), 4);
		UICamera.Hover(gun, false);
		Assert.False(detail.gameObject.activeSelf);

		UICamera.Click(inv.transform.Find("TabStrip/Tab2").gameObject);
		UICamera.Hover(Slot(inv, 2, 0).gameObject, true);
		Assert.True(detail.transform.Find("Default").gameObject.activeSelf);
		Assert.False(detail.transform.Find("Weapon").gameObject.activeSelf);
		Assert.Equal(("Canned food", "Beans in a tin", "0.40"), (Text(detail, "Name"), Text(detail, "Details"), Text(detail, "Weight")));
	}

	[Fact]
	public void FoodDrinkAndMedicineChangeTheStatsOverTheirDurationWithAGaugeAndOneIsTakenFromTheStack()
	{
		BootScene boot = BootTests.StartSlot(0);
		GameStats stats = boot.PlayerInfo.stats;
		stats.hp = 60f;
		stats.thirst = 360f;
		boot.UI.MoveToInventory("Medic/Medkit", 2);
		boot.UI.MoveToInventory("Drink/Water", 1);
		boot.UI.ShowInventory();
		Engine.Step(Frame);
		InvCtrl inv = boot.UI.invCtrl;
		UICamera.DoubleClick(Slot(inv, 2, 1).gameObject);
		UICamera.Click(inv.transform.Find("TabStrip/Tab1").gameObject);
		UICamera.DoubleClick(Slot(inv, 1, 0).gameObject);
		boot.UI.CloseInventory();
		Assert.Equal(("Empty", 1), (Slot(inv, 2, 1).title, Slot(inv, 1, 0).count));
		Assert.Equal(new[] { 1, 0 }, boot.PlayerInfo.playerInventory.playerInventory_Medic.itemContainer.Take(2).Select(c => c.count));
		UIGrid gauges = boot.UI.conditionGaugeCtrl.GetComponent<UIGrid>();
		Assert.Equal(new[] { "Drink_icon", "HP_icon" }, gauges.GetChildList().Select(g => g.Find("Icon").GetComponent<UISprite>().spriteName));

		// The medkit gives back 50 % of the 40 hp missing over 5 s, the water 50 % of the 360 thirst
		// missing over 10 s (less the thirst of 1 a second).
		Engine.Run(2.5f, Frame);
		Assert.Equal(70f, stats.hp, 0);
		Assert.Equal(0.5f, gauges.GetChildList()[1].GetComponent<UISprite>().fillAmount, 1);
		Engine.Run(2.7f, Frame);
		Assert.Equal(80f, stats.hp, 0);
		Assert.Equal("Drink_icon", gauges.GetChildList().Single().Find("Icon").GetComponent<UISprite>().spriteName);
		Engine.Run(5f, Frame);
		Assert.Equal(360f + 180f - 10f, stats.thirst, 0);
		Assert.Empty(gauges.GetChildList());
		Assert.Empty(stats.effects);
	}
}
