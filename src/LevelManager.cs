/*
 * Builds and keeps the hub map: hub objects with their subs, the UI links between hubs, and the
 * level scene and name that each hub gets. Awake loads the hub and sub databases from Resources.
 * GenerateNewMap copies them into live databases, whose pools shrink as random hubs and subs draw
 * scene names and station names. The editor methods add and remove hubs and links while keeping
 * each hub's hubLinkTransform list mutual. SaveMap and LoadMap write and read the object tree,
 * after which OnDeserialized restores currentHub from currentHubIndex.
 */
using UnityEngine;
using System.Collections.Generic;

using PathologicalGames;

using System;
using System.Linq.Expressions;

[System.Serializable]
[ExecuteInEditMode]
public class LevelManager : MonoBehaviour
{
	public int currentHubIndex = 0;

	[DoNotSerialize]
	public List <GameObject> hubObjects;

	[DoNotSerialize]
	public SubBase currentSub;

	[DoNotSerialize]
	public HubBase currentHub;

	[DoNotSerialize]
	public List <GameObject> linkObjects;
	
	//UI Generation
	[DoNotSerialize]
	public GameObject hubBasePrefab;
	[DoNotSerialize]
	public GameObject linkBasePrefab;
	[DoNotSerialize]
	public Transform hubUIParent;
	[DoNotSerialize]
	public int numberOfHubBase = 0;

	private LevelDatabase hubDatabase;
	private LevelDatabase subDatabase;

	private LevelDatabase hubDataLive;
	private LevelDatabase subDataLive;

	[DoNotSerialize]
	static public MetroName nameDataBase;

	static public bool isDeserialized;

	private void Awake()
	{
		// Survives scene loads, so the map stays available between levels.
		DontDestroyOnLoad(gameObject);


		if(hubObjects == null)
		{
			hubObjects = new List<GameObject>();
		}

		if(linkObjects == null)
		{
			linkObjects = new List<GameObject>();
		}

		// Template databases; they are only read, and all draws are made on the live copies.
		hubDatabase = (LevelDatabase) Resources.Load("0_Tags/HubDataBase");
		subDatabase = (LevelDatabase) Resources.Load("0_Tags/SubDataBase");
		nameDataBase = new MetroName();
	}
	
	public void GenerateNewMap()
	{
		nameDataBase = new MetroName();
		// Fresh live copies for each map, so drawing scenes never empties the loaded templates.
		hubDataLive =  ScriptableObject.CreateInstance<LevelDatabase>();
		subDataLive = ScriptableObject.CreateInstance<LevelDatabase>();
		hubDataLive.Init();
		subDataLive.Init();
		hubDatabase.Copy_LevelData(hubDataLive);
		subDatabase.Copy_LevelData(subDataLive);
		
		numberOfHubBase = 0;

		foreach(GameObject hubObj in hubObjects)
		{
			HubBase tmpHub = hubObj.GetComponent<HubBase>();

			//Hub
			if(tmpHub.isRandomLevel)
			{
				tmpHub.hubSceneName = hubDataLive.GetRandomLevel(tmpHub.areaNumber);		
				tmpHub.hubName = nameDataBase.GetNewName();
				// An empty pool yields string.Empty, and the data name then becomes just ".dat".
				tmpHub.hubDataName = tmpHub.hubSceneName + ".dat";
			}

			foreach(SubBase sub in tmpHub.subs)
			{
				//Sub
				if(sub.isRandomLevel)
				{
					sub.subSceneName = subDataLive.GetRandomLevel(tmpHub.areaNumber);
					sub.subName = nameDataBase.GetNewName();
					sub.subDataName = sub.subSceneName + ".dat";
					// Random subs take their hub's difficulty.
					sub.difficulityLevel = tmpHub.difficulityLevel;
				}
			}
		}

		// currentHub must already be set before this call and must hold at least one sub.
		currentSub = currentHub.subs[0];

		GameManager.CopyDataAll();
	}

	public void SaveMap()
	{
		Debug.Log("Level map saved : "+GameManager.currentHeader.partialHeaderPath+"LevelSave.dat");
		// The whole tree rooted at this object is written to the header's partial path plus
		// LevelSave.dat.
		LevelSerializer.SaveObjectTreeToFile(GameManager.currentHeader.partialHeaderPath+"LevelSave.dat", gameObject);
	}

	public void LoadMap()
	{
		LevelSerializer.LoadObjectTreeFromFile(GameManager.currentHeader.partialHeaderPath+"LevelSave.dat");
	}


