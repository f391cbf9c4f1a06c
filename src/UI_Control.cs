using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

/// <summary>
/// Hub for the in-game HUD and menus. Init must run before any method that reads playerInfo, or
/// those methods throw on a null reference.
/// </summary>
public class UI_Control : MonoBehaviour
{
	//main panels of sub-menus
	public InvCtrl invCtrl;					//player's inventory
	public ContCtrl contCtrl;					//reference to container controller script
	
	public TacticalInvCtrl tactInvCtrl;		//list of throwable explosives
	public WeaponInvCtrl weaponInvCtrl;		//list of weapons
	public FlashInvCtrl flashInvCtrl;			//flashlight controller
	
	public HelpCtrl helpCtrl;					//data about controls, goals
	public InstallSystemCtrl installCtrl;		//list of things to install
	
	public NoticeCtrl noticeCtrl;				//notices popup
	public ItemDetailCtrl detailCtrl;			//item description popup
	public DragItemCtrl dragCtrl;				//item holder for drag and drop
	public PrintSystemCtrl printCtrl;			//crafting system ui controller
	public ItemCtrl dropItem;
	public BioLabSystemCtrl bioLabCtrl;
	public WearableInvCtrl wearInvCtrl;
	public WeaponInvLCtrl weaponInvLCtrl;
	
	//ui components
	public UITexture screenDamage;				//a red screen when player takes damage
	public UIWidget PlayerStatBase;
	public UISprite ReloadBase;
	public UISprite ReloadProgress;
	public dfTweenColor TweenFadeIn, TweenFadeOut;
	public dfTweenFloat TweenCutSceneFadeIn, TweenCutSceneFadeOut;
	public GameObject GameOver;
	public UIWidget loadingLogo;
	
	//connection to other UI component
	public PlayerChat playerChat;
	
	//conditon info
	public UI_DateTimeControl ui_DateTimeControl;
	public UI_HP_StaminaControl ui_HP_StaminaControl;
	public UI_EffectControl ui_EffectControl;
	public ConditionGaugeCtrl conditionGaugeCtrl;
	public UI_CreditControl ui_CreditControl;
	
	//level map
	public UI_Cursor ui_Cursor;
	public UI_LevelMap ui_LevelMap;
	//journal
	public UI_Journal ui_Journal;
	//key cards held
	public UI_KeyCardInventory ui_KeyCardInventory;
	//player stat rgb curve
	public Gradient condition_Gradient1;
	public Gradient condition_Gradient2;
	
	//stage manager variable (for speed)
	public StageManager SM;
	
	//user game data
	private PlayerInfo playerInfo;
	
	private bool isOperate = false;
	
	void Awake()
	{
		// The popups are switched on here so their own Awake and Start run before any static Hide
		// or Cancel call reaches them.
		noticeCtrl.gameObject.SetActive(true);
		detailCtrl.gameObject.SetActive(true);
		dragCtrl.gameObject.SetActive(true);
	}
	
	void Start()
	{
		// Looked up by name at Start, so a scene object called "StageManager" must exist or Close
		// and ShowContainer fail later.
		SM = GameObject.Find ("StageManager").GetComponent <StageManager>();
	}
	
	void OnEnable()
	{
		GameOver.SetActive(false);
		ReloadBase.gameObject.SetActive(false);
	}
	
