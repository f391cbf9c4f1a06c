using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// Drives the mouse pointer, hover icons, door hints and aim tapes, and fills the PlayMaker
/// variables that describe the hovered object.
/// </summary>
public class UI_Cursor : MonoBehaviour 
{ 
	public bool isEnabled = true;
	
	//cursor position
	public GameObject mousePointer;
	public UISprite mousePointerPanel;
	
	//object icon
	public UIWidget objectIconBase;
	public UISprite objectIconPrimary;
	public UISprite objectIconSecondary;
	public UILabel objectInfoLabel;
	
	//aim tape animation
	public dfTweenGroup aimTween;
	public UISprite aimCover;					//'perfect' aim graphic
	public dfTweenVector3[] aimCursors;
	
	//icon names attached to image
	private enum CursorIconName
	{
		normal 		= 0,
		notice 		= 1,
		door 		= 2,
		item 		= 3,
		action 		= 4,
		enemy 		= 5,
		locked 		= 6,
		unlockable 	= 7,
		operate		= 8,
		craft		= 9,
		up			= 10,
		down		= 11,
		research    = 12,
	}
	/// <summary>
	/// Indexed by CursorIconName, so the order here must match the enum values. A new icon needs
	/// both an enum entry and a string at the same position.
	/// </summary>
	private string[] CursorIconSpriteName =
	{
		"",					// normal
		"cursor_action_eye",
		"cursor_action_door",
		"cursor_action_item",
		"cursor_action_hand",
		"cursor_action_target",
		"cursor_action_lock",
		"cursor_action_key",
		"cursor_action_power",
		"cursor_action_crafting",
		"cursor_action_up",
		"cursor_action_down",
        "cursor_action_bio research",
	};
	
	//UI's transform information. Value varies depending on screen aspect ratio
	private UIRoot uiRoot;				//main root for transform information
	private Camera nguiCamera;			//the camera used for UI (NGUi needs this)
	private Vector2 ScreenSize;			//the screen size, vector2 (x = width, y = height)
	
	//has ui been initalized?
	private bool initialized = false;
	
	//user's information for UI
	private PlayerInfo playerInfo;		// data reference
	private PlayerStatus playerStatus;	// player status reference
	
	//cursor pattern
	private float iconFadeTimeTick;		//keep track of time (fade effects)
	
	//states of the cursor, a cursor will agree with these states
	//and change its icon based on states
	//to add new cursor icon, please add a new states and a new icon in the struct
	private FsmGameObject 	CurrentObject;
	private FsmString 		CurrentObjectLayer;
	private FsmFloat 		CurrentObjectDistance;
	private FsmBool 		CurrentObjectInteractable;
	
	//global script variable, speeds up code
	private StageManager SM;
	private PlayMakerFSM FSM;
	
	
	///<summary>
	///Initialize UI data, must occur before anything
	///</summary>
	///<param name="playerInfoToInit">
	///player info to initialize with
	/// </param>
	public void Init(PlayerInfo playerInfoToInit)
	{
		//get ui sizing information relative to camera and screen
		uiRoot = GameObject.Find("UI Root Main").GetComponentInChildren <UIRoot>();
		nguiCamera = uiRoot.GetComponentInChildren<Camera>();
		
		mousePointer.transform.localScale = Vector3.one;		// make sure cursor is centered
		
		// The FSM variables are fetched by name, and each name must exist on the stage FSM or Init
		// fails.
		SM = GameObject.Find ("GameManager").GetComponent <GameManager>().SM;
         FSM = SM.GetComponent <PlayMakerFSM>();
		
		CurrentObject = FSM.FsmVariables.GetFsmGameObject("CurrentObject");
		CurrentObjectLayer = FSM.FsmVariables.GetFsmString("CurrentObjectLayer");
		CurrentObjectDistance = FSM.FsmVariables.GetFsmFloat("CurrentObjectDistance");
		CurrentObjectInteractable = FSM.FsmVariables.GetFsmBool("CurrentObjectInteractable");
		
		playerInfo = playerInfoToInit;
		
		playerStatus = playerInfo.playerStatus ;
		
		initialized = true;						//Has UI initialized
		// Init leaves the hover icons visible and hides the aim tapes and cover until aiming
		// starts.
		EnableIcons();							//Enable icons with colours
		objectIconSecondary.enabled = true;		//Refreshes the widget setting
		
		//Set Mouse depth
		mousePointerPanel.depth = 50;
		
		//make cursor aim TAPES disappear until needed
		foreach(dfTweenVector3 aimCursor in aimTween.Tweens)
		{
			aimCursor.gameObject.SetActive(false);
		}
		aimCover.gameObject.SetActive(false);
		
		SetCursorImagePrimary(CursorIconName.normal);	//make cursor regular looking
		SetCursorImageSecondary(CursorIconName.normal);
	}
	///<summary>
	///enable cursor action icons. it doesn't make them appear
	///on screen, it only gives them colour. Show them will
	///make them appear on screen
	///</summary>
	public void EnableIcons()
	{
		objectIconPrimary.alpha = 1;
		objectIconSecondary.alpha = 1;
		objectInfoLabel.alpha = 1;
	}
	//disable the icons and make them appeared greyed out on screen
	///<summary>
	///disable cursor primary and secondary icons
	///</summary>
	public void DisableIcons()
	{
		objectIconPrimary.alpha = 0;
		objectIconSecondary.alpha = 0;
		objectInfoLabel.alpha = 0;
	}
	
