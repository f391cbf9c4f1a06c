// The start: does the engine's part only. It creates the boot scene and runs frames. The game
// manager's PlayMaker graph is scene data and not written; Graph below stands in for its states,
// each of which calls one method: read the headers, logo, title, main menu (moving on at "NEXT"),
// start or continue a game (STARTGAME), exit (EXIT), back on the title (RETURNTOTITLE). It prints
// the slot headers read and the log. Each line typed on standard input is a key name for Input
// (e.g. "Escape", "Y"), an InControl control pressed on the device (e.g. "Menu", "Action1"), an
// input button ("Attack", "Quick"), each optionally followed by a value and by seconds to hold it
// (e.g. "LeftStickX -1 2", "LeftStickUp 1.5", "Attack 1"), several joined by "+" held together (e.g.
// "Action3 + LeftStickRight 1" drags what is in front); "mouse <x> <y>" to move the mouse (0 to 1
// across the screen from the bottom left), off the widget it hovered; "click <object>", "doubleclick
// <object>" or "rightclick <object>" on a button or an item slot, by name or by the title the slot
// shows, also inside the window or slot named before a "/" (e.g. "click start_button", "click Slot0",
// "click Play", "click Yes", "doubleclick Stun gun", "rightclick Container/Copper wire", "click
// Stock/Craft"); "drag <object> <object>" from one onto the other (e.g. "drag Container/Medkit
// Tactical/Empty"); or "wait <seconds>". The stage manager's graph is played by the boot scene; after
// each line the start prints the state it entered and the sounds played. It ends when the game quits
// or input ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using InControl;
using UnityEngine;

static class Program
{
	const float Frame = 1f / 30f;
	static BootScene boot;
	static readonly Queue<Action> title = new Queue<Action>();