	///<summary>
	///initialize UI components
	///</summary>
	///<param name="playerInfoToInit">
	///pass game data in. Should be done in StageManager
	/// </param>
	public void Init(PlayerInfo playerInfoToInit)
	{
		playerInfo = playerInfoToInit;
		
		//give ui needed data pointer
		ui_DateTimeControl.Init(playerInfo.stats);
		ui_HP_StaminaControl.Init(playerInfo.stats);
		ui_EffectControl.Init(playerInfo.stats);
		ui_CreditControl.Init(playerInfo.stats);
		ui_LevelMap.Init(playerInfo);
		ui_Journal.Init(playerInfo);
		ui_KeyCardInventory.Init(playerInfo.playerInventory.playerInventory_Key);
		
		// The inventory controllers are bound before the panels are closed below, because closing
		// may touch their data.
		invCtrl.Init(playerInfo.playerInventory);					// ') initialize inventory with items in data
		tactInvCtrl.Init(playerInfo.playerTacticalInventory);		//  \
		weaponInvCtrl.Init(playerInfo.playerWeaponInventory);		//   )=     same as line"'
		flashInvCtrl.Init(playerInfo.playerFlashInventory);			//  /								'
		wearInvCtrl.Init(playerInfo.playerWearableInventory);
		weaponInvLCtrl.Init(playerInfo.playerSubWeaponInventory);
		bioLabCtrl.Init(playerInfo.playerResearchInventory);
		ItemDetailCtrl.Hide();			// detail not needed on game start, make sure it's hidden...
		// Each Close call runs Resume, which clears the inventory and fixed-view flags and
		// re-enables help and journal, so the game starts unpaused.
		CloseCraft();					// same as above, close the printer
		CloseResearch();						//close research
		// Also clears currentOpenContainer and starts OperateOff, which only acts if an
		// interacting object is already set.
		CloseContainer();
		CloseInventory();				// close the inventory
		screenDamage.alpha = 0;			// make damage screen disappear
		
		// Research is resumed last, once its inventory is bound; Hide pauses it to match.
		bioLabCtrl.ResumeResearch();
	}
	
	///<summary>
	///hide the UI completely
	///</summary>
	public void Hide()
	{
		// The drag and detail popups are static and stay outside this object, so they are cleared
		// before it is deactivated.
		DragItemCtrl.Cancel();			//cancel any item drag when ui is hiding
		ItemDetailCtrl.Hide();			//hide the detail panel
		
		bioLabCtrl.PauseResearch();		//stop time betting in research
		
		gameObject.SetActive(false);	//disable this game object end all ui
	}
	
	
	///<summary>
	///check wether one of the UIs is in use. Tries different UIs
	///checks if mouse is hovering over anything of importance
	///</summary>
	public bool IsUse()
	{
		// True while the pointer is over an item, help or journal button, or an item is being
		// dragged, so world clicks can be ignored.
		if(IsHover() || DragItemCtrl.isDrag)
		{
			//the a item is hovered or dragged
			return true;
		}
		
		if(IsHoverHelp() || IsHoverJournal())
		{
			//mouse is over an important UI
			return true;
		}
		
		return false;
	}
	
	///<summary>
	///check if an item in inventory window is hovered on
	///</summary>
	public bool IsHover()
	{
		// FindInParents walks up from the hovered widget, so hovering any child of an item counts
		// as hovering the item.
		ItemCtrl ctrl = NGUITools.FindInParents<ItemCtrl>(UICamera.hoveredObject);
		if(ctrl == null)
		{
			return false;
		}
		return true;
	}
	///<summary>
	///Is the tutorial on?
	///</summary>
	private bool IsHoverHelp()
	{
		HelpCtrl ctrl = NGUITools.FindInParents<HelpCtrl>(UICamera.hoveredObject);
		if(ctrl == null)
		{
			return false;
		}
		return true;
	}
	///<summary>
	///is the journal open?
	///</summary>
	private bool IsHoverJournal()
	{
		UI_JournalButton jrnl = NGUITools.FindInParents<UI_JournalButton>(UICamera.hoveredObject);
		if(jrnl == null)
		{
			return false;
		}
		return true;
	}
	
	///<summary>
	///will need an action. Checks if the view is fixed 
	///and should not allow any form of camera movement
	///</summary>
	public bool IsView()
	{
		// Reads playerInfo, so it throws if called before Init.
		return playerInfo.playerStatus.isViewFixed;
	}
	///<summary>
	///checks whether game is paused or not
	///</summary>
	public bool IsPause()
	{
		return playerInfo.playerStatus.isPaused;
	}
	
