// The boot scene, built in code with the game's own classes (scenes are not written): what the boot
// scene holds for the title, the save slots, starting and loading a level, saving and returning to
// the title. The example and the tests share it. Each part is filled while its root is inactive, so
// every Awake sees its wired fields, as in a loaded scene. Level scenes are made by SceneLoader when
// the engine loads them. Organised by area; later areas extend it.
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using PathologicalGames;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Velvelin;

public partial class BootScene
{
	public GameObject Managers, UIRoot;
	public GameManager GM;
	public LevelManager LM;
	public TitleManager TM;
	public TitleUIManager TitleUI;
	public StageManager SM;
	public PlayerInfo PlayerInfo;
	public Sylelix_Normal_Movement Player;
	public UI_Control UI;
	public DialogueManager Dialogue;
	public SaveGameHeader[] Headers;

	public static BootScene Create()
	{
		var s = new BootScene();
		s.UIRoot = Root("UI Root Main");
		s.Managers = Root("Managers");
		s.BuildGameManager();
		s.BuildHud();
		s.BuildPanels();
		s.BuildStations();
		s.BuildTitle();
		s.BuildLevelMap();
		s.BuildPlayer();
		s.BuildServices();
		s.BuildTravel();
		s.BuildWorld();
		s.UIRoot.SetActive(true);
		s.Managers.SetActive(true);
		return s;
	}

	// ---------------- Managers: game, player data, cameras, input, save slots, stage ----------------

	void BuildGameManager()
	{
		GameObject go = Node(Managers.transform, "GameManager");
		GM = go.AddComponent<GameManager>();
		GM.versionString = "1.0";
		GM.FSM = go.AddComponent<PlayMakerFSM>();
		go.AddComponent<StoreInformation>().Id = "GameManager";
		GM.maxColdLightColor = new Color(0.6f, 0.8f, 1f);

		// The player's data lives in the GameManager tree, which GameStats.dat saves.
		GameObject info = Node(go.transform, "PlayerInfo");
		PlayerInfo = GM.playerInfo = info.AddComponent<PlayerInfo>();
		PlayerInfo.stats = info.AddComponent<GameStats>();
		PlayerInfo.stats.GM = GM;
		PlayerInfo.playerStatus = info.AddComponent<PlayerStatus>();
		PlayerInfo.playerInventory = info.AddComponent<PlayerInventory>();
		PlayerInventory inv = PlayerInfo.playerInventory;
		inv.playerInventory_Equipment = Inventory<PlayerInventory_Equipment>(info);
		inv.playerInventory_Medic = Inventory<PlayerInventory_Medic>(info);
		inv.playerInventory_Food = Inventory<PlayerInventory_Food>(info);
		inv.playerInventory_Misc = Inventory<PlayerInventory_Misc>(info);
		inv.playerInventory_Material = Inventory<PlayerInventory_Material>(info);
		inv.playerInventory_Key = Inventory<PlayerInventory_Key>(info);
		inv.playerInventory_Key._keys = new List<string>();
		PlayerInfo.playerTacticalInventory = Inventory<PlayerTacticalInventory>(info);
		PlayerInfo.playerWeaponInventory = Inventory<PlayerWeaponInventory>(info);
		PlayerInfo.playerSubWeaponInventory = Inventory<PlayerSubWeaponInventory>(info);
		PlayerInfo.playerFlashInventory = Inventory<PlayerFlashInventory>(info);
		PlayerInfo.playerWearableInventory = Inventory<PlayerWearableInventory>(info);
		PlayerInfo.playerShopInventory = Inventory<PlayerShopInventory>(info);
		PlayerInfo.playerResearchInventory = Inventory<PlayerResearchInventory>(info);
		PlayerInfo.playerJournal = info.AddComponent<PlayerJournal>();
		PlayerInfo.playerJournal.logs = new List<LogEntry>();
		// The bare hands: the default weapon, copied into the current one; both on the status object.
		PlayerStatus status = PlayerInfo.playerStatus;
		status.defaultWeapon = info.AddComponent<Weapon>();
		status.defaultWeapon.gunName = "Fist";
		status.defaultWeapon.handType = Weapon.HandType.Fist;
		status.currentWeapon = info.AddComponent<Weapon>();
		status.currentInteractingObject = new InteractingObject();

		GM.Main_Camera = Node(Managers.transform, "Main Camera").AddComponent<Camera>();
		GM.Main_Camera.tag = "MainCamera";
		GM.Main_Camera.transform.position = new Vector3(0f, 10f, 0f);
		GM.Main_Camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		GM.Light_Camera = Node(Managers.transform, "Light Camera").AddComponent<Camera>();
		// The 2D lights are drawn by the main camera's light system, with its mask and perception cameras.
		LightSystem2D lights = GM.Main_Camera.gameObject.AddComponent<LightSystem2D>();
		lights.light_camera = GM.Light_Camera;
		lights.mask_camera = Node(GM.Main_Camera.transform, "Mask Camera").AddComponent<Camera>();
		lights.perception_camera = Node(GM.Main_Camera.transform, "Perception Camera").AddComponent<Camera>();
		GameObject save = Node(Managers.transform, "Save Camera");
		GM.Save_Camera = save.AddComponent<Camera>();
		save.SetActive(false);

		GameObject input = Node(Managers.transform, "InputManager");
		GM.IM = input.AddComponent<VelvelinInputManager>();
		GM.IM.easyJoystic = Node(input.transform, "Joystick").AddComponent<EasyJoystick>();

		// Five save slot headers, outside the saved GameManager tree and not named "SaveGameHeader"
		// (the name LoadHeader finds a loaded header by); identified, so that the GameManager's
		// references to them in GameStats.dat find them again.
		Headers = GM.headers = new SaveGameHeader[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject h = Node(Managers.transform, "Headers/Header" + i);
			Headers[i] = h.AddComponent<SaveGameHeader>();
			h.AddComponent<StoreInformation>().Id = "Header" + i;
		}

		// The in-game controller: off on the title, switched on by GameManager.Enable_MainUI.
		GameObject stage = Node(Managers.transform, "StageManager");
		stage.SetActive(false);
		SM = GM.SM = stage.AddComponent<StageManager>();
		SM.FSM = stage.AddComponent<PlayMakerFSM>();
		SM.FSM.Fsm.ActiveStateName = "Input";
		SM.FSM.Fsm.graph = StageGraph;
	}

