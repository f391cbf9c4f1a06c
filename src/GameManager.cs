using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;

using DG.Tweening;
using HutongGames.PlayMaker;




public class GameManager : MonoBehaviour {
	
	public string 	versionString;
	public static SaveGameHeader currentHeader;

	public PlayerInfo playerInfo;
	
	public 	static  int    entryID           = 0;
	public 	static  string currentScene;
	public 	static  string currentDataFile;
	public 	static  string currentLevelName;
	
	public 	static  float  currentTemperatureLevel         = 0.0f;
	public  static  float  currentTemperatureLevelTarget   = 0.0f;
	
	public  string currentMission;
	
	
	
	
	public GameObject Main_UI;
	public UI_Control ui_Control;
	
	public Camera Main_Camera;
	public Camera Light_Camera;
	public Camera Save_Camera;
	public Camera UI_Camera;
	
	public TouchCameraControl touchCameraControl;
	
	public StageManager SM;
	public TitleManager TM;
	public LevelManager LM;
	
	public VelvelinInputManager IM;
	
	public SaveGameHeader[] headers;
	public bool isSaveGameHeaderLoaded;
	public bool isSaveGameStatsLoaded;
	
	public static bool isLevelLoaded;
	public static bool isMainGameLoaded;
	
	public PlayMakerFSM FSM;
	public RenderTexture saveRenderTexture;


	public 	Color maxColdLightColor;
	public 	static Color currentLevelLightColor;


	public static Sylelix_Normal_Movement playerMovement_Cache;
	public static PlayerInfo playerInfo_Cache;
	public static StageManager stageManager_Cache;
	public static LevelManager LM_Cache;

	public static ItemTags itemTags;

