/*
 * Base component for 2D lights drawn on a quad through this object's MeshFilter and renderer.
 * Awake and OnEnable register the light with LightSystem2D, as a simple or full light by
 * isSimpleLight, and put it on the "Light" sorting layer. On Android they deactivate the object
 * instead. Subclasses fill texture_final in Render and create material_final before calling Draw
 * here, which sets the colour and shader parameters and builds the quad on first use. Clear, run
 * on disable and destroy, frees what they made.
 */
using System;
using UnityEngine;
[ExecuteInEditMode]
public class Light2DX : MonoBehaviour
{
	public Texture textureLight;
	/// <summary>
	/// Output of Render; bound as the main texture only for dynamic lights.
	/// </summary>
	protected RenderTexture texture_final;
	protected RenderTextureFormat renderTextureFormat;
	public bool isStatic;
	public bool isSimpleLight;
	public Color colorVolumetric = new Color(1f, 0.640625f, 0f, 1f);
	public float intensity = 1f;
	public int blurIterations;
	public float blurStep = 1f;
	public float fakeBloom;
	public float translucency;
	public float subtract;
	public float multiple = 1f;
	public float offsetZ;
	protected Material material_final;
	protected Material material_pass;
	protected Material material_blur;
	protected Mesh mesh;
	protected Matrix4x4 matrix;
	protected MeshFilter meshFilter;
	protected void OnEnable()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			base.gameObject.SetActive(false);
			return;
		}
		// A MeshFilter and a renderer are needed on this object; Draw puts the quad mesh into this
		// filter.
		this.meshFilter = base.GetComponent<MeshFilter>();
		base.renderer.sortingLayerName = "Light";
		if (!this.isSimpleLight)
		{
			LightSystem2D.AddLight(this);
		}
		else
		{
			LightSystem2D.AddLight_Simple(this);
		}
		// Draws at once, so the material and quad are set up as soon as the light is enabled.
		this.Draw(false);
	}
	protected void Awake()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			base.gameObject.SetActive(false);
			return;
		}
		this.meshFilter = base.GetComponent<MeshFilter>();
		base.renderer.sortingLayerName = "Light";
		if (!this.isSimpleLight)
		{
			LightSystem2D.AddLight(this);
		}
		else
		{
			LightSystem2D.AddLight_Simple(this);
		}
	}
	protected void OnDisable()
	{
		this.Clear();
	}
	protected void OnDestroy()
	{
		this.Clear();
	}
	/// <summary>
	/// The render texture is unbound if active before it is destroyed. Render and Draw create again
	/// what is destroyed here.
	/// </summary>
	protected void Clear()
	{
		if (this.texture_final)
		{
			if (RenderTexture.active == this.texture_final)
			{
				RenderTexture.active = null;
			}
			this.texture_final.Release();
			UnityEngine.Object.DestroyImmediate(this.texture_final, false);
		}
		UnityEngine.Object.DestroyImmediate(this.material_blur);
		UnityEngine.Object.DestroyImmediate(this.material_final);
		UnityEngine.Object.DestroyImmediate(this.material_pass);
		UnityEngine.Object.DestroyImmediate(this.mesh);
	}
	public virtual void Render(RenderTexture maska, Transform transform_m, float orthographic_size)
	{
	}
	public virtual void Draw(bool allIsStatic)
	{
		// Does nothing until a subclass has created material_final.
		if (!this.material_final)
		{
			return;
		}
		Color color = this.colorVolumetric;
		if (GameManager.currentTemperatureLevel > 0f)
		{
			// Raises the colour by a factor of 1 + level × 0.5, e.g. ×1.5 at level 1, then tints
			// it by the level's light colour.
			color = color * (1f + GameManager.currentTemperatureLevel * 0.5f) * GameManager.currentLevelLightColor;
		}
		// Volumetric alpha darkens the colour: alpha 0.5 lowers each channel by 0.5. The alpha
		// channel itself carries intensity to the shader.
		color.r = color.r - (1f - this.colorVolumetric.a);
		color.g = color.g - (1f - this.colorVolumetric.a);
		color.b = color.b - (1f - this.colorVolumetric.a);
		color.a = this.intensity;
		this.material_final.color = color;
		this.material_final.SetTexture("_Light", this.textureLight);
		// Clamped values are written back to the fields: multiple at least 1, subtract and
		// fakeBloom within 0..1.
		this.multiple = Mathf.Max(this.multiple, 1f);
		this.subtract = Mathf.Clamp01(this.subtract);
		if (!this.isStatic && !allIsStatic)
		{
			this.fakeBloom = Mathf.Clamp01(this.fakeBloom);
			// Sent inverted, so fakeBloom 0.2 becomes 0.8.
			this.material_final.SetFloat("_fake_bloom", 1f - this.fakeBloom);
			this.material_final.SetFloat("multiple", this.multiple);
			this.material_final.SetFloat("subtract", this.subtract);
			this.material_final.mainTexture = this.texture_final;
		}
		base.renderer.sharedMaterial = this.material_final;
		if (!this.mesh)
		{
			// The quad is built once from two triangles. Its corners are moved by (0.5, 0.5) so it
			// spans −0.5..0.5 around the object, with UVs from 0 to 1.
			Vector3[] vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f), new Vector3(1f, 0f, 0f) };
			Vector3 center = Vector2.Scale(Vector2.one * 0.5f, Vector2.one);
			for (int i = 0; i < vertices.Length; i++)
			{
				vertices[i] = vertices[i] - center;
			}
			Vector2[] uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
			int[] triangles = new int[] { 0, 1, 2, 2, 3, 0 };
			this.mesh = new Mesh()
			{
				vertices = vertices,
				uv = uvs,
				triangles = triangles
			};
			this.mesh.hideFlags = HideFlags.HideAndDontSave;
			this.meshFilter.sharedMesh = this.mesh;
		}
	}
	protected void OnDrawGizmos()
	{
		Gizmos.DrawIcon(base.transform.position, "2DLight", true);
	}
}