	// The stage manager's PlayMaker graph is scene data and not written; this plays its states, each
	// of which calls one method. In "Input", INVENTORY opens the inventory and INTERACTION what the
	// cursor's CurrentObjectLayer names (a container's tag, or the Event layer, whose handler is used);
	// NEXT closes what is open; DIALOGUE holds the input in "DialogueEventNormal" until RETURNTOINPUT.
	void StageGraph(string e)
	{
		Fsm fsm = SM.FSM.Fsm;
		var states = new Dictionary<string, (Action open, Action close)> { ["Inventory"] = (UI.ShowInventory, UI.CloseInventory),
			["Container"] = (UI.ShowContainer, UI.CloseContainer), ["Craft"] = (UI.ShowCraft, UI.CloseCraft),
			["Research"] = (UI.ShowResearch, UI.CloseResearch) };
		string state = fsm.ActiveStateName;
		string layer = e == "INVENTORY" ? "Inventory" : fsm.Variables.GetFsmString("CurrentObjectLayer").Value;
		if (e == "NEXT" && states.ContainsKey(state))
		{
			fsm.ActiveStateName = "Input";
			states[state].close();
		}
		else if (e == "DIALOGUE" || e == "RETURNTOINPUT")
			fsm.ActiveStateName = e == "DIALOGUE" ? "DialogueEventNormal" : "Input";
		else if (state != "Input" || e != "INVENTORY" && e != "INTERACTION") return;
		else if (states.ContainsKey(layer))
		{
			fsm.ActiveStateName = layer;
			states[layer].open();
		}
		else if (layer == "Event")
		{
			GameObject faced = fsm.Variables.GetFsmGameObject("CurrentObject").Value;
			EventHandlerBase handler = faced == null ? null : faced.GetComponent<EventHandlerBase>();
			if (handler != null) handler.Handle_Event();
		}
	}

	// Unity never leaves a serialized list or class field null; the scene's inventories start empty.
	static T Inventory<T>(GameObject go) where T : Inventory
	{
		T inventory = go.AddComponent<T>();
		inventory.itemContainer = new List<ItemContainer>();
		return inventory;
	}

	// ---------------- Level manager: the metro map ----------------

	void BuildLevelMap()
	{
		GameObject go = Node(Managers.transform, "LevelManager");
		LM = GM.LM = go.AddComponent<LevelManager>();
		go.AddComponent<StoreInformation>().Id = "LevelManager";
		// The hubs' buttons sit in the map's scrolled panel, under the part that centres on one.
		LM.hubUIParent = UI.ui_LevelMap.centerChild.transform;
		LM.hubUIParent.SetParent(UI.ui_LevelMap.mapPanel.transform, false);
		LM.hubObjects = new List<GameObject>();
		LM.linkObjects = new List<GameObject>();
		// One random hub of area 0 with one random sub level; the new game starts in that sub.
		GameObject hubGo = Node(go.transform, "HubBase 00");
		HubBase hub = hubGo.AddComponent<HubBase>();
		hub.difficulityLevel = 0.2f;
		hub.subs.Add(new SubBase());
		hub.hubUI = Node(LM.hubUIParent, "HubUI 00");
		hub.hubUI.AddComponent<HubBaseUI>().hubBaseParent = hubGo;
		LM.hubObjects.Add(hubGo);
		LM.currentHub = hub;
		LM.numberOfHubBase = 1;
	}

