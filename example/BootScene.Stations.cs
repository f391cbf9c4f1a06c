// The stations' working parts: the second tab pages, the slot prefabs the panels hold, and the
// buttons' NGUI bindings (each button calls the method the game's prefab binds it to).
using UnityEngine;

public partial class BootScene
{
	/// <summary>
	/// Called last in BuildStations with the UI_Contents transform. It adds the pieces
	/// BuildStations leaves out to the panels made there. OnClick finds each target's UIButton with
	/// GetComponent, so every button must be created, by Button() there or by Parts here, before it
	/// is bound.
	/// </summary>
	void BuildStationParts(Transform at)
	{
		// These are the child entries shared by the item slots. The trailing space keeps them
		// apart from the next entry when strings are joined, because Parts and Prefab split on
		// spaces and drop empty entries.
		const string slot = "Icon:UISprite Name:UILabel Weight:UILabel lbIcon:UISprite ";

		// Printer menu.
		PrintSystemCtrl printer = UI.printCtrl;
		// Node reuses the existing Printer object and adds Close under it with UIButton, BtnCtrl
		// and a Label. Parts returns that first object, which OnClick then binds.
		OnClick(Parts(at, Button("Printer/Close")), printer.OnClose);
		// Craft and Recycle were made by Button() in BuildStations, so Find returns them with
		// their UIButton already in place.
		OnClick(printer.transform.Find("Craft"), printer.OnCraftClick);
		OnClick(printer.transform.Find("Recycle"), printer.OnRecycleClick);

		// Craft: the "Private" (bought) and "Public" (printer stock) pages, then the craft view.
		Transform craft = printer.craftSystem.transform;
		// Page1 sits beside the Page from BuildStations under the reused TabView. These Back and
		// Close buttons must exist before the OnClick calls below, which look them up.
		Parts(craft, "BlueprintBase/TabView/Page1:BpTabPageCtrl " + Scroll("BlueprintBase/TabView/Page1") +
			Button("BlueprintBase/LowerBar/Back") + Button("BlueprintBase/LowerBar/Close") + Button("CraftBase/Back") + Button("CraftBase/Close"));
		BlueprintCtrl blueprint = craft.Find("BlueprintBase").GetComponent<BlueprintCtrl>();
		OnClick(craft.Find("BlueprintBase/LowerBar/Shop"), blueprint.Shop);
		OnClick(craft.Find("BlueprintBase/LowerBar/Back"), blueprint.Back);
		OnClick(craft.Find("BlueprintBase/LowerBar/Close"), blueprint.Close);
		BpTabStripCtrl bpStrip = craft.Find("BlueprintBase/TabStrip").GetComponent<BpTabStripCtrl>();
		OnClick(craft.Find("BlueprintBase/TabStrip/Left"), bpStrip.OnLeftClick);
		OnClick(craft.Find("BlueprintBase/TabStrip/Right"), bpStrip.OnRightClick);
		CraftCtrl craftView = craft.Find("CraftBase").GetComponent<CraftCtrl>();
		// The root gets CraftItemCtrl, UISprite and BoxCollider from the first entry. Its children
		// come from the shared slot entries plus Qty, Ready and CurQty.
		craftView.itemPrefab = Prefab("CraftItem", "CraftItem:CraftItemCtrl+UISprite+BoxCollider " + slot + "Qty:UILabel Ready:UISprite CurQty:UILabel");
		OnClick(craft.Find("CraftBase/Process/Button"), craftView.StartCraft);
		OnClick(craft.Find("CraftBase/Back"), craftView.Back);
		OnClick(craft.Find("CraftBase/Close"), craftView.Close);

		// Shop: login, then the catalogue.
		Transform shop = printer.craftSystem.shopSystem.transform;
		Parts(shop, Button("LoginBase/Back") + Button("LoginBase/Close") + Button("ShopBase/Back") + Button("ShopBase/Close"));
		LoginCtrl login = shop.Find("LoginBase").GetComponent<LoginCtrl>();
		OnClick(shop.Find("LoginBase/Login/Button"), login.OnLogin);
		OnClick(shop.Find("LoginBase/Back"), login.Back);
		OnClick(shop.Find("LoginBase/Close"), login.Close);
		ShopCtrl catalogue = shop.Find("ShopBase").GetComponent<ShopCtrl>();
		OnClick(shop.Find("ShopBase/Download/Button"), catalogue.OnDownload);
		OnClick(shop.Find("ShopBase/Back"), catalogue.Back);
		OnClick(shop.Find("ShopBase/Close"), catalogue.Close);
		SpTabStripCtrl spStrip = shop.Find("ShopBase/TabStrip").GetComponent<SpTabStripCtrl>();
		OnClick(shop.Find("ShopBase/TabStrip/Left"), spStrip.OnLeftClick);
		OnClick(shop.Find("ShopBase/TabStrip/Right"), spStrip.OnRightClick);

		// Recycle: input slots with their own button, three output slots.
		RecycleSystemCtrl recycle = printer.recycleSystem;
		Parts(recycle.transform, Button("Back") + Button("Close"));
		recycle.itemPrefab = Prefab("RecycleItem", "RecycleItem:RecycleItemCtrl+UISprite+BoxCollider " + slot + "Qty:UILabel Recycle:UIButton Progress:UISprite");
		// The callback's target is the RecycleItemCtrl on the prefab root. Its Recycle child got a
		// UIButton and a BoxCollider from the spec.
		OnClick(recycle.itemPrefab.transform.Find("Recycle"), recycle.itemPrefab.GetComponent<RecycleItemCtrl>().OnClickBtn);
		recycle.itemPrefabR = Prefab("RecycleItemR", "RecycleItemR:RecycleItemRCtrl+UISprite+BoxCollider " + slot + "Qty:UILabel");
		OnClick(recycle.transform.Find("Back"), recycle.Back);
		OnClick(recycle.transform.Find("Close"), recycle.Close);

		// Bio lab menu and research.
		BioLabSystemCtrl lab = UI.bioLabCtrl;
		// This is the bio lab's Close, built and bound the same way as the printer's.
		OnClick(Parts(at, Button("BioLab/Close")), lab.OnClose);
		OnClick(lab.transform.Find("Research"), lab.OnResearchClick);
		OnClick(lab.transform.Find("Combine"), lab.OnCombineClick);
		ResearchSystemCtrl research = lab.researchSystem;
		Parts(research.transform, Button("Back") + Button("Close"));
		// Research and Combine are two UIButton children on the item, each given a collider by
		// Parts. The next lines bind them to the item's own ResearchItemCtrl.
		research.itemPrefab = Prefab("ResearchItem", "ResearchItem:ResearchItemCtrl+UISprite+BoxCollider Icon:UISprite Qty:UILabel Name:UILabel " +
			"Time:UILabel Ready:UISprite Done:UISprite Progress:UISprite Percent:UILabel Symbol:UILabel Requisite:UIWidget " +
			"Requisite/CurQty:UILabel Requisite/MinQty:UILabel Research:UIButton Combine:UIButton");
		ResearchItemCtrl researchSlot = research.itemPrefab.GetComponent<ResearchItemCtrl>();
		OnClick(research.itemPrefab.transform.Find("Research"), researchSlot.OnRearchClick);
		OnClick(research.itemPrefab.transform.Find("Combine"), researchSlot.OnCombineClick);
		OnClick(research.transform.Find("Back"), research.Back);
		OnClick(research.transform.Find("Close"), research.Close);

		// Combine: the "All" and "Specific" formula pages, then the combine view.
		Transform combine = lab.combineSystem.transform;
		// Page1 is added beside Page from BuildStations, as on the blueprint side.
		Parts(combine, "FormularBase/TabView/Page1:FmTabPageCtrl " + Scroll("FormularBase/TabView/Page1") +
			Button("FormularBase/Back") + Button("FormularBase/Close") + Button("CombineBase/Back") + Button("CombineBase/Close"));
		FormularCtrl formular = combine.Find("FormularBase").GetComponent<FormularCtrl>();
		OnClick(combine.Find("FormularBase/Back"), formular.Back);
		OnClick(combine.Find("FormularBase/Close"), formular.Close);
		FmTabStripCtrl fmStrip = combine.Find("FormularBase/TabStrip").GetComponent<FmTabStripCtrl>();
		OnClick(combine.Find("FormularBase/TabStrip/Left"), fmStrip.OnLeftClick);
		OnClick(combine.Find("FormularBase/TabStrip/Right"), fmStrip.OnRightClick);
		CombineCtrl combineView = combine.Find("CombineBase").GetComponent<CombineCtrl>();
		// Braces expand into one entry per item. For example,
		// DefaultView/{Icon,lbIcon,Ready}:UISprite becomes DefaultView/Icon, DefaultView/lbIcon
		// and DefaultView/Ready, each with a UISprite.
		combineView.itemPrefab = Prefab("CombineItem", "CombineItem:CombineItemCtrl+UISprite+BoxCollider DefaultView:UIWidget " +
			"DefaultView/{Icon,lbIcon,Ready}:UISprite DefaultView/{Qty,Name,Weight,CurQty}:UILabel ResearchView:UIWidget");
		OnClick(combine.Find("CombineBase/Process/Button"), combineView.StartCombine);
		OnClick(combine.Find("CombineBase/Back"), combineView.Back);
		OnClick(combine.Find("CombineBase/Close"), combineView.Close);

		// Weapon parts: three part slots and a close button.
		InstallSystemCtrl install = UI.installCtrl;
		// Part{A-C} is a character range, so Expand makes PartA, PartB and PartC.
		install.itemPrefab = Prefab("InstallItem", "InstallItem:InstallItemCtrl+UISprite+BoxCollider " + slot + "Msg:UILabel Part{A-C}:UISprite Effect:UISprite");
		// Parts creates Close under the existing Bg with a UIButton and a collider but no Label,
		// unlike Button(). It returns Close for binding.
		OnClick(Parts(install.transform, "Bg/Close:UIButton"), install.Close);
	}
}
