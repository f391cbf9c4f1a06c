// Stand-in for UnityEngine.Application, Debug, Resources and WWW (Unity is not available here).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		static string root;
		static string persistent;
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logCallback;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		/// <summary>
		/// Always true, whereas Unity's is false in edit mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		// Stand-in-only: whether Application.Quit was called.
		public static bool quitRequested { get; private set; }

		// The project's Assets folder: found above the running program, or set by the host.
		public static string dataPath
		{
			get
			{
				// Unity's dataPath is read-only. Here it is the Assets folder in the first folder
				// above the program that holds both Assets and Game.csproj, or else Assets under
				// the working folder.
				if (root == null)
				{
					for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null && root == null; dir = dir.Parent)
						if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
							root = Path.Combine(dir.FullName, "Assets");
					root = root ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
				}
				return root;
			}
			set { root = value; }
		}
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath
		{
			// Unity picks a folder for each platform and product; this is one fixed folder under
			// the system temp path.
			get { return persistent ?? (persistent = Path.Combine(Path.GetTempPath(), "game-persistent")); }
			set { persistent = value; }
		}

		public static void Quit() { quitRequested = true; }
		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		public static void LoadLevel(string name) { LoadLevel(name, 0); }
		/// <summary>
		/// Unity takes the build-settings scene at that index; here the name is only "Level" plus
		/// the index, and loading by name always records index 0.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel("Level" + index, index); }
		static void LoadLevel(string name, int index)
		{
			loadedLevelName = name;
			loadedLevel = index;
			Engine.pendingLevel = name;
			if (!Engine.inFrame) Engine.Step(0f);
		}
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			// Reports done at once, while Unity's operation finishes later.
			return new AsyncOperation { isDone = true };
		}

		public static void CaptureScreenshot(string fileName) { File.WriteAllBytes(fileName, Texture2D.BlankPng); }

		internal static void Reset()
		{
			quitRequested = false;
			loadedLevel = 0;
			loadedLevelName = "";
			logCallback = null;
			platform = RuntimePlatform.WindowsPlayer;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }
		public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.logCallback?.Invoke(text, "", type);
		}
	}

	public static class Resources
	{
		// Unity hands back the same asset for the same path.
		static readonly System.Collections.Generic.Dictionary<string, Object> loaded = new System.Collections.Generic.Dictionary<string, Object>();
		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				if (!loaded.TryGetValue(file, out Object asset) || !Object.IsAlive(asset)) loaded[file] = asset = LoadFile(file, systemTypeInstance);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
				{
					asset.name = Path.GetFileName(path);
					ObjectTree.resourcePaths.AddOrUpdate(asset, path);
					return asset;
				}
			}
			return null;
		}

		static Object LoadFile(string file, Type type)
		{
			switch (Path.GetExtension(file))
			{
				case ".prefab": return ObjectTree.LoadPrefab(File.ReadAllText(file));
				case ".asset": return ObjectTree.LoadAsset(File.ReadAllText(file));
				// Gives a blank 2×2 texture, not the picture in the file as Unity would.
				case ".png": return new Texture2D(2, 2);
				case ".shader": return new Shader();
				case ".txt": case ".bytes": case ".json": case ".xml": return new TextAsset(File.ReadAllBytes(file));
				default: return null;
			}
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}

	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7).TrimStart('/') : url;
			if (url.StartsWith("file://") && !Path.IsPathRooted(path)) path = "/" + path;
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else error = "File not found: " + path;
		}
		public bool isDone { get { return true; } }
		public byte[] bytes { get; }
		public string error { get; }
		public Texture2D texture { get { return bytes == null ? null : new Texture2D(2, 2); } }
		public void Dispose() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
