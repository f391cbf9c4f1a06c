/*
 * A point or spot light that works in two stages, both called by LightSystem2D. Render cuts the
 * square of side twice the range around the light out of the shared occluder mask and runs
 * repeated shader passes over it into texture_final. Draw then picks a final shader and sets the
 * attenuation and spot values. Render stores in flag_distance whether the light lay outside the
 * mask area. Draw runs after Render in the same frame and uses that flag to choose the static
 * shader.
 */
using UnityEngine;

[AddComponentMenu("Light 2D/Point Light")]
public class PointLight2D : Light2DX {

    /// <summary>
    /// Switches Draw to the spot shaders and makes it set the spot values.
    /// </summary>
    public bool isSpot;
    /// <summary>
    /// Degrees; Draw turns 0 into direction (0,1) and 90 into (1,0).
    /// </summary>
    public float spotRotation;
    public float range = 3;
    public float uniformAttenuation = 1;
    public float linearAttenuation = 2;
    /// <summary>
    /// Side of the square texture_final in pixels; halved on Android and never below 32.
    /// </summary>
    public int resolution = 256;
	/// <summary>
	/// Render runs countPass + 3 stepped passes plus one final pass; values below 1 are raised to
	/// 1.
	/// </summary>
	public int countPass = 3;
	public float spotAngle = 100;
	public float spotPenumbra = 0.5f;

    /// <summary>
    /// Set by Render and read by Draw, so it only holds this frame's result when Render ran first.
    /// </summary>
    bool flag_distance = false;
	
