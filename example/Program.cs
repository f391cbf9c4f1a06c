// The start: does the engine's part only. It creates the boot scene, runs the title the way the
// game manager's PlayMaker graph would (the graph is scene data and not written: each of its states
// calls one method and waits for "NEXT"), prints the slot headers it read, then runs frames and
// passes the keys typed on standard input (one key name a line, e.g. "Escape" or "J"; an InControl
// control name such as "Menu" or "Action1" presses that control) to Input. It ends when the game
// quits or input ends. The log goes to standard output.
using System;
using System.Collections;
using InControl;
using UnityEngine;

static class Program
{
	const float Frame = 1f / 30f;

	static void Main()
	{
		BootScene boot = BootScene.Create();
		var fsm = boot.GM.FSM.Fsm;

		// Graph states: read the headers, the logo, the title, the main menu fade-in.
		var states = new Func<IEnumerator>[] { boot.TitleUI.Handle_Logo, boot.TitleUI.Handle_Title, boot.TitleUI.Handle_MainMenuFadeIn };
		boot.TM.Init();
		int state = -1;
		float start = Time.time;
		while (!Application.quitRequested && state < states.Length && Time.time - start < 30f)
		{
			if (fsm.sentEvents.Remove("NEXT"))
			{
				if (state == -1) PrintHeaders(boot);
				if (++state < states.Length) boot.TitleUI.StartCoroutine(states[state]());
			}
			Engine.Step(Frame);
		}
		Debug.Log("Main menu ready at " + Time.time.ToString("0.0") + " s");

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string name = line.Trim();
			if (Enum.TryParse(name, true, out InputControlType control))
			{
				InputManager.ActiveDevice.GetControl(control).SetPressed(true);
				Engine.Step(Frame);
				InputManager.ActiveDevice.GetControl(control).SetPressed(false);
			}
			else if (Enum.TryParse(name, true, out KeyCode key))
			{
				Input.SetKey(key, true);
				Engine.Step(Frame);
				Input.SetKey(key, false);
			}
			Engine.Run(0.5f, Frame);
		}
		Debug.Log("Ended at " + Time.time.ToString("0.0") + " s");
	}

	static void PrintHeaders(BootScene boot)
	{
		for (int i = 0; i < boot.Headers.Length; i++)
			Debug.Log("Slot " + i + ": " + boot.Headers[i].saveGameName.Replace("\n", " - "));
	}
}
