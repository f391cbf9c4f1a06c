/*
 * Redraws the health, stamina, infection, fracture and temperature HUD every frame from the
 * GameStats given to Init. Init must run first, because Update reads both gameStats and the HP
 * bar's colour tween.
 */
using UnityEngine;

public class UI_HP_StaminaControl : MonoBehaviour {
	
	public UISprite Stamina_Bar;
	public UISprite Hp_Bar;
	public UISprite Infection_Bar;
	
	public UISprite Stamina_Icon;
	public UISprite Hp_Icon;
	
	public UILabel Temperature;
	
	public UIWidget MaxStamina;
	
	dfTweenColor hpTweenColor;
	
	GameStats gameStats;
	
	
	void Start()
	{
		
	}
	
	void OnEnable()
	{
		Hp_Bar.color = new Color32(37,255,191,255);
	}

	public void Init(GameStats gameStatsToInit)
	{
		gameStats = gameStatsToInit;
		hpTweenColor = Hp_Bar.GetComponent<dfTweenColor>();
	}
	
	public void Update_Stamina()
	{
		// Maps stamina 0-100 onto fill 0.5-1: stamina 50 gives 0.75.
		Stamina_Bar.fillAmount = ((( gameStats.stamina * 0.01f ) * 0.5f) + 0.5f);
	}
	
	public void Update_MaxStamina()
	{
		// Max stamina 100 gives 180 degrees and no rotation; 50 gives 90 and turns the marker by
		// -90 degrees.
		float maxAngle = 180f * (gameStats.maxStamina * 0.01f);
		MaxStamina.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f, -(180 - maxAngle)));
	}
	
	public void Update_Hp()
	{		
		// hp 100 fills 1.0 and hp 0 fills 0.56766; hp 50 gives about 0.784.
		Hp_Bar.fillAmount = ((( gameStats.hp * 0.01f ) * 0.43234f) + 0.56766f);
		
		// Below a third of 100 hp the colour tween pulses; once above, it stops and the bar gets
		// back the base colour that OnEnable also sets.
		if(gameStats.hp < 33.333f)
		{
			if(!hpTweenColor.IsPlaying)
				hpTweenColor.Play();
		}
		else
		{
			if(hpTweenColor.IsPlaying)
			{
				hpTweenColor.Stop();
				Hp_Bar.color = new Color32(37,255,191,255);
			}
		}
	}
	
	public void Update_Infection()
	{
		if(gameStats.isInfection)
		{
			Hp_Icon.spriteName = "condition_infection_icon";
			Infection_Bar.fillAmount = ((( gameStats.infection * 0.01f ) * 0.43234f) + 0.56766f);
			
			GameManager.playerMovement_Cache.player_FX.ShowFX_Infected();
		}
		else
		{
			Hp_Icon.spriteName = "condition_HP_icon";
			Infection_Bar.fillAmount = 0.43234f;
			
			GameManager.playerMovement_Cache.player_FX.HideFX_Infected();
		}
	}
	
	public void Update_Fracture()
	{
		if(gameStats.isFracture)
		{
			Stamina_Icon.spriteName = "condition_fracture_icon";
		}
		else
		{
			Stamina_Icon.spriteName = "condition_stemina_icon";
		}
	}
	
	public void Update_Temperature()
	{
		Temperature.text = gameStats.temperature.ToString("F");
	}
	
	void Update()
	{
		Update_Hp();
		Update_Stamina();
		Update_Infection();
		Update_Fracture();
		
		Update_MaxStamina();
		
		Update_Temperature();
	}
}