    public override void Render(RenderTexture maska, Transform transform_m, float orthographic_size)
    {
		if (this == null || !this.enabled || this.intensity <= 0 || !gameObject.activeSelf)
            return;


        // Z is the mask's vertical axis, as norm.z feeds offset.y below. With orthographic size 15
        // and range 3, a light more than 18 units away in z is culled.
        if (Mathf.Abs(transform.position.z - transform_m.position.z) > orthographic_size + range)
        {
            flag_distance = true;
            return;
        }

        // The horizontal limit also scales by the system camera's aspect.
        if (Mathf.Abs(transform.position.x - transform_m.position.x) > (orthographic_size * transform_m.camera.aspect) + range)
        {
            flag_distance = true;
            return;
        }
        // A copy of the field, so on Android each call halves the set resolution once.
        int resolution = this.resolution;
        if (Application.platform == RuntimePlatform.Android) resolution = resolution / 2;
        flag_distance = false;
        // Only non-static lights with fakeBloom below 1 build a texture; the else branch frees it
        // instead.
        if (!isStatic && fakeBloom < 1)
        {
            // The 32 floor also applies to the halved Android resolution.
            resolution = Mathf.Max(32, resolution);
            // Only the height is compared, since the texture is always square.
            if (!texture_final || texture_final.height != resolution)
            {
                if (texture_final)
                {
                    if (texture_final == RenderTexture.active)
                        RenderTexture.active = null;
                    texture_final.Release();
                    DestroyImmediate(texture_final, false);
                }
                texture_final = new RenderTexture(resolution, resolution, 0, renderTextureFormat);
                texture_final.hideFlags = HideFlags.HideAndDontSave;
            }
			countPass = System.Math.Max(countPass, 1);
			// For example, a 1820x1024 mask gives about 0.5626.
			float ratioX = maska.height/(float)maska.width;
			// The light's offset as a fraction of the mask's full height, 2 * orthographic_size.
			Vector3 norm = ((transform.position - transform_m.position)/orthographic_size)/2;
			
			// xy is the lower corner and zw the size, in mask UV, of the light's square. With size
			// 15 and range 3, w = 0.2 and z is about 0.1125, and a light at the system's position
			// gives y = 0.4 and x of about 0.4438, a window centered on 0.5.
			Vector4 offset = Vector4.zero;
				offset.w = (1/orthographic_size)*range;
				offset.z = offset.w*ratioX;
				offset.y = norm.z - (offset.w-1)/2;
				offset.x = norm.x*ratioX - (offset.z-1)/2;
			// For the centered example, (0.05625 / 0.1125, 0.1 / 0.2) gives (0.5, 0.5).
			Vector2 uv_world_center = new Vector2((0.5f - offset.x)/offset.z, (0.5f - offset.y)/offset.w);
			
			if(!material_pass){
				material_pass = new Material(Shader.Find("LightRender/Point"));
			}
			material_pass.SetVector("uv_world_center", uv_world_center);
            material_pass.SetVector("ofsset", offset);
			material_pass.SetFloat("rotation", -transform_m.eulerAngles.y);
			material_pass.SetFloat("translucency", Mathf.Abs(translucency)+1);
            RenderTexture tmp = RenderTexture.GetTemporary(resolution, resolution, 0, renderTextureFormat);
			// Pass 1 crops the light's window out of the mask into the square temporary.
			Graphics.Blit(maska, tmp, material_pass, 1);
			// Later passes work on the whole cropped square, so the window resets to full and the
			// center to its middle.
			material_pass.SetVector("ofsset", new Vector4(0,0, 1, 1));
			material_pass.SetVector("uv_local_center", Vector2.one*0.5f);
            // With countPass 3, steps starts at 0.25 / 64 and doubles over six loop passes from
            // 1/256 to 1/8, and the final pass uses 0.25.
            float steps = 0.25f/(Mathf.Pow(2f, (float)countPass+3));
			for(var i = 0; i < countPass+3; i++){
				material_pass.SetFloat("steps", steps);
                RenderTexture tmp2 = RenderTexture.GetTemporary(resolution, resolution, 0, renderTextureFormat);
				Graphics.Blit(tmp, tmp2, material_pass, 0);
				RenderTexture.ReleaseTemporary(tmp);
				tmp = tmp2;
                steps *= 2;
			}
			texture_final.Release();
			material_pass.SetFloat("steps", steps);
			Graphics.Blit(tmp, texture_final, material_pass, 0);
			RenderTexture.ReleaseTemporary(tmp);
            // The first blur pass taps at ±1, later ones at ±(0.5 + i * blurStep); the result is
            // copied back into texture_final.
            if (blurIterations > 0)
            {
                if (!material_blur)
                {
                    material_blur = new Material(Shader.Find("LightRender/BlurLight"));
                    material_blur.hideFlags = HideFlags.HideAndDontSave;
                }
                int resolution_blur = resolution;
                RenderTexture tmp_blur = RenderTexture.GetTemporary(resolution_blur, resolution_blur, 0, renderTextureFormat);
                float duv = 1;
                Graphics.BlitMultiTap(texture_final, tmp_blur, material_blur, new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv));

                for (int i = 1; i < blurIterations; i++)
                {
                    duv = 0.5f + i * blurStep;
                    RenderTexture tmp2 = RenderTexture.GetTemporary(resolution_blur, resolution_blur, 0, renderTextureFormat);
                    Graphics.BlitMultiTap(tmp_blur, tmp2, material_blur, new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv));
                    RenderTexture.ReleaseTemporary(tmp_blur);
                    tmp_blur = tmp2;
                }
                texture_final.Release();
                Graphics.Blit(tmp_blur, texture_final);
                RenderTexture.ReleaseTemporary(tmp_blur);
            }
        }
        else
        {
            // Static or faked lights keep no pass materials or texture.
            if (material_blur)
                DestroyImmediate(material_blur);
			if (material_pass)
                DestroyImmediate(material_pass);
            if (texture_final)
            {
                if (texture_final == RenderTexture.active)
                    RenderTexture.active = null;
                texture_final.Release();
                DestroyImmediate(texture_final, false);
            }
        }
    }
	
	public override void Draw(bool allIsStatic)
    {
        if (this == null || !this.enabled || this.intensity <= 0 || !gameObject.activeSelf)
            return;

        if (!material_final)
        {
            material_final = new Material(Shader.Find("LightRender/PointFinal"));
            material_final.hideFlags = HideFlags.HideAndDontSave;
        }
		if(isSpot){
			// Any of the light's own flag, the system's flag or this frame's distance cull picks
			// the static variant.
			if (isStatic || allIsStatic || flag_distance)
				material_final.shader = Shader.Find("LightRender/StaticSpotPointFinal");
			else
				material_final.shader = Shader.Find("LightRender/SpotPointFinal");
			Vector2 spot_direction = new Vector2(Mathf.Sin(spotRotation*Mathf.PI/180), Mathf.Cos(spotRotation*Mathf.PI/180));
			// For example, spotAngle 100 gives π minus 50 degrees in radians, about 2.269.
			material_final.SetFloat("spot_angle", Mathf.Abs(Mathf.PI - (spotAngle*Mathf.PI/360)));
			material_final.SetVector("spot_direction", spot_direction);
            // The clamp is written back into the field, so a negative value is kept as 0.
            spotPenumbra = Mathf.Max(0, spotPenumbra);
            material_final.SetFloat("penumbra", spotPenumbra);
		}
        else if (isStatic || allIsStatic || flag_distance)
        {
            material_final.shader = Shader.Find("LightRender/StaticPointFinal");
        }
        else
        {
            material_final.shader = Shader.Find("LightRender/PointFinal");
        }
        // Both attenuations are clamped to zero or more and stored back.
        linearAttenuation = Mathf.Max(0, linearAttenuation);
        uniformAttenuation = Mathf.Max(0, uniformAttenuation);
        material_final.SetFloat("linear_attenuation", linearAttenuation);
        material_final.SetFloat("uniform_attenuation", uniformAttenuation);
		
		base.Draw(allIsStatic || flag_distance);

		// For example, range 3 gives a scale of 6, the same side as the square Render cut from the
		// mask.
		transform.localScale = Vector3.one*range*2;
	}
}
