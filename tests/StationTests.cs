/*
 * Drives the printer and bio lab stations through their UI the way a player would. WorldTests puts
 * the player facing a station and uses it, Click presses named children through UICamera, and
 * Engine.Run lets timed jobs finish. Continue starts from a state prepared by a callback and
 * carried through a real save and reload. The remaining helpers set and read inventory stacks and
 * find UI items by title, so assertions compare names and counts rather than objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The printer (craft, shop, recycle), the bio lab (research, combine) and the weapon parts screen,
// in the first level of a new game: the player uses the level's station, then plays it with the mouse.
public class StationTests : EngineTest
{
	/// <summary>
	/// One frame at 30 fps. Click steps the engine by this after each press so the UI can react
	/// before the next check.
	/// </summary>
	const float Frame = 1f / 30f;

	// A continued game whose player holds what give sets: a new game, given the stacks, saved by
	// the game and continued from its slot.
	static BootScene Continue(Action<PlayerInfo> give)
	{
		BootScene boot = BootTests.StartSlot(0);
		give(boot.PlayerInfo);
		// Saving with false and starting the same slot again carries the changes through the slot
		// files, not only through live objects.
		boot.SM.SaveGame(GameManager.currentDataFile, false);
		Engine.Reset();
		return BootTests.StartSlot(0);
	}

	// Fills the first slots of an inventory with these stacks ("asset path*count") and empties the rest.
	static void Hold(Inventory inventory, params string[] stacks)
	{
		// Each stack splits at '*': "Blueprint/Scope*1" gives asset path Blueprint/Scope and count
		// 1. A stack without '*' or with a non-numeric count throws. Stacks beyond the container's
		// size are ignored, and with no stacks every slot is emptied.
		for (int i = 0; i < inventory.itemContainer.Count; i++)
			if (i < stacks.Length) inventory.itemContainer[i].Init(stacks[i].Split('*')[0], int.Parse(stacks[i].Split('*')[1]));
			else inventory.itemContainer[i].InitEmpty();
	}

	/// <summary>
	/// Sums the counts of stacks whose item has this name across the equipment, misc and material
	/// inventories only. An absent name gives 0.
	/// </summary>
	static int Held(BootScene boot, string name)
	{
		PlayerInventory p = boot.PlayerInfo.playerInventory;
		return new Inventory[] { p.playerInventory_Equipment, p.playerInventory_Misc, p.playerInventory_Material }
			.SelectMany(i => i.itemContainer).Where(c => c.item.itemName == name).Sum(c => c.count);
	}

	/// <summary>
	/// Fails with the path as message if UICamera reports no click. A path that Find cannot resolve
	/// throws on the null result. One frame is stepped afterwards so click handlers have run.
	/// </summary>
	static void Click(Component at, string path)
	{
		Assert.True(UICamera.Click(at.transform.Find(path).gameObject), path);
		Engine.Step(Frame);
	}

	/// <summary>
	/// First item of type T under at with a matching title. First throws when there is none, which
	/// fails the test.
	/// </summary>
	static T Slot<T>(Component at, string title) where T : ItemCtrl
	{
		return at.GetComponentsInChildren<T>().First(s => s.title == title);
	}

	/// <summary>
	/// Titles in hierarchy order of items with a positive count, so slots with count zero drop out.
	/// </summary>
	static string[] Titles<T>(Component page) where T : ItemCtrl
	{
		return page.GetComponentsInChildren<T>().Where(s => s.count > 0).Select(s => s.title).ToArray();
	}

	/// <summary>
	/// A disabled Process or Download button is how these tests see that a job cannot start.
	/// </summary>
	static bool Enabled(Component at, string path) { return at.transform.Find(path).GetComponent<UIButton>().isEnabled; }

	[Fact]
	public void PrinterOpensCraftAndRecycleBackReturnsAndCloseHidesThemAll()
	{
		BootScene boot = BootTests.StartSlot(0);
		WorldTests.UseFacing(boot, GameObject.Find("Printer").transform);
		PrintSystemCtrl printer = boot.UI.printCtrl;
		// Using the printer opens its menu and marks the player as in inventory. Closing the
		// recycle screen must clear both flags.
		Assert.True(printer.gameObject.activeSelf && boot.PlayerInfo.playerStatus.isInventory);
		Click(printer, "Craft");
		Assert.True(printer.craftSystem.gameObject.activeSelf);
		Assert.False(printer.gameObject.activeSelf);
		Click(printer.craftSystem, "BlueprintBase/LowerBar/Back");
		Assert.True(printer.gameObject.activeSelf);
		Assert.False(printer.craftSystem.gameObject.activeSelf);
		Click(printer, "Recycle");
		Assert.True(printer.recycleSystem.gameObject.activeSelf);
		Click(printer.recycleSystem, "Close");
		Assert.False(printer.gameObject.activeSelf || printer.craftSystem.gameObject.activeSelf || printer.recycleSystem.gameObject.activeSelf);
		Assert.False(boot.PlayerInfo.playerStatus.isInventory);
	}

	[Fact]
	public void CraftListsBoughtAndPrinterBlueprintsAndTurnsHeldIngredientsIntoTheResult()
	{
		BootScene boot = Continue(p =>
		{
			// With no stacks, Hold empties every equipment slot. Equipping the first shop
			// blueprint is what puts Scope on the bought page.
			Hold(p.playerInventory.playerInventory_Equipment);
			p.playerShopInventory.itemContainer[0].isEquiped = true;
		});
		// The shelf's materials: three scrap and two wire.
		WorldTests.Loot(boot, "Shelf");
		Assert.Equal((3, 2), (Held(boot, "Metal scrap"), Held(boot, "Copper wire")));
		WorldTests.UseFacing(boot, GameObject.Find("Printer").transform);
		Click(boot.UI.printCtrl, "Craft");
		Transform blueprints = boot.UI.printCtrl.craftSystem.transform.Find("BlueprintBase");
		Component bought = blueprints.Find("TabView/Page"), stock = blueprints.Find("TabView/Page1");
		Assert.True(bought.gameObject.activeSelf);
		Assert.Equal(new[] { "Scope" }, Titles<BlueprintItemCtrl>(bought));
		// The Right tab shows the printer's own blueprints and hides the bought page.
		Click(blueprints, "TabStrip/Right");
		Assert.False(bought.gameObject.activeSelf);
		Assert.Equal(new[] { "Grip", "Stock" }, Titles<BlueprintItemCtrl>(stock));

		// Grip: the bar runs; Back during it costs nothing.
		Click(Slot<BlueprintItemCtrl>(stock, "Grip"), "Craft");
		Transform view = boot.UI.printCtrl.craftSystem.transform.Find("CraftBase");
		Assert.True(Enabled(view, "Process/Button"));
		Click(view, "Process/Button");
		// One second in, the job is still running. Back aborts it, and three more seconds leave
		// the scrap at 3 and no grip.
		Engine.Run(1f, Frame);
		Click(view, "Back");
		Engine.Run(3f, Frame);
		Assert.Equal(3, Held(boot, "Metal scrap"));
		Assert.Equal(0, Held(boot, "Grip"));

		Click(Slot<BlueprintItemCtrl>(stock, "Grip"), "Craft");
		Click(view, "Process/Button");
		// A craft takes about three seconds: no grip at 2.9 s, one grip by 3.1 s. It uses two
		// scrap and one wire, so 3 scrap and 2 wire become 1 and 1.
		Engine.Run(2.9f, Frame);
		Assert.Equal(0, Held(boot, "Grip"));
		Engine.Run(0.2f, Frame);
		Assert.Equal((1, 1, 1), (Held(boot, "Metal scrap"), Held(boot, "Copper wire"), Held(boot, "Grip")));
		Assert.Equal("1", view.Find("Output/Qty").GetComponent<UILabel>().text);
		// With a single scrap left, the grip cannot be made again.
		Assert.False(Enabled(view, "Process/Button"));
		// Stock needs two wire: not enough now.
		Click(view, "Back");
		Click(Slot<BlueprintItemCtrl>(stock, "Stock"), "Craft");
		Assert.False(Enabled(view, "Process/Button"));
	}

	[Fact]
	public void ShopSellsTickedBlueprintsForCreditAndTheyTurnPrivate()
	{
		BootScene boot = BootTests.StartSlot(0);
		WorldTests.UseFacing(boot, GameObject.Find("Printer").transform);
		Click(boot.UI.printCtrl, "Craft");
		Click(boot.UI.printCtrl.craftSystem, "BlueprintBase/LowerBar/Shop");
		Transform shop = boot.UI.printCtrl.craftSystem.shopSystem.transform;
		Click(shop, "LoginBase/Login/Button");
		// The login runs for several seconds. By 6.6 s the list shows three blueprints and the 200
		// credit budget.
		Engine.Run(6.6f, Frame);
		Transform list = shop.Find("ShopBase");
		Assert.True(list.gameObject.activeSelf);
		Assert.Equal(new[] { "Scope", "Barrel", "Stock" }, Titles<ShopItemCtrl>(list));
		Assert.Equal("200", list.Find("Budget/Value").GetComponent<UILabel>().text);

		// Barrel 120 and Stock 100 cost more than the 200 credit; Barrel and Scope (50) do not.
		Click(Slot<ShopItemCtrl>(list, "Barrel"), "CheckBox/Uncheck");
		Click(Slot<ShopItemCtrl>(list, "Stock"), "CheckBox/Uncheck");
		// Price is the sum of the ticked items: 120 + 100 = 220, over budget, so Download is
		// disabled. Swapping Stock for Scope gives 120 + 50 = 170.
		Assert.Equal("220", list.Find("Price/Value").GetComponent<UILabel>().text);
		Assert.False(Enabled(list, "Download/Button"));
		Click(Slot<ShopItemCtrl>(list, "Stock"), "CheckBox/Check");
		Click(Slot<ShopItemCtrl>(list, "Scope"), "CheckBox/Uncheck");
		Assert.Equal("170", list.Find("Price/Value").GetComponent<UILabel>().text);
		Assert.True(Enabled(list, "Download/Button"));
		Click(list, "Download/Button");
		// After the download, 200 - 170 = 30 credit is left in both the stats and the label. Only
		// the unbought Stock stays listed.
		Engine.Run(3f, Frame);
		Assert.Equal(30, boot.PlayerInfo.stats.credit);
		Assert.Equal("30", boot.UI.ui_CreditControl.credit.text);
		Assert.Equal(new[] { "Stock" }, list.GetComponentsInChildren<ShopItemCtrl>().Where(s => s.count > 0 && s.gameObject.activeSelf).Select(s => s.title));

		Click(list, "Back");
		// Back shows the purchases on the bought page, Scope then Barrel.
		Assert.Equal(new[] { "Scope", "Barrel" }, Titles<BlueprintItemCtrl>(boot.UI.printCtrl.craftSystem.transform.Find("BlueprintBase/TabView/Page")));
	}

	[Fact]
	public void RecycleTurnsEachUnitOfAStackIntoItsYieldsAndMovesThemToTheInventory()
	{
		// The shelf's two radios, three scrap and two wire.
		BootScene boot = BootTests.StartSlot(0);
		WorldTests.Loot(boot, "Shelf");
		WorldTests.UseFacing(boot, GameObject.Find("Printer").transform);
		Click(boot.UI.printCtrl, "Recycle");
		RecycleSystemCtrl recycle = boot.UI.printCtrl.recycleSystem;
		// Each radio is recycled on its own. Two radios yield four scrap and two wire, which first
		// wait in the result list while the inventory still holds 3 scrap.
		Click(Slot<RecycleItemCtrl>(recycle, "Broken radio"), "Recycle");
		Engine.Run(2.6f, Frame);
		Assert.Equal(0, Held(boot, "Broken radio"));
		Assert.Empty(Titles<RecycleItemCtrl>(recycle));
		Assert.Equal(new[] { "Metal scrap 4", "Copper wire 2" }, recycle.GetComponentsInChildren<RecycleItemRCtrl>().Where(s => s.count > 0).Select(s => s.title + " " + s.count));
		Assert.Equal(3, Held(boot, "Metal scrap"));
		// Two more seconds move the yields into the inventory: 3 + 4 = 7 scrap and 2 + 2 = 4 wire.
		Engine.Run(2f, Frame);
		Assert.Empty(Titles<RecycleItemRCtrl>(recycle));
		Assert.Equal(7, Held(boot, "Metal scrap"));
		Assert.Equal(4, Held(boot, "Copper wire"));
	}

	[Fact]
	public void ResearchCountsOneSecondPerSecondAlsoWhileClosedThenMarksTheMaterialResearched()
	{
		// The shelf's three scrap, two wire and a gel.
		BootScene boot = BootTests.StartSlot(0);
		WorldTests.Loot(boot, "Shelf");
		WorldTests.UseFacing(boot, GameObject.Find("BioLab").transform);
		BioLabSystemCtrl lab = boot.UI.bioLabCtrl;
		Click(lab, "Research");
		ResearchSystemCtrl research = lab.researchSystem;
		Assert.Equal(new[] { "Metal scrap", "Copper wire", "Conductive gel" }, Titles<ResearchItemCtrl>(research));
		// Metal scrap needs two (general) and ten seconds (durability).
		Click(Slot<ResearchItemCtrl>(research, "Metal scrap"), "Research");
		// Starting research takes two of the three scrap.
		Assert.Equal(1, Held(boot, "Metal scrap"));
		Engine.Run(4f, Frame);
		Click(research, "Back");
		Click(lab, "Close");
		// The research entry's value counts elapsed seconds, and isEquiped marks the material as
		// researched.
		ItemContainer scrap = boot.PlayerInfo.playerResearchInventory.itemContainer[0];
		Engine.Run(5f, Frame);
		// 4 s with the lab open plus 5 s closed gives about 9, so the timer runs with the UI shut.
		// At 10.5 s the ten-second mark has passed.
		Assert.InRange(scrap.value, 8.5f, 9.5f);
		Assert.False(scrap.isEquiped);
		Engine.Run(1.5f, Frame);
		Assert.True(scrap.isEquiped);
	}

	[Fact]
	public void CombineListsFormulasOfResearchedItemsAndNeedsEveryIngredientHeldAndResearched()
	{
		// Marks the first two research entries as researched before saving. Gel stays
		// unresearched, which the Stun charge check at the end relies on.
		BootScene boot = Continue(p => p.playerResearchInventory.itemContainer[0].isEquiped = p.playerResearchInventory.itemContainer[1].isEquiped = true);
		// The shelf's three scrap, two wire and a gel.
		WorldTests.Loot(boot, "Shelf");
		WorldTests.UseFacing(boot, GameObject.Find("BioLab").transform);
		Click(boot.UI.bioLabCtrl, "Research");
		// Combine from an item's research slot opens the Specific tab, filtered to formulas that
		// use that item.
		Click(Slot<ResearchItemCtrl>(boot.UI.bioLabCtrl.researchSystem, "Metal scrap"), "Combine");
		Transform formulas = boot.UI.bioLabCtrl.combineSystem.transform.Find("FormularBase");
		Component all = formulas.Find("TabView/Page"), specific = formulas.Find("TabView/Page1");
		Assert.True(specific.gameObject.activeSelf);
		Assert.Equal("Metal scrap", formulas.Find("TabStrip/Specific/Title").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "Plate" }, Titles<FormularItemCtrl>(specific));

		// Plate: two scrap, researched and held.
		Click(Slot<FormularItemCtrl>(specific, "Plate"), "Combine");
		Transform view = boot.UI.bioLabCtrl.combineSystem.transform.Find("CombineBase");
		Click(view, "Process/Button");
		// Plate takes about three seconds and uses two of the three scrap, leaving one.
		Engine.Run(3.1f, Frame);
		Assert.Equal(1, Held(boot, "Plate"));
		Assert.Equal(1, Held(boot, "Metal scrap"));

		Click(view, "Back");
		// The Left tab lists formulas across all researched items.
		Click(formulas, "TabStrip/Left");
		Assert.Equal(new[] { "Plate", "Coil", "Stun charge" }, Titles<FormularItemCtrl>(all));
		// Wire and gel are held, but gel is not researched.
		Click(Slot<FormularItemCtrl>(all, "Stun charge"), "Combine");
		Assert.False(Enabled(view, "Process/Button"));
		// The gel slot's ResearchView flags the missing research that keeps Process disabled.
		Assert.True(Slot<CombineItemCtrl>(view, "Conductive gel").transform.Find("ResearchView").gameObject.activeSelf);
	}

	[Fact]
	public void PartSlotsTakeOnlyTheirInstallTypeSwapOnAFilledSlotAndRefreshTheGunsBars()
	{
		// The pistol and three parts become the first four equipment stacks.
		BootScene boot = Continue(p => Hold(p.playerInventory.playerInventory_Equipment,
			"Blueprint/Stun Pistol*1", "Blueprint/Scope*1", "Blueprint/Grip*1", "Blueprint/Barrel*1"));
		boot.UI.ShowInventory();
		Transform page = boot.UI.invCtrl.transform.Find("TabView/Page0");
		InventoryItemCtrl gun = Slot<InventoryItemCtrl>(page, "Stun pistol");
		Click(gun, "InstallView/Install");
		InstallSystemCtrl install = boot.UI.installCtrl;
		// Opening install locks the gun's inventory item while parts are edited. Close must clear
		// both the lock and isInstall.
		Assert.True(install.gameObject.activeSelf && gun.isLock);
		InstallItemCtrl[] slots = install.GetComponentsInChildren<InstallItemCtrl>();
		// Drags a part's inventory item onto an install slot through UICamera, as a mouse drop
		// would.
		void Drop(string part, int slot) => UICamera.Drag(Slot<InventoryItemCtrl>(page, part).gameObject, null, slots[slot].gameObject);

		// Slot A takes StunGun_A parts: not the grip (StunGun_B); the scope, adding 5 m to the range.
		Drop("Grip", 0);
		Assert.Equal(0, slots[0].count);
		Assert.Equal(1, Held(boot, "Grip"));
		Drop("Scope", 0);
		// Installing takes time. After 1.6 s the scope sits in the gun's first sub-container and
		// has left the inventory.
		Engine.Run(1.6f, Frame);
		List<SubItemContainer> parts = gun.itemInfo.itemContainerSub;
		Assert.Equal("Scope", slots[0].title);
		Assert.Equal("Blueprint/Scope", parts[0].assetPath);
		Assert.Equal(0, Held(boot, "Scope"));
		UISprite Bar(int i) => install.transform.Find("Bg/Output/StatsBg/Stats" + i + "/ProgressEx").GetComponent<UISprite>();
		// Range fill is range over a 15 m scale: base 7.5 m plus the scope's 5 m gives 12.5 / 15,
		// about 0.833.
		Assert.Equal(7.5f / 15f + 5f / 15f, Bar(4).fillAmount, 4);

		// The barrel on the filled slot swaps: the scope goes back; the damage bar rises by 20 %.
		Drop("Barrel", 0);
		Engine.Run(1.6f, Frame);
		Assert.Equal("Blueprint/Barrel", parts[0].assetPath);
		Assert.Equal(1, Held(boot, "Scope"));
		// Damage fill is base 10 over a 25 scale, 0.4, raised 20 % to 0.48.
		Assert.Equal(10f / 25f * 1.2f, Bar(1).fillAmount, 4);

		Click(install, "Bg/Close");
		Assert.False(install.gameObject.activeSelf);
		Assert.False(gun.isLock || gun.isInstall);
	}
}