	// ---------------- Title screen ----------------

	void BuildTitle()
	{
		GameObject go = Node(Managers.transform, "TitleManager");
		TM = GM.TM = go.AddComponent<TitleManager>();
		TitleUI = TM.titleUIManager = go.AddComponent<TitleUIManager>();
		Transform title = Node(UIRoot.transform, "Title").transform;
		Wire(TitleUI, title, "versionLabel", "logoParticle", "mainMenu_Container", "title_Container", "welcome_Container",
			"slot_Container", "releaseNoteBase", "releaseNoteContent", "start_button", "setting_button", "credit_button",
			"exit_button", "headerLabel", "slotLabel", "playDelete", "slotImage");
		title.Find("mainMenu_Container").gameObject.SetActive(false);
		dfTweenGroup intro = TitleUI.title_Container.gameObject.AddComponent<dfTweenGroup>();
		intro.Tweens.Add(Fade(TitleUI.title_Container.gameObject.AddComponent<dfTweenFloat>(), TitleUI.title_Container, 2f));
		Fade(TitleUI.mainMenu_Container.gameObject.AddComponent<dfTweenFloat>(), TitleUI.mainMenu_Container, 1f);
		TitleUI.slot_Container.gameObject.SetActive(false);
		TitleUI.slots = new UISprite[5];
		for (int i = 0; i < 5; i++)
		{
			string slot = "Slot" + i;
			TitleUI.slots[i] = Parts(TitleUI.slot_Container.transform, slot + ":UISprite+UIButton").GetComponent<UISprite>();
			OnClick(TitleUI.slots[i], () => TM.HandleSlotClick(slot));
		}
		// The buttons' NGUI bindings.
		OnClick(TitleUI.start_button, TM.ClickHandle_Start);
		OnClick(TitleUI.exit_button, TM.ClickHandle_Exit);
		OnClick(Parts(TitleUI.playDelete.transform, "Play:UIButton"), TM.ClickHandle_Play);
		OnClick(Parts(TitleUI.playDelete.transform, "Delete:UIButton"), TM.HandleDeleteClick);
	}

	static void OnClick(Component button, EventDelegate.Callback call) { OnClick(button.gameObject, call); }
	static void OnClick(GameObject button, EventDelegate.Callback call) { button.GetComponent<UIButton>().onClick.Add(new EventDelegate(call)); }

	static dfTweenFloat Fade(dfTweenFloat tween, UIWidget widget, float length)
	{
		tween.Target = new dfComponentMemberInfo { Component = widget, MemberName = "alpha" };
		tween.StartValue = 0f;
		tween.EndValue = 1f;
		tween.Length = length;
		return tween;
	}

	// ---------------- In-game HUD (UI_Control) ----------------