	///<summary>
	///check wether or not the tutorial is current on
	///</summary>
	public bool IsHelpMenu()
	{
		return TutorialCtrl.IsShow();
	}
	///<summary>
	///this will close the tutoiral
	///</summary>
	public void CloseHelpMenu()
	{
		TutorialCtrl.Hide();		//hide handle tutorial. make it close
		helpCtrl.Hide();			//hide the tutorial panel
	}
	///<summary>
	///enable the help menu
	///</summary>
	public void EnableHelpMenu()
	{
		helpCtrl.Enable();			//allow access to tutorial menu
	}
	///<summary>
	///disable the help menu
	///</summary>
	public void DisableHelpMenu()
	{
		helpCtrl.Disable();		//disalow access to tutorial menu
	}
	
	///<summary>
	///close the journal
	///</summary>
	public void CloseJournal()
	{
		ui_Journal.HideJournal();
	}
	///<summary>
	///check if the journal is opened
	///</summary>
	public bool IsJournal()
	{
		return ui_Journal.isJournalActive();
	}
	///<summary>
	///enable the journal
	///</summary>
	public void EnableJournal()
	{
		ui_Journal.Enable();
	}
	///<summary>
	///disable the journal
	///</summary>
	public void DisableJournal()
	{
		ui_Journal.Disable();
	}
	
	///<summary>
	///the weapon changed. The UI needs to update the warpon info
	///based on the player's currentweapoin pointer
	///</summary>
	public void Update_AmmoStats()
	{
		weaponInvCtrl.UpdateAmmoInfo();
	}
	///<summary>
	///the melee gun has changed. Play animation
	///on icon
	///</summary>
	public void Update_MeleeStats()
	{
		weaponInvCtrl.UpdateMeleeInfo ();
	}
	///<summary>
	///the weapon is currently reloading. Set ui to non-shiftable
	///</summary>
	public void Start_AmmoReload()
	{
		weaponInvCtrl.LockItem();
	}
	///<summary>
	///the weapon is done reloading. let ui be shiftable
	///</summary>
	public void End_AmmoReload()
	{
		weaponInvCtrl.UnlockItem();
	}
	///<summary>
	///Weapon cannot be swtiched, locked the icons
	///</summary>
	public void Lock_Weapon()
	{
		weaponInvCtrl.LockItem();
	}
	///<summary>
	///Weapon can be swtiched, unlock the icons
	///</summary>
	public void Unlock_Weapon()
	{
		weaponInvCtrl.UnlockItem();
	}
	///<summary>
	///flashlight turned on or off. change ui
	///</summary>
	public void Update_FlashLight(bool isflashOn)
	{
		flashInvCtrl.Toggle(isflashOn);
	}
	///<summary>
	///player used flashlight, update ui
	///</summary>
	public void Update_FlashLightCount(int count)
	{
		flashInvCtrl.UpdateCount(count);
	}
	///<summary>
	///Some key items changed in inventory
	///</summary>
	public void Update_Key()
	{
		invCtrl.UpdateKeyItem();
	}
	
	///<summary>
	///when reloading, a progress widget will appear next to
	///player stat, show user how much progress has been completed
	///</summary>
	public void Update_ReloadProgress(float progress)
	{
		// Any progress of zero or less hides the widget and resets the fill, so passing 0 is the
		// way to end the display.
		if(progress > 0)
		{
			//reload is in progress
			ReloadBase.gameObject.SetActive(true);	// show
			ReloadProgress.fillAmount = progress;	//show progress
		}
		else
		{
			ReloadBase.gameObject.SetActive(false);	//hide it
			ReloadProgress.fillAmount = 0;				//no progress
		}
	}
	