	///<summary>
	///enable cursor icon. This will show cursor
	///on the screen
	///</summary>
	public void EnableCursor()
	{
		mousePointerPanel.alpha = 1;
	}
	///<summary>
	///disable cursor icon. This will hide it on
	///screen
	///</summary>
	public void DisableCursor()
	{
		mousePointerPanel.alpha = 0;	//no so fast!
	}
	
	
	///<summary>
	///this update function will need to fetch screen information
	///and update its cursor based on the dimesion of screen. NGUI requires
	///a refresh on cursor position based on screen dimesion
	///</summary>
	void Update()
	{
		//camera size has changed. Re-position cursor based on new screen
		if(initialized)
		{	
			//this will allow it to re-calculate cursor position due to screen change
			if(isEnabled)
			{
				Vector3 target = Input.mousePosition;

				// Dividing by the screen size gives a 0 to 1 viewport coordinate; clamping keeps
				// the pointer on screen when the mouse leaves the window.
				target.x = Mathf.Clamp01(target.x / Screen.width);
				target.y = Mathf.Clamp01(target.y / Screen.height);
				
				//refreh camera transform
				mousePointerPanel.transform.position = nguiCamera.ViewportToWorldPoint(target);
				
				// With an orthographic UI camera the local position is rounded to whole units, so
				// the sprite lands on whole pixels.
				if(nguiCamera.isOrthoGraphic)
				{
					Vector3 tempPos = mousePointerPanel.transform.localPosition;
					tempPos.x = Mathf.Round(tempPos.x);
					tempPos.y = Mathf.Round(tempPos.y);
					mousePointerPanel.transform.localPosition = tempPos;
				}
				
				//make object icon disappear with time
				iconFadeTimeTick -= Time.deltaTime; 				//decrease tick count
				// The tick is clamped to 0 to 3 and used directly as alpha, so the icon stays
				// fully opaque until it drops below 1, then fades out over the last second.
				iconFadeTimeTick = Mathf.Clamp(iconFadeTimeTick, 0, 3);		//regulate tick count
				objectIconBase.alpha = iconFadeTimeTick;					//apply alpha transparency
			}
		}
	}
	void FixedUpdate ()
	{
		// Reads playerInfo, so this throws if FixedUpdate runs before Init.
		if(playerInfo.playerStatus.currentInteractingObject.go!=null)
		{
			//update object icon position.
			SetObjectIconPosition ();
		}
	}
	
	///<summary>
	///used to display the icon over an object. 
	///this is for overheading with action that 
	///the player can perform.
	///</summary>
	///<example>
	///Player wants to use healthpacket. He moves the cursor over the item.
	///here is where the item icon show be below on cursor area
	/// </example>
	public void SetObjectIconPosition()
	{
		//there's an overide tip, use that
		if(playerStatus.currentInteractingObject.tip != null)
		{
			//identify UI camera coordinates relative to object
			objectIconBase.transform.position = playerStatus.currentInteractingObject.tip.CalculateUIPosition();
		}
		else
		{
			//identify UI camera coordinates relative to object
			Vector3 convertedPosition = StageManager.GM.Main_Camera.WorldToViewportPoint(playerStatus.currentInteractingObject.go.transform.position);
			objectIconBase.transform.position = StageManager.GM.UI_Camera.ViewportToWorldPoint(convertedPosition);
		}
	}
	