	void Awake()
	{
		
		#if !UNITY_EDITOR
		Screen.showCursor = false;
		#endif
		
		DontDestroyOnLoad (gameObject);
		
		if (Application.platform == RuntimePlatform.Android)
			Time.fixedDeltaTime = 1f / 30f;
		
		DOTween.Init (false, true, LogBehaviour.ErrorsOnly);
		DOTween.defaultAutoKill = false;
		DOTween.defaultAutoPlay = AutoPlay.None;
		
		IM.Init();
		
		isSaveGameHeaderLoaded 		   = false;
		isSaveGameStatsLoaded 		   = false;
		
		LevelSerializer.AddPrefabPath( "Prefabs/FlashLight" );
		LevelSerializer.AddPrefabPath( "Prefabs/Weapon" );
		LevelSerializer.AddPrefabPath( "Prefabs/Pickups" );
		LevelSerializer.AddPrefabPath( "Prefabs/Unit/Enemy/BigFat" );
		LevelSerializer.AddPrefabPath( "Prefabs/Unit/Enemy/BitingWalker" );
		LevelSerializer.AddPrefabPath( "Prefabs/Unit/Enemy/BitingWalker_TubeSecurity" );
		LevelSerializer.AddPrefabPath( "Prefabs/Unit/Enemy/SpitterWalker" );
		
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/03_Corridoor" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/04_Room");
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/05_Bathroom" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/06_Kitchen" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/07_Restaurant" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/08_Lounge" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/09_Fitness" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/10_Library" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/11_Electric Room" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/12_Control Room" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/15_Container" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/16_Deadbody" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/18_Underground" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/19_Medical" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/21_Workshop" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/22_Police Station" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/23_Barber Shop" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/25_Wind_Tunnel" );
		LevelSerializer.AddPrefabPath( "Prefabs/Interior/Floor" );
		
		
		
		
		
		
		FsmVariables globals;
		FsmObject   fsm_GameManager;
		
		globals = FsmVariables.GlobalVariables;
		
		fsm_GameManager = globals.GetFsmObject("GameManager");
		fsm_GameManager.Value = this;
		
		
		
		if (CheckDefaultData () == false)
		{
			Debug.LogWarning ("Application shutdown due to valid default data not found!");
			Application.Quit ();
		}
		
		ui_Control.ui_Cursor.Init (playerInfo);
		
		stageManager_Cache = SM;

		playerMovement_Cache = SM.playerMovement;
		playerInfo_Cache = playerInfo;
		LM_Cache = LM;

		itemTags = (ItemTags)Resources.Load("0_Tags/ItemTags", typeof(ItemTags));

		saveRenderTexture = new RenderTexture (Screen.width, Screen.height, 24);
		Save_Camera.targetTexture = saveRenderTexture;

	}
	
	// Use this for initialization
	void Start () 
	{


	}

	public IEnumerator LoadHeader()
	{
		isSaveGameHeaderLoaded = false;
		
		string[] headerNames = {
			"Data/Slot0", "Data/Slot1", "Data/Slot2","Data/Slot3","Data/Slot4"
		};

		Debug.Log ("Loading header..");
		for (int i = 0; i < 5; i++)
		{
			string dirPath = Application.persistentDataPath  + "/" +  headerNames[i];

			if (System.IO.Directory.Exists (dirPath))
			{

				LevelSerializer.LoadObjectTreeFromFile (headerNames[i] + "/Header.dat", null);
				headers[i].Copy (GameObject.Find("SaveGameHeader").GetComponent<SaveGameHeader>() );
				
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();


			}
			

		}
		
		isSaveGameHeaderLoaded = true;
		
		FSM.Fsm.Event("NEXT");
	}
	
	public IEnumerator LoadStats()
	{
		if (Directory.Exists (currentHeader.fullHeaderPath))
		{
			
			Debug.Log ("Found save game directory .. attempting to read game stat data : " + currentHeader.partialHeaderPath);
			
			isSaveGameStatsLoaded = false;
						
			LevelSerializer.LoadObjectTreeFromFile (currentHeader.partialHeaderPath + "/GameStats.dat", null);
			while (isSaveGameStatsLoaded  ==  false)  yield return null;
			

		}
		else
		{
			Debug.Log("No save game directory found for : " + currentHeader.partialHeaderPath);
		}
		Debug.Log ("Game Stats loaded");
		
		yield break;
	}
	public void SaveHeader ()
	{
		Debug.Log("Saving header file : " + currentHeader.partialHeaderPath);
		
		currentHeader.versionString = versionString;
		currentHeader.dateTime = playerInfo.stats.dateTime;
		currentHeader.sceneName = currentScene;
		currentHeader.levelName = currentLevelName;
		currentHeader.dataFileName = currentDataFile;
		currentHeader.saveGameName = currentHeader.levelName + "\n" + currentHeader.dateTime.GetHeaderName ();
		currentHeader.isEmpty = false;
		
		GameObject saveGameHeader = new GameObject ("SaveGameHeader");
		
		SaveGameHeader header = saveGameHeader.AddComponent<SaveGameHeader>();
		saveGameHeader.AddComponent<StoreInformation>();
		header.Copy (currentHeader);
		
		LevelSerializer.SaveObjectTreeToFile (currentHeader.partialHeaderPath + "Header.dat", saveGameHeader);
		Destroy (saveGameHeader);
	}
	public void SaveStats (bool forceDummyPoint)
	{
		Debug.Log ("Saving stats file : " + currentHeader.partialHeaderPath + "GameStats.dat");
		
		if (forceDummyPoint == false)
		{
			playerInfo.stats.playerTransform_position = playerMovement_Cache.transform.position;
			playerInfo.stats.playerTransform_rotation = playerMovement_Cache.transform.rotation;
		}
		else
		{
			GameObject dummyPoint = GameObject.Find("DummyPoint");

			playerInfo.stats.playerTransform_position = dummyPoint.transform.position;
			playerInfo.stats.playerTransform_rotation = Quaternion.Euler(Vector3.zero);

		}
		
		GameObject gameManager   = GameObject.Find("GameManager");


		LevelSerializer.SaveObjectTreeToFile( currentHeader.partialHeaderPath + "GameStats.dat", gameManager );
	}
	
	public void SaveScene(string dataFileName)
	{
		UnitAIBase [] unitAI = FindObjectsOfType(typeof(UnitAIBase)) as UnitAIBase[];
		foreach (UnitAIBase go in unitAI)
		{
			if (go.unit_Status == null)
			{
				Debug.LogWarning ("Unit_Status is null! : " + go.gameObject.name);
			}
			else if (go.unit_Status.isAlive == false)
			{
				Debug.Log ("Destrying dead object : " + go.gameObject.name);
				DestroyImmediate (go.gameObject);
			}
		}


		GameObject serializeBase = GameObject.Find("SerializeBase");



		LevelSerializer.SaveObjectTreeToFile(currentHeader.partialHeaderPath  + dataFileName, 	serializeBase);
	}
	
	bool CheckDefaultData ()
	{
		string path = "/Data/Default/";
		string fullPath = Application.streamingAssetsPath + path;
		
		// Android streaming assets are inside the package, where System.IO cannot see them.
		if (Application.platform == RuntimePlatform.Android)
		{
			WWW wwwLoader = new WWW(fullPath + "Header.dat");
			while (!wwwLoader.isDone)
			{	
			}
			if (string.IsNullOrEmpty (wwwLoader.error))
			{
				return true;
			}
		}
		else if (Directory.Exists(fullPath))
		{
			return true;
		}
		
		Debug.LogWarning ("Default data path not found under build! : " + fullPath);
		return false;
	}
	
	public void Calculate_currentLevelLightColor()
	{
		currentLevelLightColor  = new Color (
			Mathf.Lerp (1.0f, maxColdLightColor.r, currentTemperatureLevel),
			Mathf.Lerp (1.0f, maxColdLightColor.g, currentTemperatureLevel),
			Mathf.Lerp (1.0f, maxColdLightColor.b, currentTemperatureLevel),
			1.0f);
	}
	
	public void Enable_MainUI ()
	{
		SM.gameObject.SetActive (true);
	}
	
	public void Disable_MainUI ()
	{
		SM.gameObject.SetActive (false);
	}
	
	public void LoadScene (string name)
	{
		
		Application.LoadLevel (name);
		
	}
	public string GetSceneName (string name)
	{
		return name;
	}
	
	public static void CopyData (string sourceName)
	{
		string path = "Data/Default/";
		string from = Application.streamingAssetsPath + "/" + path + sourceName;
		string to =  currentHeader.fullHeaderPath + "/" + sourceName;
		
		if (Application.platform == RuntimePlatform.Android)
		{	
			path =  "Data/Default/";
			from = Path.Combine (Application.streamingAssetsPath, path + sourceName);
			
			Debug.Log ("Copy data : " + from);
			WWW wwwLoader = new WWW(from);
			while (!wwwLoader.isDone)
			{	
			}
			System.IO.File.WriteAllBytes (to, wwwLoader.bytes);
			
			
		}
		else
		{
			if (!File.Exists (from))
			{
				Debug.LogWarning ("File not found : " + from);
			}
			else
			{
				File.Copy (from, to, true);
			}
		}
	}
	
	public static void CopyDataAll ()
	{
		string path = "Data/Default/";
		string [] allFiles;
		
		allFiles = Directory.GetFiles(Application.streamingAssetsPath + "/" + path);
		foreach (string s in allFiles)
		{
			string from = s;
			string to =  currentHeader.fullHeaderPath + "/" + Path.GetFileName (s);
			


			//
			//Android streaming assets cannot be read with System.IO.xxx
			//
			
			if (Application.platform == RuntimePlatform.Android)
			{	
				path =  "Data/Default/";
				
				Debug.Log ("Copy data : " + from);
				WWW wwwLoader = new WWW(from);
				
				
				while (!wwwLoader.isDone)
				{	
				}
				System.IO.File.WriteAllBytes (to, wwwLoader.bytes);
			}
			else
			{
				if (!File.Exists (from))
				{
					Debug.LogWarning ("File not found : " + from);
				}
				else
				{
					File.Copy (from, to, true);
				}
			}

		}
	}
	
	
	void Update () 
	{
		
		if (Input.GetKeyDown (KeyCode.F11))
		{
			string date = System.DateTime.Now.ToShortDateString().Replace ("/", "_");
			string time = System.DateTime.Now.ToLongTimeString().Replace (":", "_");
			
			string fileName = "Subterrain_" + date + "__" + time + ".png";
			
			Application.CaptureScreenshot (Application.dataPath + "/../" + fileName);
		}

		Screen.showCursor = false;
	}
	
	public void OnDeserialized()
	{
		isLevelLoaded = true;
	}
}
