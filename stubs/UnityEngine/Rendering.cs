// Stand-in for Unity's rendering types (Unity is not available here): they keep what is set on
// them and draw nothing. Cameras convert between world, viewport and screen points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

	public class Camera : Behaviour
	{
		/// <summary>
		/// This stub defaults to orthographic, while a new Unity camera is perspective.
		/// </summary>
		public bool orthographic = true;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float? aspectSet;
		public float aspect { get { return aspectSet ?? (float)pixelWidth / pixelHeight; } set { aspectSet = value; } }
		// As in Unity, rendering a camera sends OnPreRender to the scripts on it first.
		public void Render() { SendMessage("OnPreRender", SendMessageOptions.DontRequireReceiver); }
		public void RenderWithShader(Shader shader, string replacementTag) { }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;
		/// <summary>
		/// The getter returns the shared material itself, so edits reach every renderer that shares
		/// it, while Unity's getter gives this renderer its own copy.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material((Shader)null)); } set { sharedMaterial = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public float GetFloat(string name) { return properties.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public Color GetColor(string name) { return properties.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public Texture GetTexture(string name) { return properties.TryGetValue(name, out object v) ? (Texture)v : null; }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, while Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalTexture(string propertyName, Texture tex) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		// A 1x1 transparent PNG: what the stand-in writes where Unity would encode a picture.
		internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipmap = true)
		{
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// This stub reads nothing, so the texture never holds pixels.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// Every call returns the same array, not a fresh one as in Unity, so changing it changes
		/// all later results.
		/// </summary>
		public byte[] EncodeToPNG() { return BlankPng; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public int depth;
		public RenderTextureFormat format;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			this.width = width; this.height = height; this.depth = depth; this.format = format;
		}
		/// <summary>
		/// Nothing is pooled in this stub: each call makes a new texture and ReleaseTemporary does
		/// nothing, while Unity reuses released ones.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { }
		public void Release() { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Sprite : Object { }

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling = true) { }
	}
}