	///<summary>
	///an action has changed while hovering over ifferent objects. This
	///will signal to change the action and icon of the cursor.
	///</summary>
	///<example>
	///ie, The player is using the cursor over a health packet
	///the icon will show "a hand picking up a packet"
	///</example>
	public void SetCursorImage()
	{
		//choose which mesh to use when hovering over an object
		if(playerInfo.playerStatus.isInventory)		//not allowed to set cursor when using inv
		{
			//player is using inventory
			SetCursorImagePrimary(CursorIconName.normal);
			SetCursorImageSecondary(CursorIconName.normal);
			return;
		}
		
		//reset current container
		playerStatus.currentOpenContainer = null;
		
		//set the state machine variables so that
		//Playmaker knows where the player cursor is
		if(playerInfo.playerStatus.currentInteractingObject.go != null)
		{
			//pass in the player cursor's interactive data
			CurrentObject.Value = playerStatus.currentInteractingObject.go;
			CurrentObjectLayer.Value = LayerMask.LayerToName(playerInfo.playerStatus.currentInteractingObject.go.layer);
			CurrentObjectDistance.Value = playerStatus.currentInteractingObject.distanceToPlayer;
			CurrentObjectInteractable.Value = playerStatus.currentInteractingObject.canInteract;
			
			//set current object for container
			playerStatus.currentOpenContainer = playerStatus.currentInteractingObject.go.GetComponentInChildren<Container>();
			//incase that we're dealing with outliers with the object (Crate indicator)
			if(playerInfo.playerStatus.currentOpenContainer != null)
			{
				// For containers the layer variable is replaced by the container's tag, which is
				// how the "Container" case below is reached.
				CurrentObjectLayer.Value = playerInfo.playerStatus.currentOpenContainer.gameObject.tag;
			}
		}
		else
		{
			//no object!
			CurrentObject.Value = null;
			CurrentObjectLayer.Value = string.Empty;
			CurrentObjectDistance.Value = 0;
			CurrentObjectInteractable.Value = false;
		}
		
		//Default setting
		//primary icon operate on its own far or near
		SetCursorImageSecondary(CursorIconName.normal);		//Secondary is for close use only
		objectInfoLabel.text = string.Empty;
		
		if(playerInfo.playerStatus.currentInteractingObject.go != null)
		{
			//cursor is hovering over an object
			if(playerInfo.playerStatus.currentInteractingObject.go == playerStatus.currentInteractingObject.go)
			{
				//Object is currently hovered on. PlayerMovement's currentObject have the same reference
				switch(CurrentObjectLayer.Value)
				{
				case "Container": // container is used to designate container. just refer to it as item
					SetCursorImagePrimary(CursorIconName.item);
					break;
				case "Craft":
					SetCursorImagePrimary(CursorIconName.craft);
					break;
                case "Research":
                    SetCursorImagePrimary(CursorIconName.research);
                    break;
				case "Event":
					if(playerInfo.playerStatus.currentInteractingObject.go.tag == "Stairs_Up")
					{
						SetCursorImagePrimary(CursorIconName.up);
					}
					else if(playerInfo.playerStatus.currentInteractingObject.go.tag == "Stairs_Down")
					{
						SetCursorImagePrimary(CursorIconName.down);
					}
					else
					{
						SetCursorImagePrimary(CursorIconName.operate);
					}
					break;
				case "Door":
					// Assumes objects on the Door layer carry a Door component, or this throws.
					Door door = playerStatus.currentInteractingObject.go.GetComponent <Door>();
					if(door.isBroken)
					{
						//Not Functioning (Broken)
						SetCursorImagePrimary(CursorIconName.locked);
						objectInfoLabel.text = "Non-functional, can't open by key pass";
					}
					else
					{
						if(door.eventDriven)
						{
							//door is event driven! use the specific cursor for that
							if(door.isLocked)
							{
								//locked (event driven)
								SetCursorImagePrimary(CursorIconName.locked);
								objectInfoLabel.text = "Locked, remotely operated door";
							}
							else
							{
								//unlocked (event driven)
								SetCursorImagePrimary(CursorIconName.door);
								objectInfoLabel.text = "Remotely operated door";
							}
						}
						else
						{
							//normal door, open/close when clicked
							if(door.isLocked)
							{
								if(door.CanUnlock())
								{
									//we're able to unlock the door
									SetCursorImagePrimary(CursorIconName.unlockable);
									// The key name is joined directly to "pass" with no space
									// between them.
									objectInfoLabel.text = "Unlockable, use "+door.GetKeyName()+"pass";
								}
								else
								{
									//locked but still not unlockable
									SetCursorImagePrimary(CursorIconName.locked);
									string keyName = door.GetKeyName();
									if(!string.IsNullOrEmpty(keyName))
									{
										objectInfoLabel.text = "Locked, require "+door.GetKeyName()+"pass";
									}
									else
									{
										objectInfoLabel.text = "Locked, can't open by key pass";
									}
								}
							}
							else
							{
								//Unlocked Door
								SetCursorImagePrimary(CursorIconName.door);
							}
						}
					}
					break;
				}
			}
			else
			{
				//Object is in range but Near. ObjectMovement's near has this object
				SetCursorImagePrimary(CursorIconName.notice);
			}
			
			
			//use secondary icon when in 'notice' range
			//play selected sfx while interacting with an object
			if(playerInfo.playerStatus.currentInteractingObject.go != null && 
				playerInfo.playerStatus.currentInteractingObject.go.tag == "Object" && 
				playerInfo.playerStatus.currentInteractingObject.distanceToPlayer <= 
				0.4f)
			{
				if(CurrentObjectLayer.Value == "Container")
				{
					// interacting contaner
					SetCursorImageSecondary(CursorIconName.action);
				}
				else
				{
					// interacting other
					SetCursorImagePrimary(CursorIconName.action);
				}
			}
			
			//replace icon if the object is an enemy
			if(playerInfo.playerStatus.currentInteractingObject.go.layer ==
				LayerMask.NameToLayer("Biomass"))
			{
				SetCursorImagePrimary(CursorIconName.enemy);
			}
		}
		else
		{
			//not hovering. make icon appear normal
			SetCursorImagePrimary(CursorIconName.normal);
		}
	}
	
