using System;
using System.IO;
using UnityEngine;

// Each test starts from an empty scene, fresh clocks and its own persistent data folder.
public abstract class EngineTest : IDisposable
{
	protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Engine.Reset();
		Directory.CreateDirectory(persistent);
		Application.persistentDataPath = persistent;
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
	}

	protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
}