	/// <summary>
	/// This will destroy all children hubs and generate new ones randomly for editing purpose
	/// </summary>
	public void GenerateNewHubs()
	{
		nameDataBase = new MetroName();
		hubDatabase = (LevelDatabase) Resources.Load("0_Tags/HubDataBase");
		subDatabase = (LevelDatabase) Resources.Load("0_Tags/SubDataBase");

		hubObjects = new List<GameObject>();
		linkObjects = new List<GameObject>();

		numberOfHubBase = 0;
		// GetComponentsInChildren puts this transform at index 0, and the loops below stop short
		// of it, so the root objects survive.
		Transform[] children = transform.GetComponentsInChildren<Transform>();

		// DestroyImmediate is used because this runs in edit mode, where Destroy is not allowed.
		// Children go before their parents, whose destruction would take them along.
		for(int i = children.Length - 1 ; i > 0; i--)
		{
			DestroyImmediate(children[i].gameObject); 
		}

		children = hubUIParent.GetComponentsInChildren<Transform>();

		for(int i = children.Length - 1 ; i > 0; i--)
		{
			DestroyImmediate(children[i].gameObject); 
		}

		hubDataLive =  ScriptableObject.CreateInstance<LevelDatabase>();
		subDataLive = ScriptableObject.CreateInstance<LevelDatabase>();

		hubDataLive.Init();
		subDataLive.Init();

		hubDatabase.Copy_LevelData(hubDataLive);
		subDatabase.Copy_LevelData(subDataLive);
	}
	
	//Find Related Functions
	public int FindHubIndex(string nameToFind)
	{
		for(int i = 0; i < hubObjects.Count; i++)
		{
			HubBase tmpHub = hubObjects[i].GetComponent<HubBase>();
			
			// Matches on scene name and returns the first hit.
			if(tmpHub.hubSceneName == nameToFind)
			{
				return i;
			}
		}
		
		return -1;
	}

	public void SetCurrentHub(string nameToSet)
	{
		int index = FindHubIndex(nameToSet);
		// An unknown name gives -1, and this index then throws.
		currentHub = hubObjects[index].GetComponent<HubBase>();
	}

	//Add Remove Functions
	public void AddHub()
	{
		GameObject hubOBJ = Instantiate(hubBasePrefab);
		hubOBJ.transform.parent = this.transform;
		
		HubBase tmpHub = hubOBJ.GetComponent<HubBase>();
		// The hub's UI is moved under the shared UI parent, and its scale and position are then
		// reset there.
		tmpHub.hubUI.transform.parent = hubUIParent;
		// The counter only feeds names: with 3 hubs counted, the new one is "HubBase 03".
		hubOBJ.name = "HubBase "+numberOfHubBase.ToString("D2");
		
		tmpHub.hubUI.transform.localScale = Vector3.one;
		tmpHub.hubUI.transform.localPosition = Vector3.zero;
		
		hubObjects.Add(hubOBJ);
		numberOfHubBase++;
	}

	public void RemoveHub(Transform hubUIToRemove)
	{
		if(hubUIToRemove == null)
		{
			return;
		}
		//Find the hub UI and destroy it with its hub
		HubBaseUI hubUI = hubUIToRemove.GetComponent<HubBaseUI>();
		
		// Only hubs that this manager tracks are removed.
		if(!hubObjects.Contains(hubUI.hubBaseParent))
		{
			return;
		}
		
		HubBase tmpHub = hubUI.hubBaseParent.GetComponent<HubBase>();
		
		// Drops this hub from each linked hub's list first, keeping the links mutual.
		foreach(Transform linkedHubTransform in tmpHub.hubLinkTransform)
		{
			linkedHubTransform.GetComponent<HubBase>().hubLinkTransform.Remove(hubUI.hubBaseParent.transform);
		}

		hubObjects.Remove(hubUI.hubBaseParent.gameObject);

		DestroyImmediate(hubUI.hubBaseParent.gameObject);
		
		DestroyImmediate(hubUI.gameObject);

		// Destroying the UI leaves links with a destroyed end, which this cleanup then removes.
		CleanHubLinks();

		numberOfHubBase --;
	}

	public void CleanHubLinks()
	{
		//Clean hub not found
		while(linkObjects.Contains(null))
		{
			// Entries that compare equal to null, as destroyed Unity objects do, are dropped.
			linkObjects.Remove(null);
		}
		
		List <GameObject> linkToRemoveOnes = new List<GameObject>();
		//Clean links with wrong hub ends
		for(int i = 0; i < linkObjects.Count; i++)
		{
			// Links to delete are collected first, so linkObjects is not changed while it is
			// walked.
			LinkBase tmpBase =  linkObjects[i].GetComponent<LinkBase>();
			
			if(tmpBase.startTransform == null || tmpBase.endTransform == null)
			{
				linkToRemoveOnes.Add(linkObjects[i]);
			}
		}
		
		if(linkToRemoveOnes != null)
		{
			foreach(GameObject linkGO in linkToRemoveOnes)
			{
				linkObjects.Remove(linkGO);
				DestroyImmediate(linkGO);
			}
		}
	}

