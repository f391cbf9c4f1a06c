// Stand-in for PlayMaker's FsmVariables and variable types (PlayMaker is not available here): named variables that hold their values, created on first request; globals are static.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class NamedVariable
	{
		[SerializeField] string name = "";
		public string Name { get { return name; } set { name = value; } }
	}

	[Serializable] public class FsmObject : NamedVariable { public UnityEngine.Object Value; }
	[Serializable] public class FsmGameObject : NamedVariable { public GameObject Value; }
	[Serializable] public class FsmString : NamedVariable { public string Value = ""; }
	[Serializable] public class FsmFloat : NamedVariable { public float Value; }
	[Serializable] public class FsmBool : NamedVariable { public bool Value; }

	[Serializable]
	public class FsmVariables
	{
		/// <summary>
		/// Globals here live only in this static object for the life of the process; PlayMaker
		/// loads them from its PlayMakerGlobals asset.
		/// </summary>
		static FsmVariables globals = new FsmVariables();
		public static FsmVariables GlobalVariables { get { return globals; } }

		public List<FsmObject> objectVariables = new List<FsmObject>();
		public List<FsmGameObject> gameObjectVariables = new List<FsmGameObject>();
		public List<FsmString> stringVariables = new List<FsmString>();
		public List<FsmFloat> floatVariables = new List<FsmFloat>();
		public List<FsmBool> boolVariables = new List<FsmBool>();

		public FsmObject GetFsmObject(string name) { return Get(objectVariables, name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get(gameObjectVariables, name); }
		public FsmString GetFsmString(string name) { return Get(stringVariables, name); }
		public FsmFloat GetFsmFloat(string name) { return Get(floatVariables, name); }
		public FsmBool GetFsmBool(string name) { return Get(boolVariables, name); }

		static T Get<T>(List<T> list, string name) where T : NamedVariable, new()
		{
			T found = list.Find(v => v.Name == name);
			if (found == null) list.Add(found = new T { Name = name });
			return found;
		}
	}
}