	void BuildHud()
	{
		GM.UI_Camera = Parts(UIRoot.transform, "Camera:Camera+UICamera+UIRoot").GetComponent<Camera>();
		// The fade, the loading logo and the frame rate serve the title too, so they sit beside the HUD.
		GameObject fade = Parts(UIRoot.transform, "Fade:UISprite");
		fade.SetActive(false);
		GameObject hud = Node(UIRoot.transform, "UI_Control");
		hud.SetActive(false);
		UI = GM.ui_Control = hud.AddComponent<UI_Control>();
		UI.TweenFadeIn = FadeColor(fade, 1f, 0f);
		UI.TweenFadeOut = FadeColor(fade, 0f, 1f);
		UI.loadingLogo = Parts(UIRoot.transform, "LoadingLogo:UIWidget").GetComponent<UIWidget>();
		UI.loadingLogo.gameObject.SetActive(false);
		HUDFPS fps = Parts(UIRoot.transform, "FPS:UILabel+HUDFPS").GetComponent<HUDFPS>();
		fps.FPSLabel = fps.GetComponent<UILabel>();
		UI.condition_Gradient1 = new Gradient();
		UI.condition_Gradient2 = new Gradient();
		Wire(UI, hud.transform, "screenDamage", "PlayerStatBase", "ReloadBase", "ReloadProgress", "TweenCutSceneFadeIn",
			"TweenCutSceneFadeOut", "GameOver", "playerChat", "ui_DateTimeControl", "ui_HP_StaminaControl", "ui_EffectControl",
			"conditionGaugeCtrl", "ui_CreditControl", "ui_Cursor", "ui_LevelMap", "ui_Journal", "helpCtrl", "dropItem");
		UI.playerChat.chatLables = Enumerable.Range(0, 4).Select(i => Node(UI.playerChat.transform, "Line" + i).AddComponent<UILabel>()).ToArray();
		Wire(UI.ui_DateTimeControl, null, "Day", "Hour", "Min", "TimeSpeed");
		Wire(UI.ui_HP_StaminaControl, null, "Stamina_Bar", "Hp_Bar", "Infection_Bar", "Stamina_Icon", "Hp_Icon", "Temperature", "MaxStamina");
		UI.ui_HP_StaminaControl.Hp_Bar.gameObject.AddComponent<dfTweenColor>();
		Wire(UI.ui_EffectControl, null, "Thirst", "Thirst_Gauge", "Hunger", "Hunger_Gauge", "Bleed", "Bleed_Gauge", "Hypothermmia",
			"Hypothermmia_Gauge", "WarningBase", "WarningIcon", "warningLabel", "tweenGroup", "tweenTargetWidget");
		UI.conditionGaugeCtrl.gameObject.AddComponent<UIGrid>();
		UI.conditionGaugeCtrl.dropPointTransform = UI.conditionGaugeCtrl.transform;
		Wire(UI.ui_CreditControl, null, "credit");
		Wire(UI.ui_Cursor, null, "mousePointer", "mousePointerPanel", "objectIconBase", "objectIconPrimary", "objectIconSecondary",
			"objectInfoLabel", "aimTween", "aimCover");
		Wire(UI.ui_LevelMap, null, "background", "closeButton", "centerChild", "mapPanel");
		UI.ui_LevelMap.background.gameObject.AddComponent<BoxCollider>();
		UI.ui_LevelMap.gameObject.SetActive(false);
		// The journal's script sits on the window it shows and hides; its button and new-log count stay on the HUD.
		UI.ui_Journal.journalBase = UI.ui_Journal.gameObject.AddComponent<UIWidget>();
		Wire(UI.ui_Journal, null, "title", "dateTime", "content", "journalLogItemGrid");
		Wire(UI.ui_Journal, hud.transform, "journalButton", "journalButtonLabel", "newLogAvaliableIndicator", "newLogCountLabel");
		UI.helpCtrl.gameObject.AddComponent<UIButton>();
		AddCollider(UI.helpCtrl.gameObject);
		UI.dropItem.gameObject.SetActive(false);
		OnClick(Parts(UI.GameOver.transform, "ToTitle:UIButton"), () => SM.ReturnToTitle_GameOver());
	}

	static dfTweenColor FadeColor(GameObject go, float from, float to)
	{
		return ColorTween(go.GetComponent<UISprite>(), "color", new Color(0f, 0f, 0f, from), new Color(0f, 0f, 0f, to), 1f);
	}

	static dfTweenColor ColorTween(Component target, string member, Color from, Color to, float length)
	{
		dfTweenColor tween = target.gameObject.AddComponent<dfTweenColor>();
		tween.Target = new dfComponentMemberInfo { Component = target, MemberName = member };
		tween.StartValue = from;
		tween.EndValue = to;
		tween.Length = length;
		return tween;
	}

	// ---------------- HUD panels: inventory, gear, container, popups ----------------

	static string Scroll(string at) { return $"{at}/ScrollView:UIScrollView {at}/ScrollView/ItemGrid:UIGrid {at}/ScrollBar:UIScrollBar+ScrollBarCtrl {at}/ScrollBar/{{Up,Down}}:UIButton "; }
	static string Button(string at) { return $"{at}:UIButton+BtnCtrl {at}/Label:UILabel "; }

