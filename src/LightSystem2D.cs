/*
 * Runs a 2D lighting pipeline from the camera it sits on. Lights are kept in two static lists,
 * filled through AddLight and AddLight_Simple and shared by every instance. Init sizes three
 * render textures and points the mask, light and perception cameras at them. Before each frame the
 * perception camera renders first. Off Android, the mask camera then renders occluders, each
 * registered light renders from that mask and is drawn, and the light camera gathers the result
 * into texture_shadow, which is published to shaders as _Lighting. Clear frees the textures and
 * blur material when the component is disabled or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Light 2D/Light System")] 
public class LightSystem2D : MonoBehaviour {

	/// <summary>
	/// Passed to each light's Draw, where PointLight2D uses it to force its static shader variants.
	/// </summary>
	public bool isStatic;
	public RenderTexture texture_mask;
	public RenderTexture texture_shadow;
	public RenderTexture texture_perception;
	public Texture shadowTexture;
    /// <summary>
    /// Height in pixels of the mask texture; its width is this times the camera aspect. Init
    /// overwrites it with 1024 on Android.
    /// </summary>
    public int resolution = 1024;
    public float size = 4;
    /// <summary>
    /// Added to the camera's orthographic size for the mask camera, so occluders up to this far
    /// outside the view still reach the mask.
    /// </summary>
    public float distance = 10;
	/// <summary>
	/// Right shift on the mask size for the blur buffers: 1 halves each side, 0 keeps full size.
	/// </summary>
	public int fastBlur = 1;
    public int blurIterations = 1;
    /// <summary>
    /// Growth of the tap offset for each blur iteration after the first; see RenderLights.
    /// </summary>
    public float blurStep = 1;
    public LayerMask wallCastShadowsLayers = -1;
    public LayerMask objectCastShadowsLayers = -1;
    public LayerMask forceNoShadowLayers = -1;
	public LayerMask lightLayers = -1;
    public bool useShadow = true;
    public Color shadowColor = Color.black;
    /// <summary>
    /// Scale of texture_shadow against the camera's pixel size.
    /// </summary>
    public float shadowQuality = 1;
    public Vector2 tiling = Vector2.one;
    public Vector2 offset = Vector2.zero;
    public float offsetShadow = 1;
	private Material blur_material;
    public Camera mask_camera;
	public Camera light_camera;
	public Camera perception_camera;
    private Shader objectReplacementShader;
	/// <summary>
	/// Static, so every LightSystem2D instance shares these lights. Entries can become destroyed
	/// objects until RenderLights removes them.
	/// </summary>
	static List<Light2DX> lights;
	/// <summary>
	/// Rendered against the mask while it holds walls only, before object occluders are added, and
	/// never blurred.
	/// </summary>
	static List<Light2DX> lights_simple;
	/// <summary>
	/// Creates the list on first use and ignores a light already present, so registering twice
	/// still adds it once.
	/// </summary>
	public static void AddLight(Light2DX light){
		if(lights == null)
			lights = new List<Light2DX>();
		if(lights.Contains(light))
			return;
		lights.Add(light);
	}	
	public static void AddLight_Simple(Light2DX light){
		if(lights_simple == null)
			lights_simple = new List<Light2DX>();
		if(lights_simple.Contains(light))
			return;
		lights_simple.Add(light);
	}
	/// <summary>
	/// Returns null only when no light was ever added; an index outside the list throws from the
	/// List indexer.
	/// </summary>
	public static Light2DX Light(int i){
		if(lights == null)
		return null;
		return lights[i];
	}
	/// <summary>
	/// The count can include destroyed lights until the next RenderLights prunes them.
	/// </summary>
	public static int NumberLight{get{
		if(lights == null)
			return 0;
		return lights.Count;
	}}

    /// <summary>
    /// Awake and OnEnable both call Init; on the second call UpdateTexture keeps textures whose
    /// size has not changed.
    /// </summary>
    void Awake()
    {
		Init ();
		UpdateRender();
    }

    void OnEnable()
    {
		Init ();
		UpdateRender();
    }

    /// <summary>
    /// The Android branch creates no mask texture and leaves the mask camera alone, because
    /// UpdateRender skips RenderLights there.
    /// </summary>
    void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            resolution = 1024;
            fastBlur = 0;
            blurIterations = 0;
            blurStep = 0;
            // For example, a 1920x1080 camera with shadowQuality 0.5 gives a 960x540 shadow
            // texture.
            UpdateTexture(ref texture_shadow, (int)(camera.pixelWidth * shadowQuality), (int)(camera.pixelHeight * shadowQuality), RenderTextureFormat.ARGB32);
            texture_shadow.wrapMode = TextureWrapMode.Clamp;
			light_camera.aspect = this.camera.aspect;
			light_camera.cullingMask = (int)lightLayers;
			light_camera.targetTexture = texture_shadow;
        }
        else
        {
            objectReplacementShader = Resources.Load("AlphaForObject", typeof(Shader)) as Shader;
			// For example, resolution 1024 and a 16:9 aspect give 1820x1024, since 1024 * 1.7778
			// truncates to 1820.
			UpdateTexture (ref texture_mask, (int)(resolution * this.camera.aspect), resolution, RenderTextureFormat.ARGB32);
            UpdateTexture(ref texture_shadow, (int)(camera.pixelWidth*shadowQuality), (int)(camera.pixelHeight*shadowQuality), RenderTextureFormat.ARGB32);
			mask_camera.aspect = this.camera.aspect;
            mask_camera.cullingMask = (int)wallCastShadowsLayers;
            // For example, a camera size of 5 with distance 10 gives the mask camera a size of 15.
            mask_camera.orthographicSize = this.camera.orthographicSize + distance;
			mask_camera.targetTexture = texture_mask;
            texture_shadow.wrapMode = TextureWrapMode.Clamp;
			light_camera.aspect = this.camera.aspect;
			light_camera.cullingMask = (int)lightLayers;
			light_camera.targetTexture = texture_shadow;
        }
		// Half the camera's pixel size, so 1920x1080 gives 960x540.
		UpdateTexture (ref texture_perception, (int)(camera.pixelWidth/2f), (int)(camera.pixelHeight/2f), RenderTextureFormat.ARGB32);
		perception_camera.aspect = this.camera.aspect;
		perception_camera.targetTexture = texture_perception;
		Shader.SetGlobalTexture("_Perception", texture_perception);
    }

    /// <summary>
    /// Clamps each side to 64..8048, so 40x3000 becomes 64x3000. A new texture is made only when
    /// none exists or its size differs, and it is written back through ref into the caller's field.
    /// </summary>
    void UpdateTexture(ref RenderTexture tex, int w, int h, RenderTextureFormat texture_format)
    {
        w = Mathf.Clamp(w, 64, 8048);
        h = Mathf.Clamp(h, 64, 8048);
        if (!tex || tex.height != h || tex.width != w)
        {
            if (tex)
            {
                // The active target is unset first so a texture still bound for rendering is not
                // destroyed.
                if (tex == RenderTexture.active)
                    RenderTexture.active = null;
                tex.Release();
                DestroyImmediate(tex, false);
            }
            tex = new RenderTexture(w, h, 0, texture_format);
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.hideFlags = HideFlags.HideAndDontSave;
        }
    }

    /// <summary>
    /// Each check skips a texture never created, such as the mask on Android.
    /// </summary>
    void Clear()
    {
		if(texture_mask)
		{
			if (texture_mask == RenderTexture.active)
                    RenderTexture.active = null;
			texture_mask.Release();
            DestroyImmediate(texture_mask, false);
		}
		if (texture_shadow)
        {
			if (texture_shadow == RenderTexture.active)
                    RenderTexture.active = null;
			texture_shadow.Release();
			DestroyImmediate(texture_shadow, false);
		}
		if (texture_perception)
		{
			if (texture_perception == RenderTexture.active)
				RenderTexture.active = null;
			texture_perception.Release();
			DestroyImmediate(texture_perception, false);
		}
		DestroyImmediate(blur_material);
    }

    void OnDisable()
    {
        Clear();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Runs each frame before this camera renders, so _Lighting and _Perception are current for
    /// that frame.
    /// </summary>
    void OnPreRender()
    {
        UpdateRender();
    }

    /// <summary>
    /// The light camera renders last because it collects what the lights drew during RenderLights.
    /// </summary>
    void UpdateRender()
    {
		perception_camera.Render();
		if (Application.platform != RuntimePlatform.Android){
            RenderLights();
		}
		light_camera.Render();
        Shader.SetGlobalTexture("_Lighting", texture_shadow);
        RenderTexture.active = null;
    }

	void RenderLights(){
		// Clearing to a color drops last frame's occluders; this first pass renders walls only.
		mask_camera.clearFlags = CameraClearFlags.Color;
        mask_camera.cullingMask = (int)wallCastShadowsLayers;
		
		mask_camera.Render();
		
		if(lights_simple!=null){
			// Destroyed lights, which == reports as null, drop out of the list here.
			lights_simple.RemoveAll(l => l == null);
			foreach(var light in lights_simple){
				light.Render(texture_mask, transform, mask_camera.orthographicSize);
			}
			// Simple lights are drawn right after rendering, before object occluders enter the
			// mask.
			DrawLights_Simple();
		}
		if(lights == null)
			return;
		// Without clearing, objects are added on top of the walls already in the mask.
		mask_camera.clearFlags = CameraClearFlags.Nothing;
        mask_camera.cullingMask = (int)objectCastShadowsLayers;
        // Objects render with the AlphaForObject shader loaded in Init, matched by their
        // RenderType tag.
        mask_camera.RenderWithShader(objectReplacementShader, "RenderType");
        // Layers in forceNoShadowLayers then render normally over the mask.
        mask_camera.cullingMask = (int)forceNoShadowLayers;
        mask_camera.Render();

        if (!blur_material)
        {
            blur_material = new Material(Shader.Find("LightRender/BlurLight"));
            blur_material.hideFlags = HideFlags.HideAndDontSave;
        }
		lights.RemoveAll(l => l == null);
		
		// For example, a 1820x1024 mask with fastBlur 1 blurs at 910x512. The first pass taps at
		// ±0.5 texels; with blurStep 1, iteration 1 taps at ±1.5 and iteration 2 at ±2.5. Each
		// pass releases the temporary it read.
		if(blurIterations > 0){
			int w = texture_mask.width >> fastBlur;
            int h = texture_mask.height >> fastBlur;
            RenderTexture tmp = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.ARGB32);
            tmp.wrapMode = TextureWrapMode.Clamp;
            float duv = 0.5f;

            Graphics.BlitMultiTap(texture_mask, tmp, blur_material, new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv));
            for (int i = 1; i < blurIterations; i++)
            {
                duv = 0.5f + i * blurStep;
                RenderTexture tmp2 = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.ARGB32);
                tmp2.wrapMode = TextureWrapMode.Clamp;
                Graphics.BlitMultiTap(tmp, tmp2, blur_material, new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv));
                RenderTexture.ReleaseTemporary(tmp);
                tmp = tmp2;
            }
			
			// Lights read the blurred copy, which is released right after this loop, so each light
			// must use it inside Render.
			foreach(var light in lights){
				light.Render(tmp, transform, mask_camera.orthographicSize);
			}
			
			if(RenderTexture.active == tmp){
				RenderTexture.active = null;
			}
            RenderTexture.ReleaseTemporary(tmp);
		}
		else{
			// With no blur iterations, lights read the unblurred mask.
			foreach(var light in lights){
				light.Render(texture_mask, transform, mask_camera.orthographicSize);
			}
		}

		DrawLights();
	}
	
	/// <summary>
	/// Destroyed lights and lights inactive in the hierarchy are skipped.
	/// </summary>
	void DrawLights(){
		if(lights == null)
			return;
		foreach(var light in lights){
			if (light != null && light.gameObject.activeInHierarchy)
				light.Draw(isStatic);
		}
	}
	
	void DrawLights_Simple(){
		if(lights_simple == null)
			return;
		foreach(var light in lights_simple){
			if (light != null && light.gameObject.activeInHierarchy)
				light.Draw(isStatic);
		}
	}

    /// <summary>
    /// Corners at ±1, scaled by the mask camera's half width and half height, outline the area the
    /// mask covers.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        if (camera)
        {
            Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(mask_camera.orthographicSize * mask_camera.aspect, mask_camera.orthographicSize));
            Gizmos.DrawLine(new Vector3(1, 1), new Vector3(1, -1));
            Gizmos.DrawLine(new Vector3(1, 1), new Vector3(-1, 1));
            Gizmos.DrawLine(new Vector3(-1, -1), new Vector3(1, -1));
            Gizmos.DrawLine(new Vector3(-1, -1), new Vector3(-1, 1));
        }
    }
    /// <summary>
    /// Each factory makes a new GameObject at pos with the matching component; CreateSpotLight
    /// differs from CreatePointLight only by setting isSpot.
    /// </summary>
    public static PointLight2D CreatePointLight(Vector3 pos)
    {
		GameObject lightGO = new GameObject("Point Light 2D");
		lightGO.transform.position = pos;
		var light = lightGO.AddComponent<PointLight2D>();
		return light;
    }
	
	public static PointLight2D CreateSpotLight(Vector3 pos)
    {
		GameObject lightGO = new GameObject("Spot Light 2D");
		lightGO.transform.position = pos;
		var light = lightGO.AddComponent<PointLight2D>();
		light.isSpot = true;
		return light;
    }
	
	public static DirectionLight2D CreateDirectionalLight(Vector3 pos)
    {
		GameObject lightGO = new GameObject("Directional Light 2D");
		lightGO.transform.position = pos;
		var light = lightGO.AddComponent<DirectionLight2D>();
		return light;
    }

    public static AmbientLight2D CreateAmbientLight(Vector3 pos) {
        GameObject lightGO = new GameObject("Ambient Light 2D");
        lightGO.transform.position = pos;
        var light = lightGO.AddComponent<AmbientLight2D>();
        return light;
    }
}
