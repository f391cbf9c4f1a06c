// The start: does the engine's part only. It creates the objects the scene would hold, runs
// frames, passes the keys typed on standard input (one key name a line, e.g. "Escape" or "J") to
// Input, and ends when the game quits or input ends. The log goes to standard output.
using System;
using UnityEngine;

static class Program
{
	const float Frame = 1f / 30f;

	static void Main()
	{
		var manager = new GameObject("BaseManager");
		manager.AddComponent<BaseManager>();
		var thrown = new GameObject("Thrown");
		thrown.AddComponent<ThrowBase>().timeTillDestroy = 1f;
		Engine.Run(2f, Frame);
		Debug.Log("Thrown object " + (thrown == null ? "destroyed" : "still there") + " after " + Time.time.ToString("0.0") + " s");

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (Enum.TryParse(line.Trim(), true, out KeyCode key))
			{
				Input.SetKey(key, true);
				Engine.Step(Frame);
				Input.SetKey(key, false);
			}
			Engine.Run(0.5f, Frame);
		}
		Debug.Log("Ended at " + Time.time.ToString("0.0") + " s");
	}
}