	///<summary>
	///change the aim tape's animation time length. This will control
	///how quickly the aim tapes close in.
	///</summary>
	///<param name="time">
	///length of time (seconds) to close in aim indicators
	///</param>
	public void SetAimTime(float time)
	{
		foreach(dfTweenVector3 aimCursor in aimTween.Tweens)
		{
			aimCursor.Length = time;
		}
	}
	///<summary>
	///Start to play animation set for aim tape tween groups.
	///</summary>
	public void StartAimTween()
	{
		foreach(dfTweenVector3 aimCursor in aimTween.Tweens)
		{
			aimCursor.gameObject.SetActive(true);	// not sure why but its turning off sometime
		}
		
		// Stopping before Play restarts the tapes from the beginning instead of resuming mid-run.
		aimTween.Stop();	//just to make sure
		aimTween.Play ();
		aimCover.gameObject.SetActive(false);					//make 'perfect' aim disappear
	}
	///<summary>
	///stop the aim tape animation. will keep its current position on screen.
	///used when player starts to walk, or a new aim position is selected.
	///</summary>
	public void ResetAimTween()
	{
		aimTween.Stop();
		
		aimCover.gameObject.SetActive(false);					//make 'perfect' aim disappear
		foreach(dfTweenVector3 aimCursor in aimTween.Tweens)
		{
			aimCursor.gameObject.SetActive(false);
		}
	}
	///<summary>
	///when the aim is perfect, it will face under aimTween group and replace
	///it with another sprite. Show only the 'perfect' aim graphics;
	///</summary>
	public void ShowPerfectAim()
	{
		aimCover.gameObject.SetActive(true);					//make 'perfect' aim appear
		aimTween.Stop();
		
		foreach(dfTweenVector3 aimCursor in aimTween.Tweens)
		{
			aimCursor.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Set the cursore image primary. (For closer interaction, see 'SetCursorImageSecondary')
	/// </summary>
	/// <param name='name'>
	/// Name. (e.g, Item for accessing container)
	/// </param>
	private void SetCursorImagePrimary(CursorIconName name)
	{
		// Casting the enum to int is the index into the sprite name table.
		objectIconPrimary.spriteName = CursorIconSpriteName[(int)name];	//look up icon name
	}
	
	/// <summary>
	/// Set the cursor image secondary. (For far away interaction, see 'SetCursorImagePrimary')
	/// </summary>
	/// <param name='name'>
	/// Name. (e.g, Door for opening door when clicked)
	/// </param>
	private void SetCursorImageSecondary(CursorIconName name)
	{
		objectIconSecondary.spriteName = CursorIconSpriteName[(int)name];	//look up icon name
	}
	
	///<summary>
	///Give alpha value to UI elements for it fade away 
	///</summary>
	///<param name="time">
	///How long should the fade occur
	///</param>
	public void ResetIconFadeTick(float time)
	{
		//set the fade out time for ui
		iconFadeTimeTick = time;
	}
}
