// Travel between hubs, the journal and the HUD's helpers: the metro map's hubs and links, the metro
// station the hub scenes hold, the journal's list entry and the floating text of the "Pickup" pool.
using System;
using PathologicalGames;
using UnityEngine;

public partial class BootScene
{
	// The hub scenes, each with a metro station; the first level is the start hub's.
	public static readonly string[] MetroScenes = { "Maintenance", "Station", "Terminal" };

	void BuildTravel()
	{
		// The player touches triggers as a kinematic body (its layer is set with the player's parts).
		GameObject player = Player.gameObject;
		if (player.GetComponent<Collider>() == null) player.AddComponent<BoxCollider>();
		if (player.GetComponent<Rigidbody>() == null) player.AddComponent<Rigidbody>().isKinematic = true;

		// Two fixed hubs beside the random start hub, linked 00-02 and 01-02.
		Hub("HubBase 01", "Station", "Halden", new Vector3(300f, 0f, 0f));
		Hub("HubBase 02", "Terminal", "Norvik", new Vector3(150f, -200f, 0f));
		foreach (GameObject hub in LM.hubObjects) HubUI(hub.GetComponent<HubBase>());
		Link(0, 2);
		Link(1, 2);
		OnClick(UI.ui_LevelMap.closeButton, UI.Hide_LevelMap);

		// The journal opens closed; each log is listed with a clickable label.
		UI.ui_Journal.journalBase.gameObject.SetActive(false);
		UI.ui_Journal.journalLogItem = Prefab("JournalLogItem", "JournalLogItem:UILabel+JournalItemCtrl+BoxCollider").transform;

		// The floating text: a text mesh whose colour a tween fades.
		var text = new GameObject("InGameText", typeof(tk2dTextMesh), typeof(dfTweenColor), typeof(dfTweenGroup));
		text.SetActive(false);
		var fade = text.GetComponent<dfTweenColor>();
		fade.Target = new dfComponentMemberInfo { Component = text.GetComponent<tk2dTextMesh>(), MemberName = "color" };
		text.GetComponent<dfTweenGroup>().Tweens.Add(fade);
		text.AddComponent<InGameText>();
		Engine.MakePrefab(text);
		text.SetActive(true);
		Managers.transform.Find("Pools/Pickup").GetComponent<SpawnPool>().CreatePrefabPool(new PrefabPool(text.transform));

		Managers.AddComponent<MetroStationLoader>();
	}

	void Hub(string name, string scene, string hubName, Vector3 mapPosition)
	{
		HubBase hub = Node(LM.transform, name).AddComponent<HubBase>();
		hub.isRandomLevel = false;
		hub.hubSceneName = scene;
		hub.hubDataName = scene + ".dat";
		hub.hubName = hubName;
		hub.hubUI = Node(LM.hubUIParent, name.Replace("HubBase", "HubUI"));
		hub.hubUI.transform.localPosition = mapPosition;
		hub.hubUI.AddComponent<HubBaseUI>().hubBaseParent = hub.gameObject;
		LM.hubObjects.Add(hub.gameObject);
		LM.numberOfHubBase++;
	}

	// A hub's button on the map: name, cover shown on hover, pulsing indicators; a click asks to go.
	void HubUI(HubBase hub)
	{
		HubBaseUI ui = hub.hubUI.GetComponent<HubBaseUI>();
		Parts(hub.hubUI.transform, "{activeHubIndicator,currentHubIndicator}:UISprite+dfTweenVector3 cover:UISprite hubName:UILabel");
		Wire(ui, null, "activeHubIndicator", "currentHubIndicator", "cover", "hubName");
		ui.cover.gameObject.SetActive(false);
		AddCollider(hub.hubUI);
		hub.hubUI.AddComponent<UIButton>().onClick.Add(new EventDelegate(ui.Handle_Click));
	}

	// A link on the map: a spline of three control points between two hubs' buttons.
	void Link(int from, int to)
	{
		HubBase a = LM.hubObjects[from].GetComponent<HubBase>(), b = LM.hubObjects[to].GetComponent<HubBase>();
		GameObject go = Node(LM.hubUIParent, $"Link {from:D2}-{to:D2}");
		LinkBase link = go.AddComponent<LinkBase>();
		link.startTransform = a.hubUI.transform;
		link.endTransform = b.hubUI.transform;
		link.spline = Parts(go.transform, "Spline:CurvySpline+SplinePathMeshBuilder+MeshRenderer Spline/CP{0-2}:CurvySplineSegment").GetComponent<CurvySpline>();
		for (int i = 0; i < 3; i++)
			link.spline.ControlPoints[i].Position = Vector3.Lerp(link.startTransform.position, link.endTransform.position, i / 2f);
		LM.linkObjects.Add(go);
		a.hubLinkTransform.Add(b.transform);
		b.hubLinkTransform.Add(a.transform);
	}

