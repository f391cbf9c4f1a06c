// Stand-in for the GameAnalytics SDK's GA, GA_API and GA_Design (GameAnalytics is not available here):
// design events are recorded in GA.SentEvents instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public class GA : MonoBehaviour
{
	public static readonly GA_API API = new GA_API();

	// Stand-in-only: what was sent, in order, for the host to read (and clear).
	public static readonly List<GA_DesignEvent> SentEvents = new List<GA_DesignEvent>();
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
}

public class GA_Design
{
	public void NewEvent(string eventName, float eventValue) { Send(eventName, eventValue, null); }
	public void NewEvent(string eventName, Vector3 trackPosition) { Send(eventName, null, trackPosition); }
	public void NewEvent(string eventName, float eventValue, Vector3 trackPosition) { Send(eventName, eventValue, trackPosition); }

	static void Send(string eventName, float? eventValue, Vector3? trackPosition)
	{
		GA.SentEvents.Add(new GA_DesignEvent { eventName = eventName, eventValue = eventValue, trackPosition = trackPosition });
	}
}

// Stand-in-only: one recorded design event.
public class GA_DesignEvent
{
	public string eventName;
	public float? eventValue;
	public Vector3? trackPosition;
}
