/*
 * Renders a directional light. The shared mask is first sampled into a working texture with pass 1
 * of the directional shader, then smeared along the light direction by repeated pass-0 blits that
 * double their step each time, and can then be blurred. The mask mapping and the handling of the
 * render texture and materials follow the ambient light; countPass adds smearing passes. Draw
 * chooses the dynamic or static final shader before deferring to Light2DX.Draw, and Reset gives
 * new components their own volumetric colour.
 */
using System;
using UnityEngine;
[AddComponentMenu("Light 2D/Directional Light")]
public class DirectionLight2D : Light2DX
{
	/// <summary>
	/// Light direction in degrees, measured against the object's own z rotation in Render.
	/// </summary>
	public float angle = 225f;
	public int resolutionWidth = 455;
	public int resolutionHeight = 256;
	public float pixelToUnits = 25f;
	/// <summary>
	/// Smearing passes added to a fixed four; raised to at least 1 in Render.
	/// </summary>
	public int countPass = 2;
	public override void Render(RenderTexture maska, Transform transform_m, float orthographic_size)
	{
		if (!this || !this.enabled || this.intensity <= 0f || !base.gameObject.activeSelf)
		{
			return;
		}
		float aspect = (float)this.resolutionHeight / (float)this.resolutionWidth;
		if (!this.isStatic)
		{
			this.resolutionHeight = Mathf.Max(this.resolutionHeight, 8);
			this.resolutionWidth = Mathf.Max(this.resolutionWidth, 8);
			if (!this.texture_final || this.texture_final.height != this.resolutionHeight || this.texture_final.width != this.resolutionWidth)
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
				this.texture_final = new RenderTexture(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
				this.texture_final.hideFlags = HideFlags.HideAndDontSave;
			}
			// With at least one added pass, the smearing loop runs five or more times.
			this.countPass = Math.Max(this.countPass, 1);
			float maskHeight = (float)maska.height;
			float maskWidth = (float)maska.width;
			Vector2 norm = (base.transform.position - transform_m.position) / orthographic_size / 2f;
			Vector4 offset = Vector4.zero;
			// Mask-space mapping as for the ambient light: w and z are the shares of the mask's
			// height and width that the light covers, and y and x are its lower-left corner in
			// mask UV.
			offset.w = 0.5f / orthographic_size * (float)this.resolutionHeight / this.pixelToUnits;
			offset.z = offset.w * maskHeight / maskWidth / aspect;
			offset.y = norm.y - (offset.w - 1f) / 2f;
			offset.x = norm.x * (maskHeight / maskWidth) - (offset.z - 1f) / 2f;
			Vector2 uv_world_center = new Vector2((0.5f - offset.x) / offset.z, (0.5f - offset.y) / offset.w);
			if (!this.material_pass)
			{
				this.material_pass = new Material(Shader.Find("LightRender/Directional"));
				this.material_pass.hideFlags = HideFlags.HideAndDontSave;
			}
			this.material_pass.SetVector("uv_world_center", uv_world_center);
			this.material_pass.SetVector("ofsset", offset);
			this.material_pass.SetFloat("rotation", -transform_m.eulerAngles.z);
			this.material_pass.SetFloat("local_rotation", base.transform.eulerAngles.z);
			this.material_pass.SetFloat("aspect", aspect);
			this.material_pass.SetFloat("translucency", Mathf.Abs(this.translucency) + 1f);
			RenderTexture temporary = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
			// Copies the light's window of the mask into a working texture at the light's
			// resolution.
			Graphics.Blit(maska, temporary, this.material_pass, 1);
			// Later passes read the working texture as a whole, so the window is reset to the full
			// 0..1 range.
			this.material_pass.SetVector("ofsset", new Vector4(0f, 0f, 1f, 1f));
			// With angle 225 and no rotation, sin(−225°) ≈ 0.71 and cos(−225°) ≈ −0.71.
			Vector2 direction = new Vector2(Mathf.Sin((-this.angle + base.transform.eulerAngles.z) * Mathf.PI / 180f), Mathf.Cos((-this.angle + base.transform.eulerAngles.z) * Mathf.PI / 180f));
			// Dividing by the light's UV coverage moves the direction from mask UV into the light
			// texture's own UV.
			direction.x /= offset.z;
			direction.y /= offset.w;
			// Scaled into texel space and then normalised, so the step length is set only by
			// step.
			direction.x *= maskHeight / maskWidth;
			direction = direction.normalized;
			// The step starts at 0.25 / 2^(countPass + 4). With countPass 2 that is 1/256, and the
			// doublings reach 1/8 in the last loop pass and 0.25 for the final blit. The final
			// step is 0.25 for any countPass.
			float step = 0.25f / Mathf.Pow(2f, (float)(this.countPass + 4));
			// Each pass reads the previous result into a new temporary and releases the old one,
			// so only one working texture is held between passes.
			for (int i = 0; i < this.countPass + 4; i++)
			{
				this.material_pass.SetVector("direction", direction * step);
				RenderTexture renderTexture = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
				Graphics.Blit(temporary, renderTexture, this.material_pass, 0);
				RenderTexture.ReleaseTemporary(temporary);
				temporary = renderTexture;
				step *= 2f;
			}
			this.texture_final.Release();
			this.material_pass.SetVector("direction", direction * step);
			// The final smearing pass uses step 0.25 and writes straight into texture_final.
			Graphics.Blit(temporary, this.texture_final, this.material_pass, 0);
			RenderTexture.ReleaseTemporary(temporary);
			if (this.blurIterations > 0)
			{
				if (!this.material_blur)
				{
					this.material_blur = new Material(Shader.Find("LightRender/BlurLight"));
					this.material_blur.hideFlags = HideFlags.HideAndDontSave;
				}
				// The same blur as the ambient light: one texel for the first pass, then 0.5 + j ×
				// blurStep.
				RenderTexture blurTemporary = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
				float duv = 1f;
				Graphics.BlitMultiTap(this.texture_final, blurTemporary, this.material_blur, new Vector2[] { new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv) });
				for (int j = 1; j < this.blurIterations; j++)
				{
					duv = 0.5f + (float)j * this.blurStep;
					RenderTexture renderTexture = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
					Graphics.BlitMultiTap(blurTemporary, renderTexture, this.material_blur, new Vector2[] { new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv) });
					RenderTexture.ReleaseTemporary(blurTemporary);
					blurTemporary = renderTexture;
				}
				this.texture_final.Release();
				Graphics.Blit(blurTemporary, this.texture_final);
				RenderTexture.ReleaseTemporary(blurTemporary);
			}
		}
		else
		{
			// A static light frees its work materials and render texture instead of rendering.
			if (this.material_blur)
			{
				UnityEngine.Object.DestroyImmediate(this.material_blur);
			}
			if (this.material_pass)
			{
				UnityEngine.Object.DestroyImmediate(this.material_pass);
			}
			if (this.texture_final)
			{
				if (RenderTexture.active == this.texture_final)
				{
					RenderTexture.active = null;
				}
				this.texture_final.Release();
				UnityEngine.Object.DestroyImmediate(this.texture_final, false);
			}
		}
	}
	public override void Draw(bool allIsStatic)
	{
		if (!this || !this.enabled || this.intensity <= 0f || !base.gameObject.activeSelf)
		{
			return;
		}
		if (!this.material_final)
		{
			this.material_final = new Material(Shader.Find("LightRender/DirectionalFinal"));
			this.material_final.hideFlags = HideFlags.HideAndDontSave;
		}
		if (this.isStatic || allIsStatic)
		{
			this.material_final.shader = Shader.Find("LightRender/StaticDirectionalFinal");
		}
		else
		{
			this.material_final.shader = Shader.Find("LightRender/DirectionalFinal");
		}
		// With the defaults the quad is 455/25 = 18.2 by 256/25 = 10.24 units.
		base.matrix = Matrix4x4.TRS(base.transform.position + new Vector3(0f, 0f, this.offsetZ), base.transform.rotation, new Vector2((float)this.resolutionWidth / this.pixelToUnits, (float)this.resolutionHeight / this.pixelToUnits));
		base.Draw(allIsStatic);
	}
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the Inspector. It replaces the
	/// base class's default volumetric colour.
	/// </summary>
	private void Reset()
	{
		this.colorVolumetric = new Color(0f, 0.05f, 0.1f, 1f);
	}
}