	///<summary>
	///when the player is damage a red overlay will apear
	///this function controls that effect
	///</summary>
	///<param name="damage">
	///the red brightness to apear on the screen
	///</param>
	public void Update_ScreenDamage(float damage)
	{
		// Damage adds to the alpha, then decay and clamping follow. With 60 fps the decay is 0.5
		// per second, so a full overlay of 1 fades in about 2 seconds.
		if(damage>0)
		{
			//apply damage color
			screenDamage.alpha += damage;
		}
		
		//slowly fade to 0 with time
		screenDamage.alpha -= Time.deltaTime*0.5f;
		// Clamping after the add keeps large or repeated hits from pushing alpha past 1, so the
		// fade time never grows beyond 2 seconds.
		screenDamage.alpha = Mathf.Clamp01(screenDamage.alpha);	//clamp between 0-1 value
	}
	
	
	///<summary>
	///Pauses the game and hide some menus. 
	///true = player will not be allow to do action
	///</summary>
	private void Pause()
	{
		// set player access
		playerInfo.playerStatus.isInventory = true;
		// isInventory also makes UI_Cursor.SetCursorImage keep the cursor at normal while a panel
		// is open.
		playerInfo.playerStatus.isViewFixed = true;
		//hide some ui
		DisableHelpMenu();
		ui_Journal.Disable();
	}
	///<summary>
	///Resumes game and enable some ui.
	///false = player allowed to do action
	///</summary>
	private void Resume()
	{
		//set player access
		playerInfo.playerStatus.isInventory = false;
		playerInfo.playerStatus.isViewFixed = false;
		EnableHelpMenu();
		ui_Journal.Enable();
	}
	
	///<summary>
	///Close any menu/ui open
	///</summary>
	public void Close()
	{
		// While OperateOn is still waiting for the object's animation, Close is ignored so the
		// panel cannot be closed before it opens.
		if(isOperate)									//ignore if operating currently
			return;
		// Closing goes through the stage FSM NEXT event rather than calling the Close methods
		// directly.
		SM.FSM.Fsm.Event("NEXT");						// the UI is the only one that handles this now
	}
	
	
	///<summary>
	///open the player inventory ui
	///</summary>
	public void ShowInventory()
	{
		MasterAudio.PlaySoundAndForget("Player_Inventory");		// inv open sfx
		Pause();						//pause the game
		invCtrl.Show();					//show inventory ui
	}
	///<summary>
	///close the player inventory ui
	///</summary>
	public void CloseInventory()
	{
		Resume();						//resume the game
		invCtrl.Hide();					//hide the inventory ui
		installCtrl.Hide();				//hide the installation ui if open
	}
	
	///<summary>
	///open the container ui
	///</summary>
	public void ShowContainer()
	{
		// With no container set, the FSM is advanced so the UI state does not stay stuck half
		// open.
		if(playerInfo.playerStatus.currentOpenContainer == null)
		{
			Debug.LogWarning("currentContainer null!");
			SM.FSM.Fsm.Event("NEXT");				//kill all ui, something when wrong (debugging purposes)
			return;
		}
		
		MasterAudio.PlaySoundAndForget("Player_OpenContainer");		// container inv open sfx
		
		Pause();						//pause the game
		
		// operate on
		StopCoroutine("OperateOff");
		// The panel is shown only after the object's open animation reports complete.
		StartCoroutine(OperateOn(()=>
		{
			ShowBox();
		}));
	}
	///<summary>
	///close the container ui
	///</summary>
	public void CloseContainer()
	{
		// The container reference is cleared first so a later SetCursorImage or ShowContainer
		// cannot reuse a closed box.
		playerInfo.playerStatus.currentOpenContainer = null;
		Resume();						//resume the game
		contCtrl.Hide();				//hide the container
		invCtrl.Hide();					//hide the inventory
		installCtrl.Hide();				//hide the installation
		
		// operate stop
		StartCoroutine("OperateOff");
	}
	private void ShowBox()
	{
		contCtrl.Init(playerInfo.playerStatus.currentOpenContainer);		//give container data
		contCtrl.Show();				//show container ui
		invCtrl.Show();					//show inv ui
	}
	
	///<summary>
	///open the crafting ui
	///</summary>
	public void ShowCraft()
	{
		Pause();						//pause the game
		
		StopCoroutine("OperateOff");
		StartCoroutine(OperateOn(()=>
		{
			ShowPrinter();
		}));
	}
	///<summary>
	///close the crafting ui
	///</summary>
	public void CloseCraft()
	{
		Resume();						//this will resume the game
		printCtrl.Close();				//close the printer
		
		StartCoroutine("OperateOff");
	}
	private void ShowPrinter()
	{
		MasterAudio.PlaySoundAndForget("Player_Inventory");		// inv open sfx
		
		// Three Init overloads are called in turn: the container, shop inventory and stats each
		// feed the printer.
		printCtrl.Init(playerInfo.playerStatus.currentOpenContainer);			//gives data to printer
		printCtrl.Init(playerInfo.playerShopInventory);						// give printer shop data
        printCtrl.Init(playerInfo.stats);              //give printer credit data
		printCtrl.Show();				//display it
	}
	