	static void Main()
	{
		boot = BootScene.Create();
		TitleUIManager ui = boot.TitleUI;
		title.Enqueue(() => { PrintHeaders(); Start(ui.Handle_Logo()); });
		title.Enqueue(() => Start(ui.Handle_Title()));
		title.Enqueue(() => Start(ui.Handle_MainMenuFadeIn()));
		title.Enqueue(() => Debug.Log("Main menu ready at " + Time.time.ToString("0.0") + " s"));
		boot.TM.Init();
		Run(10f);

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string name = line.Trim();
			string[] words = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string state = boot.SM.FSM.ActiveStateName;
			int sounds = MasterAudio.playedSounds.Count;
			Debug.Log("> " + name);
			if (words.Length > 1 && Array.IndexOf(Pointer, words[0]) >= 0)
			{
				string what = name.Substring(words[0].Length).Trim();
				if (!Point(words[0], what)) Debug.Log("Nothing to " + words[0] + ": " + what);
			}
			else if (words.Length > 0 && !(words[0] == "mouse" ? Mouse(words) : words[0] == "wait" ? Wait(words) : Press(name)))
				Debug.Log("Unknown input: " + name);
			Run(0.5f);
			if (boot.SM.FSM.ActiveStateName != state) Debug.Log("Stage: " + boot.SM.FSM.ActiveStateName);
			var played = MasterAudio.playedSounds.Skip(sounds).GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
			if (played.Any()) Debug.Log("Sounds: " + string.Join(", ", played));
		}
		Debug.Log((Application.quitRequested ? "Quit" : "Input ended") + " after " + Time.realtimeSinceStartup.ToString("0.0") + " s");
	}

	// "<key, control or button> [value] [seconds]": pressed at the value (1 if none) for the seconds (one
	// frame if none). LeftStickLeft, LeftStickRight, LeftStickUp and LeftStickDown push the stick one way.
	// Several joined by "+" are held together, for the longest of their seconds ("Action3 + LeftStickRight 1").
	static bool Press(string line)
	{
		var controls = new List<Action<bool>>();
		float seconds = 0f;
		foreach (string part in line.Split('+'))
		{
			if (!Control(part.Split(' ', StringSplitOptions.RemoveEmptyEntries), out Action<bool> set, out float time)) return false;
			controls.Add(set);
			seconds = Math.Max(seconds, time);
		}
		controls.ForEach(set => set(true));
		float end = Time.realtimeSinceStartup + seconds;
		do Step(); while (!Application.quitRequested && Time.realtimeSinceStartup < end);
		controls.ForEach(set => set(false));
		return true;
	}

	static bool Control(string[] words, out Action<bool> set, out float seconds)
	{
		set = null;
		seconds = 0f;
		if (words.Length == 0) return false;
		float[] numbers = new float[words.Length - 1];
		for (int i = 1; i < words.Length; i++)
			if (!Number(words[i], out numbers[i - 1])) return false;
		string name = words[0];
		float value = numbers.Length > 1 ? numbers[0] : 1f;
		seconds = numbers.Length > 0 ? numbers[^1] : 0f;
		if (Enum.TryParse(name, true, out StickDirection direction))
		{
			name = direction <= StickDirection.LeftStickRight ? "LeftStickX" : "LeftStickY";
			value *= direction == StickDirection.LeftStickLeft || direction == StickDirection.LeftStickDown ? -1f : 1f;
		}
		if (Enum.TryParse(name, true, out InputControlType control))
			set = on => InputManager.ActiveDevice.GetControl(control).SetValue(on ? value : 0f);
		else if (Enum.TryParse(name, true, out KeyCode key)) set = on => Input.SetKey(key, on);
		else if (Array.IndexOf(Buttons, name) >= 0) set = on => Input.SetButton(name, on);
		return set != null;
	}

	// "wait <seconds>": the game runs on with no input.
	static bool Wait(string[] words)
	{
		if (words.Length != 2 || !Number(words[1], out float seconds)) return false;
		Run(seconds);
		return true;
	}

	// "click", "doubleclick" or "rightclick" <object> (the right button is NGUI's touch -2), or "drag <object> <object>":
	// pressed on the first and released on the second (the names split at the first space where both are found).
	static bool Point(string how, string what)
	{
		if (how != "drag")
		{
			GameObject go = Named(what);
			return go != null && (how == "doubleclick" ? UICamera.DoubleClick(go) : UICamera.Click(go, how == "rightclick" ? 1 : 0));
		}
		for (int i = what.IndexOf(' '); i > 0; i = what.IndexOf(' ', i + 1))
		{
			GameObject source = Named(what.Substring(0, i)), target = Named(what.Substring(i + 1));
			if (source != null && target != null) return UICamera.Drag(source, null, target);
		}
		return false;
	}

	// An active object by its name or path, or an item slot by the title it shows (a slot is clicked by what
	// it shows); "<a>/<b>" is also b found inside a, e.g. "Container/Metal scrap" or "Stock/Craft".
	static GameObject Named(string what, Transform under = null)
	{
		GameObject go = under == null ? GameObject.Find(what) : under.GetComponentsInChildren<Transform>().Select(t => t.Find(what))
			.FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
		go ??= (under == null ? UnityEngine.Object.FindObjectsOfType<ItemCtrl>() : under.GetComponentsInChildren<ItemCtrl>())
			.FirstOrDefault(s => s.title == what && s.gameObject.activeInHierarchy)?.gameObject;
		for (int i = what.IndexOf('/'); go == null && i > 0; i = what.IndexOf('/', i + 1))
		{
			GameObject scope = Named(what.Substring(0, i), under);
			if (scope != null) go = Named(what.Substring(i + 1), scope.transform);
		}
		return go;
	}

	// "mouse <x> <y>": the mouse at a place on the screen, 0 to 1 each way from the bottom left. It leaves the
	// widget it hovered, which is hovered no more.
	static bool Mouse(string[] words)
	{
		if (words.Length != 3 || !Number(words[1], out float x) || !Number(words[2], out float y)) return false;
		Input.mousePosition = new Vector3(Screen.width * x, Screen.height * y, 0f);
		if (UICamera.hoveredObject != null) UICamera.Hover(UICamera.hoveredObject, false);
		return true;
	}

	static bool Number(string word, out float value) { return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value); }

	// The input manager's buttons, the lines that play the mouse on objects, and InControl's one-way stick controls.
	static readonly string[] Buttons = { "Attack", "Quick" };
	static readonly string[] Pointer = { "click", "doubleclick", "rightclick", "drag" };
	enum StickDirection { LeftStickLeft, LeftStickRight, LeftStickUp, LeftStickDown }

	static void Step()
	{
		Engine.Step(Frame);
		var events = boot.GM.FSM.Fsm.sentEvents;
		while (events.Count > 0)
		{
			string e = events[0];
			events.RemoveAt(0);
			Graph(e);
		}
	}

	// Runs at least the given time, and on while the title, a fade or a level load is still playing.
	static void Run(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (!Application.quitRequested && (Time.realtimeSinceStartup < end || Busy() && Time.realtimeSinceStartup < end + 30f))
			Step();
	}

	static bool Busy()
	{
		UI_Control ui = boot.UI;
		return title.Count > 0 || ui.loadingLogo.gameObject.activeSelf || ui.TweenFadeOut.IsPlaying || ui.TweenFadeIn.IsPlaying;
	}

	static void Graph(string e)
	{
		switch (e)
		{
			case "NEXT": if (title.Count > 0) title.Dequeue()(); break;
			case "STARTGAME": Start(boot.TM.StartGame()); break;
			case "EXIT": Start(boot.TM.ExitGame()); break;
			case "RETURNTOTITLE":
				boot.TitleUI.Reset();
				title.Enqueue(() => { PrintHeaders(); Start(boot.TitleUI.Handle_MainMenuFadeIn()); });
				title.Enqueue(() => Debug.Log("Main menu ready"));
				boot.TM.Init();
				break;
		}
	}

	static void Start(IEnumerator routine) { boot.TM.StartCoroutine(routine); }

	static void PrintHeaders()
	{
		for (int i = 0; i < boot.Headers.Length; i++)
			Debug.Log("Slot " + i + ": " + boot.Headers[i].saveGameName.Replace("\n", " - "));
	}
}
