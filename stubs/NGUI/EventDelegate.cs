// Stand-in for NGUI's EventDelegate (NGUI is not available here): a call set up on a UI control (a target's method
// by name, or a callback); Execute makes it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }
	public EventDelegate(Callback call)
	{
		mCallback = call;
		if (call != null && call.Target is MonoBehaviour mb) { mTarget = mb; mMethodName = call.Method.Name; }
	}

	public bool Execute()
	{
		if (!ReferenceEquals(mTarget, null) && !string.IsNullOrEmpty(mMethodName))
		{
			if (mTarget == null) return false;
			MethodInfo mi = null;
			for (Type t = mTarget.GetType(); t != null && mi == null; t = t.BaseType)
				mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (mi == null) { Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()"); return false; }
			mi.Invoke(mTarget, null);
			return true;
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) if (del != null) del.Execute();
	}
}