    /// <summary>
    /// Shows the research ui.
    /// </summary>
    public void ShowResearch()
    {
        Pause();

        StopCoroutine("OperateOff");
        StartCoroutine(OperateOn(() => {
            ShowBioLab();
        }));
    }
    /// <summary>
    /// Closes the research ui.
    /// </summary>
    public void CloseResearch()
    {
        Resume();
        bioLabCtrl.Close();

        StartCoroutine("OperateOff");
    }
    private void ShowBioLab()
    {
        MasterAudio.PlaySoundAndForget("Player_Inventory");		// inv open sfx

        bioLabCtrl.Init(playerInfo.playerStatus.currentOpenContainer);			//gives data to research
        bioLabCtrl.Show();				//display it
    }

	/// <summary>
	/// Call Operate on of an object
	/// </summary>
	private IEnumerator OperateOn(System.Action action)
	{
		// Set before any wait, so Close is blocked for the whole open animation. It is cleared
		// before the action, so Close works again once the panel shows.
		isOperate = true;	//prevent any other input while operate
		if(playerInfo.playerStatus.currentInteractingObject.go != null)
		{
			ObjectOperateBase objectOperate = playerInfo.playerStatus.currentInteractingObject.go.GetComponent<ObjectOperateBase>();
			if(objectOperate != null)
			{
				//call operate on and wait for complete
				objectOperate.OperateOn ();
				// This waits each frame until the object reports complete; if it never does, the
				// panel never opens and Close stays blocked.
				while(!objectOperate.IsComplete())
				{
					yield return null;
				}
			}
		}
		isOperate = false;	//Finished
		action();	//Show craft
	}
	/// <summary>
	/// Call Operate off of an object
	/// </summary>
	private IEnumerator OperateOff()
	{
		if(playerInfo.playerStatus.currentInteractingObject.go != null)
		{
			ObjectOperateBase objectOperate = playerInfo.playerStatus.currentInteractingObject.go.GetComponent<ObjectOperateBase>();
			if(objectOperate != null)
			{
				//call operate off and wait for complete
				objectOperate.OperateOff ();
				while(!objectOperate.IsComplete())
				{
					yield return null;
				}
			}
		}
	}
	
	///<summary>
	///player credit data changed. Update ui about it
	///</summary>
	public void Update_Credit()
	{
		ui_CreditControl.UpdateCredit();
	}
	
	
	///<summary>
	///Player's carry weight changed. Update the weight status.
	///can be used for UI
	///<summary>
	public void Update_Weight(float weight)
	{
		// Every change of the player's inventory ends here: the weight is stored and the key card
		// names and their panel follow the key slots.
		playerInfo.stats.weight = weight;			//current weight
		playerInfo.playerInventory.playerInventory_Key.UpdateKeys();
		ui_KeyCardInventory.UpdateKeyCards();
	}
	
	///<summary>
	///give an item to player's inventory while player has an
	///inventory open.
	///</summary>
	///<param name="assetPath">
	///name of item asset. the prefab's name (e.g, "Pickup Item")
	///</param>
	///<param name="count">
	///total count of item (e.g, Energy drink (count: 2)
	///</param>
	public void MoveToInventory(string assetPath, int count)
	{
		//start a new itemContainer
		ItemContainer itemContainer = new ItemContainer();
		//initalize a new item container
		itemContainer.Init(assetPath, count);
		
		dropItem.AddItem(itemContainer);	//give icon a new data
		// The inventory is shown briefly so UpdateItem can place the item, then hidden again in
		// the same frame unless it was open already.
		bool isOpen = invCtrl.gameObject.activeSelf;
		invCtrl.Show();						//show item inventory ui
		invCtrl.UpdateItem(dropItem);		//put item in doll
		if(!isOpen)
			invCtrl.Hide();					//remove item inventory ui from screen
	}
	
