/*
 * Shows the player's breath, infection and bleeding particle effects. Init reads the cached player
 * stats, shows the infection effect when infected and shows bleeding at a rate set by the bleed
 * value; other code toggles these effects and sets their rates.
 */
using UnityEngine;
using PathologicalGames;
using ParticlePlayground;

public class Player_FX : MonoBehaviour {

	public ParticleSystem FX_Breath;
	public PlaygroundParticlesC FX_Infected;
	public ParticleSystem FX_Bleeding;

	public void Init()
	{
		if(GameManager.playerInfo_Cache.stats.isInfection)
		{
			ShowFX_Infected();
		}
		if(GameManager.playerInfo_Cache.stats.bleeding > 0)
		{
			ShowFX_Bleeding();
			SetFX_BleedingRate(GameManager.playerInfo_Cache.stats.bleeding);
		}
	}

	public void SetFX_BreathColor()
	{
		// Alpha is twice the temperature level, clamped to 0..1: level 0.3 gives 0.6, and 0.5 or
		// more is fully opaque.
		FX_Breath.startColor = new Color(1f,1f,1f,Mathf.Clamp01(GameManager.currentTemperatureLevel * 2));
	}

	#region Infected FX
	public void ShowFX_Infected()
	{
		FX_Infected.gameObject.SetActive(true);
	}
	
	public void HideFX_Infected()
	{
		FX_Infected.gameObject.SetActive(false);
	}
	
	public void SetFX_InfectedRate(float rate)
	{
		FX_Infected.particleCount = (int)(rate * 10);
	}
	#endregion

	#region Bleeding
	public void ShowFX_Bleeding()
	{
		FX_Bleeding.gameObject.SetActive(true);
	}

	public void HideFX_Bleeding()
	{
		FX_Bleeding.gameObject.SetActive(false);
	}

	public void SetFX_BleedingRate(float rate)
	{
		// Rate 2 gives 4*2+1 = 9 particles per second.
		FX_Bleeding.emissionRate = rate * 4 + 1;
	}
	#endregion
}