	void BuildPanels()
	{
		Transform hud = UI.transform;
		GameObject contents = Parts(hud, "UI_Contents:UIMgr UI_Contents/Timer:TimerCtrl");
		UIMgr mgr = contents.GetComponent<UIMgr>();
		Transform at = contents.transform;
		mgr.uiControl = UI;

		// The player's inventory: a strip of six tabs over six pages (equipment, medical, food, misc,
		// material, key), in that order.
		UI.invCtrl = mgr.inventory = Parts(at, "Inventory:InvCtrl Inventory/UpperBar/Name:UILabel Inventory/UpperBar/Icon:UISprite " +
			"Inventory/LowerBar/Weight:UILabel Inventory/TabStrip:TabStripCtrl Inventory/TabStrip/TabNameBg/TabName:UILabel " +
			"Inventory/TabStrip/Tab{0-5}:TabCtrl Inventory/TabStrip/Tab{0-5}/Select:UISprite Inventory/TabView:TabViewCtrl " +
			"Inventory/TabView/Page{0-5}:TabPageCtrl " + Scroll("Inventory/TabView/Page{0-5}")).GetComponent<InvCtrl>();
		string[] tabs = { "Equipment", "Medical", "Food", "Misc", "Material", "Key" };
		for (int i = 0; i < 6; i++) UI.invCtrl.transform.Find("TabStrip/Tab" + i).GetComponent<TabCtrl>().tabName = tabs[i];

		UI.tactInvCtrl = mgr.tacticalGear = Parts(at, "Tactical:TacticalInvCtrl Tactical/ItemGrid:UIGrid").GetComponent<TacticalInvCtrl>();
		UI.weaponInvCtrl = mgr.weaponGear = Parts(at, "Weapon:WeaponInvCtrl Weapon/ItemGrid:UIGrid Weapon/AmmoInfo:UISprite " +
			"Weapon/AmmoInfo/Progress:UISprite Weapon/AmmoInfo/{CurAmmo,MaxAmmo}:UILabel Weapon/MeleeInfo:UISprite " +
			"Weapon/MeleeInfo/Progress:UISprite Weapon/MeleeInfo/Percent:UILabel").GetComponent<WeaponInvCtrl>();
		UI.weaponInvCtrl.itemPrefab = Prefab("WeaponItem", "WeaponItem:WeaponItemCtrl+UISprite Icon:UISprite Name:UILabel " +
			"RangeBg:UISprite RangeBg/Part{A-C}:UISprite MeleeBg:UISprite");
		UI.flashInvCtrl = mgr.flashGear = Parts(at, "Flash:FlashInvCtrl Flash/ItemGrid:UIGrid Flash/BatteryInfo/{Icon,Progress}:UISprite " +
			"Flash/BatteryInfo/{Percent,Symbol}:UILabel").GetComponent<FlashInvCtrl>();
		UI.flashInvCtrl.itemPrefab = Prefab("FlashItem", "FlashItem:FlashItemCtrl+UISprite Icon:UISprite Name:UILabel");
		UI.wearInvCtrl = mgr.wearableGear = Parts(at, "Wearable:WearableInvCtrl Wearable/ItemGrid:UIGrid").GetComponent<WearableInvCtrl>();
		UI.wearInvCtrl.itemPrefab = Prefab("WearableItem", "WearableItem:WearableItemCtrl+UISprite+dfTweenGroup Icon:UISprite Name:UILabel");
		UI.weaponInvLCtrl = mgr.weaponSub = Parts(at, "WeaponSub:WeaponInvLCtrl WeaponSub/ItemGrid:UIGrid").GetComponent<WeaponInvLCtrl>();
		UI.contCtrl = mgr.container = Parts(at, "Container:ContCtrl Container/UpperBar/Name:UILabel Container/UpperBar/Icon:UISprite " +
			Scroll("Container/Bg")).GetComponent<ContCtrl>();
		UI.installCtrl = mgr.installSystem = Parts(at, "Install:InstallSystemCtrl Install/Bg/Input/ItemGrid:UIGrid " +
			"Install/Bg/Output/Icon:UISprite Install/Bg/Output/{Name,Weight,Details}:UILabel Install/Bg/Output/Effects/Effect{A-C}:UIWidget " +
			"Install/Bg/Output/Effects/Effect{A-C}/{Name,Value}:UILabel Install/Bg/Output/StatsBg:WeaponInfoCtrl " +
			Stats("Install/Bg/Output/StatsBg")).GetComponent<InstallSystemCtrl>();

		// Popups: notice, item detail and the dragged item.
		GameObject notice = Parts(hud, "Notice:NoticeCtrl+UIWidget Notice/UpperBar/Name:UILabel Notice/Bg/Context:UILabel " + Button("Notice/Yes") + Button("Notice/No"));
		UI.noticeCtrl = notice.GetComponent<NoticeCtrl>();
		OnClick(notice.transform.Find("Yes"), UI.noticeCtrl.Ok);
		OnClick(notice.transform.Find("No"), UI.noticeCtrl.Cancel);
		UI.detailCtrl = Parts(hud, "Detail:ItemDetailCtrl+UISprite Detail/{Name,Details,Weight}:UILabel Detail/Icon:UISprite " +
			"Detail/{Default,Weapon,Recycle}:UIWidget Detail/Default/Bg/Effect:UIWidget Detail/Default/Bg/Effect/Icon:UISprite " +
			"Detail/Default/Bg/Effect/Name:UILabel Detail/Weapon/Bg/Part{A-C}:UISprite Detail/Weapon/StatsBg:WeaponInfoCtrl " +
			Stats("Detail/Weapon/StatsBg") + "Detail/Recycle/RecycleBg/Recycle{1-3}:UIWidget Detail/Recycle/RecycleBg/Recycle{1-3}/Icon:UISprite " +
			"Detail/Recycle/RecycleBg/Recycle{1-3}/Qty:UILabel").GetComponent<ItemDetailCtrl>();
		UI.dragCtrl = Parts(hud, "Drag:DragItemCtrl+UISprite Drag/Icon:UISprite Drag/Qty:UILabel Drag/CantDrop:UISprite").GetComponent<DragItemCtrl>();
		// The help window: a strip of tabs over the pages they show, in the same order, and a close button.
		GameObject tutorial = Parts(hud, "Tutorial:TutorialCtrl+UIWidget Tutorial/TabStrip:TutorialTabStripCtrl " +
			"Tutorial/TabStrip/Tab{0-2}:TutorialTabCtrl+BoxCollider Tutorial/TabStrip/Tab{0-2}/Select:UISprite Tutorial/TabStrip/Tab{0-2}/Title:UILabel " +
			"Tutorial/TabView:TutorialViewCtrl Tutorial/TabView/Page{0-2}:TutorialPageCtrl " + Button("Tutorial/Close"));
		OnClick(tutorial.transform.Find("Close"), tutorial.GetComponent<TutorialCtrl>().Close);
		BuildInventory();
	}