	///<summary>
	///used for dialogues, new dialogue might ask to display
	///a text on screen. This function will instantiate object to display
	///text.
	///</summary>
	///<param name="textToDisplay">
	///pass in string to display. Any string that you would like for player to read
	///(e.g, "You picked up HandGun")
	///</param>
	///<param name="size">
	///pass in a font size. The font size (same as NGUI font size; should be ~40-60 for currrent camera value)
	///</param>
	///<param name="waitTime">
	///specify how long for the text to stay
	///</param>
	///<param name="col">
	///pass a color for the text to initialize with
	///</param>
	///<example>
	/// //this will spawn the text ontop of rudolph head
	///DisplayText("Go give rudolph the candies! Hurry Up!",40f, 3, Color.red);
	///</example>
	public void DisplayText(string textToDisplay, Vector3 pos, float size, float waitTime, Color col)
	{
		//pick up boost text
		Transform tempText = PathologicalGames.PoolManager.Pools["Pickup"].Spawn("InGameText", pos, Quaternion.Euler(new Vector3(90, 0, 0)));
		if(tempText != null)
		{
			tempText.GetComponent <InGameText>().RunText(textToDisplay, size, waitTime, col, true);
		}
	}
	
	
	///<summary>
	///Shows the levelmap
	///</summary>
	public void Show_LevelMap()
	{
		//disable any tapes and cursor
		ui_Cursor.DisableIcons();
		//prevent any control of spline.
		ui_LevelMap.isSplineReady = false;
		//turns on the UI levelmap
		ui_LevelMap.gameObject.SetActive(true);
		//clear all, do so bt calling reset
		ui_LevelMap.Reset();
	}
	///<summary>
	///Display exit clicked button, deactivate levelmap gameobject
	///</summary>
	public void Hide_LevelMap()
	{
		//enable tapes and cursor
		ui_Cursor.EnableIcons();
		//resume the game
		SM.ResumeGame();
		//turns the UI off
		ui_LevelMap.gameObject.SetActive(false);
	}
	///<summary>
	///Displays an alpha cover for cutscene, hides the player status since
	///the camera has no access to player when in a cut scene.
	///</summary>
	public void Toggle_CutSceneCover(bool toggle)
	{
		TweenCutSceneFadeIn.gameObject.SetActive(toggle);
		if(toggle)
		{
			// The stat base is toggled only while reloading, since the stat base is what holds the
			// reload widget shown then.
			if(playerInfo.playerStatus.currentWeapon.isReloading)
			{
				PlayerStatBase.gameObject.SetActive(false);
			}
		}
		else
		{
			if(playerInfo.playerStatus.currentWeapon.isReloading)
			{
				PlayerStatBase.gameObject.SetActive(true);
			}
		}
	}
	
	///<summary>
	///Updates the player widget base so that it follows UI_Cursor & Camera's transition
	///</summary>
	private void Update_PlayerStatBasePosition()
	{
		// Maps the player's world position to viewport and back into UI camera space, so the stat
		// widget tracks the player on screen.
		Vector3 pos = StageManager.GM.Main_Camera.WorldToViewportPoint(GameManager.playerMovement_Cache.transform.position);
		PlayerStatBase.transform.position = StageManager.GM.UI_Camera.ViewportToWorldPoint(pos);
	}
	void Update()
	{
		ui_EffectControl.Update_Thirst();
		ui_EffectControl.Update_Hunger();
		ui_EffectControl.Update_Hypothermia();
		ui_EffectControl.Update_Bleed();
		
		conditionGaugeCtrl.UpdateGauge();
		
		// Called with zero every frame so the overlay keeps fading between hits.
		Update_ScreenDamage(0.0f);		//make screen damage disappear slowly
	}
	
	void FixedUpdate()
	{
		Update_PlayerStatBasePosition();
	}
}
