/*
 * Renders an ambient light into its own render texture and shows it on a quad. Render maps the
 * light's world rectangle into the shared mask texture's UV space, runs pass 1 of the directional
 * shader over the mask into texture_final, and can then blur it in repeated passes. Draw picks the
 * dynamic or static final shader and hands off to Light2DX.Draw, which binds texture_final only
 * for dynamic lights. A static light frees its render texture and work materials in Render.
 */
using System;
using UnityEngine;
[AddComponentMenu("Light 2D/Ambient Light")]
public class AmbientLight2D : Light2DX
{
	public int resolutionWidth = 1280;
	public int resolutionHeight = 720;
	public float pixelToUnits = 100f;
	public override void Render(RenderTexture maska, Transform transform_m, float orthographic_size)
	{
		// Nothing is rendered when the component is disabled, intensity is zero or below, or its
		// GameObject is inactive.
		if ((this != null && !this.enabled || this.intensity <= 0f) || !base.gameObject.activeSelf)
		{
			return;
		}
		// Height over width of the light texture, e.g. 720/1280 = 0.5625 with the defaults.
		float aspect = (float)this.resolutionHeight / (float)this.resolutionWidth;
		if (!this.isStatic)
		{
			// Sizes below 8 pixels are raised to 8 and written back to the fields, so the texture
			// and the quad matrix use the raised size.
			this.resolutionHeight = Mathf.Max(this.resolutionHeight, 8);
			this.resolutionWidth = Mathf.Max(this.resolutionWidth, 8);
			// The texture is rebuilt only when it is missing or its size no longer matches the
			// fields. It is unbound first if active, because it is destroyed immediately.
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
			float maskHeight = (float)maska.height;
			float maskWidth = (float)maska.width;
			// Offset of the light from the camera in units of the camera's full view height (2 ×
			// orthographic_size); 0 means centred.
			Vector2 norm = (base.transform.position - transform_m.position) / orthographic_size / 2f;
			Vector4 offset = Vector4.zero;
			// Share of the mask's height that the light covers: a light 720/100 = 7.2 units high,
			// in a view 10 units high at size 5, gives 0.72.
			offset.w = 0.5f / orthographic_size * (float)this.resolutionHeight / this.pixelToUnits;
			// Same share across the width: for a 1920×1080 mask, 0.72 × 0.5625 / 0.5625 = 0.72,
			// which is 12.8 units of a 17.78-unit view.
			offset.z = offset.w * maskHeight / maskWidth / aspect;
			// y and x place the light's lower-left corner in mask UV; a centred light gives (1 −
			// 0.72)/2 = 0.14. x scales norm by the mask's height-to-width ratio because norm is
			// measured in view heights.
			offset.y = norm.y - (offset.w - 1f) / 2f;
			offset.x = norm.x * (maskHeight / maskWidth) - (offset.z - 1f) / 2f;
			// Where the mask's centre falls in the light texture's own UV: (0.5 − 0.14)/0.72 = 0.5
			// for a centred light.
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
			this.texture_final.Release();
			// Pass 1 samples the region of the mask described by ofsset and writes the result into
			// texture_final.
			Graphics.Blit(maska, this.texture_final, this.material_pass, 1);
			if (this.blurIterations > 0)
			{
				if (!this.material_blur)
				{
					this.material_blur = new Material(Shader.Find("LightRender/BlurLight"));
					this.material_blur.hideFlags = HideFlags.HideAndDontSave;
				}
				RenderTexture temporary = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
				float duv = 1f;
				// The first blur pass spreads its taps one texel diagonally. Later passes widen
				// the spread to 0.5 + i × blurStep (1.5, 2.5 with blurStep 1), each reading the
				// previous temporary.
				Graphics.BlitMultiTap(this.texture_final, temporary, this.material_blur, new Vector2[] { new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv) });
				for (int i = 1; i < this.blurIterations; i++)
				{
					duv = 0.5f + (float)i * this.blurStep;
					RenderTexture renderTexture = RenderTexture.GetTemporary(this.resolutionWidth, this.resolutionHeight, 0, this.renderTextureFormat);
					Graphics.BlitMultiTap(temporary, renderTexture, this.material_blur, new Vector2[] { new Vector2(-duv, -duv), new Vector2(-duv, duv), new Vector2(duv, duv), new Vector2(duv, -duv) });
					RenderTexture.ReleaseTemporary(temporary);
					temporary = renderTexture;
				}
				this.texture_final.Release();
				Graphics.Blit(temporary, this.texture_final);
				RenderTexture.ReleaseTemporary(temporary);
			}
		}
		else
		{
			// A static light keeps no render texture or work materials.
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
		// The quad sits at the light's position, moved by offsetZ, and its size is resolution /
		// pixelToUnits: 12.8 × 7.2 units with the defaults.
		base.matrix = Matrix4x4.TRS(base.transform.position + new Vector3(0f, 0f, this.offsetZ), base.transform.rotation, new Vector2((float)this.resolutionWidth / this.pixelToUnits, (float)this.resolutionHeight / this.pixelToUnits));
	}
	public override void Draw(bool allIsStatic)
	{
		if ((this != null && !this.enabled || this.intensity <= 0f) || !base.gameObject.activeSelf)
		{
			return;
		}
		if (!this.material_final)
		{
			this.material_final = new Material(Shader.Find("LightRender/DirectionalFinal"));
			this.material_final.hideFlags = HideFlags.HideAndDontSave;
		}
		// The shader is reassigned on every call, so switching a light between static and dynamic
		// takes effect on the next Draw.
		if (this.isStatic || allIsStatic)
		{
			this.material_final.shader = Shader.Find("LightRender/StaticDirectionalFinal");
		}
		else
		{
			this.material_final.shader = Shader.Find("LightRender/DirectionalFinal");
		}
		base.matrix = Matrix4x4.TRS(base.transform.position + new Vector3(0f, 0f, this.offsetZ), base.transform.rotation, new Vector2((float)this.resolutionWidth / this.pixelToUnits, (float)this.resolutionHeight / this.pixelToUnits));
		base.Draw(allIsStatic);
	}
}