	static string Stats(string at) { return $"{at}/Stats{{1-6}}:UIWidget {at}/Stats{{1-6}}/{{Icon,Progress,ProgressEx}}:UISprite "; }

	// ---------------- Stations: printer (craft, shop, recycle) and bio lab (research, combine) ----------------

	void BuildStations()
	{
		Transform at = UI.transform.Find("UI_Contents");
		const string process = "Input/ItemGrid:UIGrid Output/Icon:UISprite Output/{Name,Weight,Qty,Details}:UILabel Output/Effect:UIWidget " +
			"Output/Effect/Icon:UISprite Output/Effect/Name:UILabel Process/Progress:UISprite Process/Percent:UILabel Temp:ItemCtrl ";
		UI.printCtrl = Parts(at, "Printer:PrintSystemCtrl " + Button("Printer/Craft") + Button("Printer/Recycle")).GetComponent<PrintSystemCtrl>();
		CraftSystemCtrl craft = Parts(at, "Craft:CraftSystemCtrl Craft/BlueprintBase:BlueprintCtrl Craft/BlueprintBase/TabView:BpTabViewCtrl " +
			"Craft/BlueprintBase/TabView/Page:BpTabPageCtrl " + Scroll("Craft/BlueprintBase/TabView/Page") +
			"Craft/BlueprintBase/TabStrip:BpTabStripCtrl Craft/BlueprintBase/TabStrip/{Left,Right}:UIButton " +
			"Craft/BlueprintBase/TabStrip/{Private,Public}:BpTabCtrl " + Button("Craft/BlueprintBase/LowerBar/Shop") +
			"Craft/CraftBase:CraftCtrl " + Under("Craft/CraftBase", process) + Button("Craft/CraftBase/Process/Button")).GetComponent<CraftSystemCtrl>();
		ShopSystemCtrl shop = Parts(at, "Shop:ShopSystemCtrl Shop/LoginBase:LoginCtrl Shop/LoginBase/Bg/Progress:UISprite " +
			"Shop/LoginBase/Bg/Access:UILabel+dfTweenColor Shop/LoginBase/Bg/Grant:UILabel " + Button("Shop/LoginBase/Login/Button") +
			"Shop/ShopBase:ShopCtrl Shop/ShopBase/{Budget,Price}/Value:UILabel Shop/ShopBase/Download/Progress:UISprite " +
			"Shop/ShopBase/Download/Percent:UILabel " + Button("Shop/ShopBase/Download/Button") + "Shop/ShopBase/TabStrip:SpTabStripCtrl " +
			"Shop/ShopBase/TabStrip/{Left,Right}:UIButton Shop/ShopBase/TabStrip/Security1:SpTabCtrl Shop/ShopBase/TabView:SpTabViewCtrl " +
			"Shop/ShopBase/TabView/Page:SpTabPageCtrl " + Scroll("Shop/ShopBase/TabView/Page")).GetComponent<ShopSystemCtrl>();
		RecycleSystemCtrl recycle = Parts(at, "Recycle:RecycleSystemCtrl " + Scroll("Recycle/Input") + "Recycle/Output/ItemGrid:UIGrid Recycle/Temp:ItemCtrl")
			.GetComponent<RecycleSystemCtrl>();
		UI.printCtrl.craftSystem = shop.craftSystem = craft;
		UI.printCtrl.recycleSystem = recycle;
		craft.printSystem = recycle.printSystem = UI.printCtrl;
		craft.shopSystem = shop;

		UI.bioLabCtrl = Parts(at, "BioLab:BioLabSystemCtrl " + Button("BioLab/Research") + Button("BioLab/Combine")).GetComponent<BioLabSystemCtrl>();
		ResearchSystemCtrl research = Parts(at, "Research:ResearchSystemCtrl " + Scroll("Research/Material")).GetComponent<ResearchSystemCtrl>();
		CombineSystemCtrl combine = Parts(at, "Combine:CombineSystemCtrl Combine/FormularBase:FormularCtrl Combine/FormularBase/TabStrip:FmTabStripCtrl " +
			"Combine/FormularBase/TabStrip/{Left,Right}:UIButton Combine/FormularBase/TabStrip/{All,Specific}:FmTabCtrl " +
			"Combine/FormularBase/TabStrip/{All,Specific}/Title:UILabel Combine/FormularBase/TabView:FmTabViewCtrl " +
			"Combine/FormularBase/TabView/Page:FmTabPageCtrl " + Scroll("Combine/FormularBase/TabView/Page") +
			"Combine/CombineBase:CombineCtrl " + Under("Combine/CombineBase", process) + Button("Combine/CombineBase/Process/Button")).GetComponent<CombineSystemCtrl>();
		UI.bioLabCtrl.researchSystem = research;
		UI.bioLabCtrl.combineSystem = combine;
		research.bioLabSystem = combine.bioLabSystem = UI.bioLabCtrl;
		BuildStationParts(at);
	}

