// The start: does the engine's part only. It creates the boot scene and runs frames. The game
// manager's PlayMaker graph is scene data and not written; Graph below stands in for its states,
// each of which calls one method: read the headers, logo, title, main menu (moving on at "NEXT"),
// start or continue a game (STARTGAME), exit (EXIT), back on the title (RETURNTOTITLE). It prints
// the slot headers read and the log. Each line typed on standard input is a key name for Input
// (e.g. "Escape", "Y"), an InControl control pressed on the device (e.g. "Menu", "Action1"), or
// "click <object>" to click a button (e.g. "click start_button", "click Slot0", "click Play",
// "click Yes"). It ends when the game quits or input ends.
using System;
using System.Collections;
using System.Collections.Generic;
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
			Debug.Log("> " + name);
			if (name.StartsWith("click "))
			{
				GameObject target = GameObject.Find(name.Substring(6).Trim());
				if (target == null || !UICamera.Click(target)) Debug.Log("Nothing to click: " + name.Substring(6));
			}
			else if (Enum.TryParse(name, true, out InputControlType control))
			{
				InputManager.ActiveDevice.GetControl(control).SetPressed(true);
				Step();
				InputManager.ActiveDevice.GetControl(control).SetPressed(false);
			}
			else if (Enum.TryParse(name, true, out KeyCode key))
			{
				Input.SetKey(key, true);
				Step();
				Input.SetKey(key, false);
			}
			Run(0.5f);
		}
		Debug.Log((Application.quitRequested ? "Quit" : "Input ended") + " after " + Time.realtimeSinceStartup.ToString("0.0") + " s");
	}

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