	public void CreateLink(Transform startT, Transform endT)
	{
		// Both arguments are hub UI transforms; the hub itself is reached through hubBaseParent.
		GameObject startObj = startT.GetComponent<HubBaseUI>().hubBaseParent;
		GameObject endObj = endT.GetComponent<HubBaseUI>().hubBaseParent;
		
		HubBase startHub =  startObj.GetComponent<HubBase>();
		HubBase endHub = endObj.GetComponent<HubBase>();
		
		// A link already recorded in both directions is refused.
		if(startHub.hubLinkTransform.Contains(endObj.transform) && endHub.hubLinkTransform.Contains(startObj.transform))
		{
			Debug.LogWarning("Link already exist!");
			return;
		}
		
		GameObject newLinkBase =  Instantiate(linkBasePrefab);
		
		newLinkBase.transform.parent = hubUIParent;
		newLinkBase.transform.localScale = Vector3.one;
		// The link sits halfway between its ends: UI points at (0,0,0) and (4,2,0) put it at
		// (2,1,0).
		newLinkBase.transform.position = (startT.position + endT.position) *.5f;
		
		LinkBase newLinkBaseBase = newLinkBase.GetComponent<LinkBase>();
		
		newLinkBaseBase.SetLinkEnds(startT, endT);
		
		linkObjects.Add(newLinkBase);
		
		// Each hub records the other hub's transform, so the link is known from both ends.
		startHub.hubLinkTransform.Add(endObj.transform);
		endHub.hubLinkTransform.Add(startObj.transform);
	}

	public void RemoveLink(LinkBase link)
	{
		if(link.startTransform != null && link.endTransform != null)
		{
			HubBase startHub = link.startTransform.GetComponent<HubBaseUI>().hubBaseParent.GetComponent<HubBase>();
			HubBase endHub = link.endTransform.GetComponent<HubBaseUI>().hubBaseParent.GetComponent<HubBase>();
			
			startHub.hubLinkTransform.Remove(endHub.transform);
			endHub.hubLinkTransform.Remove(startHub.transform);
			// Its entry in linkObjects is left for CleanHubLinks to drop.
			DestroyImmediate(link.gameObject);
		}
	}

	public void AssignRandomHub(HubBase hub)
	{
		// Replaces any existing subs with two new subs, both marked random.
		hub.isRandomLevel = true;
		hub.subs = new List<SubBase>();
		hub.subs.Add(new SubBase());
		hub.subs.Add(new SubBase());
		hub.subs[0].isRandomLevel = true;
		hub.subs[1].isRandomLevel = true;
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnDeserialized()
	{
		Debug.Log("Loading complete! current hub index : "+currentHubIndex);
		// hubObjects is not saved, so the scene object must already hold the hubs in their saved
		// order.
		currentHub = hubObjects[currentHubIndex].GetComponent<HubBase>();
	}
}

public class MetroName
{
	/// <summary>
	/// Station names; each MetroName instance hands each of them out at most once.
	/// </summary>
	string[] namesDatabase = {"Halletts", "Ferrelview", "Belcourt", "Blakeslee", "Battle Mountain", "Willits", "Iberville", 
					 "Kingston Mines", "F.Mouth", "Kean", "Carolina Beach", "Rib Lake",
					 "Maple Bluff", "Thibodaux", "Ward", "Haverford", "Fort Morgan",
					 "Inola", "Kings Grant", "Hudson Bend", "Watts", "Atwater", "Mableton",
					 "Elbing", "Meadview", "Cullison", "Dallas City", "Irwin", "Taylors Falls",
					 "Dock Junction", "Glenwood", "Senoia", "Datil", "Island Park", 
					 "Ramtown", "Pillsbury", "Morgan", "Marlow", "Tappan", "San Clemente", 
					 "Houston Lake", "Essex Junction", "Camelo", "Shepherd", 
					 "Gordon Heights", "Woodside East", "Peever", "Fairfax", 
					 "RayKeep", "Valport", "Wilderose", "Dorhill", "Paradise Waters", 
					 "Willow Waters", "Yew Tree Shack", "Tree Sunnyside", "Rose Beeches", "Paradise Wayside" 
					,"Lazy Waters", "Corner Gables", "Daerim Arcotel", "Sunny Side"
	};

	private List<string> stationNames;

	public MetroName()
	{
		stationNames = new List<string>();
		
		foreach(string tName in namesDatabase)
		{
			stationNames.Add(tName);
		}
	}

	public string GetNewName()
	{
		// With no names left, this index goes unused and a random number from 0 to 9999 is
		// returned instead, which can repeat.
		int ran = UnityEngine.Random.Range(0, stationNames.Count);

		string _name = string.Empty;

		if(stationNames.Count == 0)
		{
			_name = UnityEngine.Random.Range(0,10000).ToString();
		}
		else
		{
			_name = stationNames[ran];
			stationNames.RemoveAt(ran);
		}

		return _name;
	}
}