	static string Under(string at, string spec) { return string.Join(" ", spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(e => at + "/" + e)) + " "; }

	// ---------------- The player ----------------

	void BuildPlayer()
	{
		GameObject go = Node(Managers.transform, "Player");
		go.SetActive(false);
		go.tag = "Player";
		go.AddComponent<NavMeshAgent>();
		Player = SM.playerMovement = go.AddComponent<Sylelix_Normal_Movement>();
		Player.unitName = "Sylelix";
		Player.defaultSpeed = 2f;
		Player.speedModifier = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
		Wire(Player, go.transform, "player_Wear", "player_FX", "player_Sound", "player_ObjectTip", "player_Perception", "player_Throw",
			"sylelixChat", "surroundingLightRangeObjectTween", "idlePlayerLookAtTarget", "lowerBodyLookAtTarget", "gunLookAtTarget",
			"spriteSmoothLookAt", "LowerBodyAnimation", "UpperBodyAnimation");
		Player.player_Sound.staminaVolumeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		Player.walkingSpeed = new AnimationCurve(new Keyframe(0f, 1f));
		Wire(Player.player_FX, null, "FX_Breath", "FX_Infected", "FX_Bleeding");
		Wire(Player.player_ObjectTip, null, "scanTween");
		Player_SpriteManager sprites = Player.player_Wear.spriteManager = Node(go.transform, "Sprites").AddComponent<Player_SpriteManager>();
		Wire(sprites, null, "head", "body", "shoulderPad", "L_IdleShoulder", "L_arm", "L_arm2", "L_hand", "L_leg", "L_foot", "R_IdleShoulder",
			"R_arm", "R_arm2", "R_hand", "R_leg", "R_foot", "Backpack", "Dead", "tweenGroup");
		sprites.R_hand.gameObject.AddComponent<tk2dSpriteAttachPoint>().attachPoints.Add(sprites.R_hand.transform);
		GameObject aim = Node(go.transform, "Aim");
		Player.TC = aim.AddComponent<TargetTracker>();
		Player.TC.perimeter = Node(aim.transform, "Perimeter").AddComponent<Perimeter>();
		Player.FC = aim.AddComponent<FireController>();
		Player.FC.emitter = aim.transform;
		// The scene wires the player to the managers and the player data.
		Player.GM = GM;
		Player.SM = SM;
		Player.playerInfo = PlayerInfo;
		Player.playerStatus = PlayerInfo.playerStatus;
		Player.gameStats = PlayerInfo.stats;
		BuildPlayerParts(go);
	}

	// ---------------- Services: dialogue, audio, pools, level scenes, log ----------------

	void BuildServices()
	{
		GameObject dialogue = Node(Managers.transform, "DialogueManager");
		Dialogue = dialogue.AddComponent<DialogueManager>();
		dialogue.AddComponent<DialogueSystemController>();
		dialogue.AddComponent<Sequencer>();
		Node(dialogue.transform, "DialogueUI").AddComponent<dfInputManager>().enabled = false;
		Node(Managers.transform, "PlaylistController").AddComponent<PlaylistController>();
		foreach (string pool in new[] { "Enemy", "Fx", "Pickup", "Virus", "Damage" })
			Node(Managers.transform, "Pools/" + pool).AddComponent<SpawnPool>().poolName = pool;
		Managers.AddComponent<SceneLoader>();
		// The log file, written for the whole run from an object kept across loads.
		Node(Managers.transform, "Logger").AddComponent<Logger>();
	}