	/// <summary>
	/// What a hub scene with a metro holds besides its data file: the tube with its gate, the metro
	/// car (off to the west until called) with its doors and front trigger, the trigger on the
	/// platform that calls it, the one down the tunnel that loads the next hub, the control machine
	/// and the DummyPoint a departure saves the player at.
	/// </summary>
	public class MetroStationLoader : MonoBehaviour
	{
		void OnLevelWasLoaded(int level)
		{
			if (Array.IndexOf(MetroScenes, Application.loadedLevelName) < 0) return;
			GameObject station = new GameObject("MetroStation");
			station.SetActive(false);
			Transform at = station.transform;
			Parts(at, "Tube:Tube DummyPoint:DummyPoint TubeGate:TubeGate TubeGate/{Door1,Door2} Metro:Metro+BoxCollider+Rigidbody " +
				"Metro/FrontTrigger:BoxCollider Metro/{DoorA,DoorB}:MetroDoor+NavmeshCut Metro/{DoorA,DoorB}/{Leaf1,Leaf2} Metro/NavObstacles " +
				"MetroControl:EventHandler_Metro+tk2dSprite+BoxCollider+dfTweenColor+dfTweenColor " +
				"MetroCall:MetroTrigger+BoxCollider MetroDepart:MetroTrigger+BoxCollider");
			TubeGate gate = at.Find("TubeGate").GetComponent<TubeGate>();
			gate.transform.position = new Vector3(0f, 0f, 3f);
			gate.door1 = gate.transform.Find("Door1").gameObject;
			gate.door2 = gate.transform.Find("Door2").gameObject;
			gate.doorTweenEnd = 1.5f;

			Metro metro = at.Find("Metro").GetComponent<Metro>();
			metro.transform.position = new Vector3(-67f, 0f, 0f);
			Trigger(metro, new Vector3(12f, 2f, 4f));
			metro.GetComponent<Rigidbody>().isKinematic = true;
			Trigger(metro.transform.Find("FrontTrigger"), Vector3.one).transform.localPosition = new Vector3(6f, 0f, 0f);
			foreach (string name in new[] { "DoorA", "DoorB" })
			{
				MetroDoor door = metro.transform.Find(name).GetComponent<MetroDoor>();
				door.transform.localPosition = new Vector3(name == "DoorA" ? -3f : 3f, 0f, 2f);
				door.door1 = door.transform.Find("Leaf1").gameObject;
				door.door2 = door.transform.Find("Leaf2").gameObject;
				door.doorTweenEnd = 1f;
				door.navMeshObs = door.GetComponent<Pathfinding.NavmeshCut>();
			}
			metro.navObsBase = metro.transform.Find("NavObstacles").gameObject;

			EventHandler_Metro control = at.Find("MetroControl").GetComponent<EventHandler_Metro>();
			control.transform.position = new Vector3(3f, 0f, 6f);
			control.controlSprite = control.GetComponent<tk2dSprite>();
			dfTweenColor[] tweens = control.GetComponents<dfTweenColor>();
			control.env_Switch_TweenOn = tweens[0];
			control.env_Switch_TweenOff = tweens[1];
			// The player uses the control on the Event layer once the car has come (Metro.PerformArrive switches it on).
			control.gameObject.layer = LayerMask.NameToLayer("Event");
			control.GetComponent<BoxCollider>().enabled = false;
			metro.eventHandler = control;

			Trigger(at.Find("MetroCall"), new Vector3(2f, 2f, 2f)).transform.position = new Vector3(0f, 0f, 6f);
			Trigger(at.Find("MetroDepart"), new Vector3(1f, 2f, 4f)).transform.position = new Vector3(30f, 0f, 0f);
			at.Find("MetroDepart").GetComponent<MetroTrigger>().isEventDriven = true;
			station.SetActive(true);
		}

		static BoxCollider Trigger(Component on, Vector3 size)
		{
			BoxCollider box = on.GetComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			return box;
		}
	}
}