	/// <summary>
	/// What a level scene holds besides its data file: the nav graph, the navigation manager with the
	/// scene information, and "SerializeBase", the root the data file's objects load under, with the
	/// scene's setting (a hub for the hub scenes; the file keeps only whether it was set up). The
	/// title scenes ("Title", "ReturnToTitle") hold nothing.
	/// </summary>
	public class SceneLoader : MonoBehaviour
	{
		void OnLevelWasLoaded(int level)
		{
			string scene = Application.loadedLevelName;
			if (scene == "Title" || scene == "ReturnToTitle") return;
			new GameObject("A*").AddComponent<AstarPath>();
			GameObject nav = new GameObject("NavigationManager");
			SceneInformation info = nav.AddComponent<SceneInformation>();
			GameObject tiles = Node(nav.transform, "TileHandlerHelper");
			tiles.SetActive(false);
			info.tileHandlerHelper = tiles.AddComponent<Pathfinding.TileHandlerHelper>();
			GameObject root = new GameObject("SerializeBase");
			root.AddComponent<StoreInformation>().Id = "SerializeBase";
			if (Array.IndexOf(MetroScenes, scene) >= 0) root.AddComponent<SceneSetting>().sceneType = SceneSetting.SceneType.Hub;
		}
	}

	// ---------------- Building helpers ----------------

	static GameObject Root(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<DontDestroy>();
		return go;
	}

	// The object at a path under a parent, made with the missing steps.
	static GameObject Node(Transform parent, string path)
	{
		Transform t = parent;
		foreach (string name in path.Split('/'))
		{
			Transform child = t.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.SetParent(t, false);
			}
			t = child;
		}
		return t.gameObject;
	}

	// Objects a script finds by path: entries "Path/To:TypeA+TypeB" apart by spaces; "{a,b}" and
	// "{0-5}" or "{A-C}" in a path stand for each. A UIButton gets its collider. Returns the first object.
	static GameObject Parts(Transform parent, string spec)
	{
		GameObject first = null;
		foreach (string entry in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand))
		{
			string[] pair = entry.Split(':');
			GameObject go = Node(parent, pair[0]);
			first = first ?? go;
			if (pair.Length > 1)
				foreach (string type in pair[1].Split('+'))
				{
					go.AddComponent(TypeOf(type));
					if (type == "UIButton") AddCollider(go);
				}
		}
		return first;
	}

	static IEnumerable<string> Expand(string entry)
	{
		int open = entry.IndexOf('{');
		if (open < 0) return new[] { entry };
		int close = entry.IndexOf('}', open);
		string inner = entry.Substring(open + 1, close - open - 1);
		IEnumerable<string> items = inner.Contains(',') ? inner.Split(',')
			: Enumerable.Range(inner[0], inner[2] - inner[0] + 1).Select(c => ((char)c).ToString());
		return items.SelectMany(i => Expand(entry.Substring(0, open) + i + entry.Substring(close + 1)));
	}

	static Type TypeOf(string name)
	{
		Type type = new[] { typeof(GameManager), typeof(UIWidget), typeof(GameObject) }.Select(a => a.Assembly)
			.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		return type ?? throw new ArgumentException("No component type " + name);
	}

	static void AddCollider(GameObject go) { if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>(); }

	// Fills the named fields of a script with new child objects (under parent, or the script's own
	// object) named after the field, holding the field's type.
	static void Wire(Component owner, Transform parent, params string[] fields)
	{
		foreach (string name in fields)
		{
			var field = owner.GetType().GetField(name);
			GameObject go = Node(parent ?? owner.transform, name);
			if (field.FieldType == typeof(GameObject)) field.SetValue(owner, go);
			else if (field.FieldType == typeof(Transform)) field.SetValue(owner, go.transform);
			else
			{
				Component c = go.GetComponent(field.FieldType) ?? go.AddComponent(field.FieldType);
				if (c is UIButton) AddCollider(go);
				field.SetValue(owner, c);
			}
		}
	}

	// A prefab a script holds in a field: its own first entry names the root.
	static GameObject Prefab(string name, string spec)
	{
		var root = new GameObject(name);
		root.SetActive(false);
		string[] entries = spec.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		foreach (string type in entries[0].Split(':')[1].Split('+')) root.AddComponent(TypeOf(type));
		Parts(root.transform, string.Join(" ", entries.Skip(1)));
		Engine.MakePrefab(root);
		root.SetActive(true);
		return root;
	}
}
