/*
 * Drives the survival condition HUD. The Update_ methods tint each icon and gauge from a gradient,
 * using a 0-1 need level read from GameStats or GameManager. Update cycles through the four
 * conditions to announce warnings. Init must run first, because it stores the stats and UI_Control
 * those reads use, and Update stays idle until EnableEffectControl is called. A warning that fires
 * calls PlayWarning, which resets the shared timer and starts the icon's flight.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class UI_EffectControl : MonoBehaviour {
	
	public UISprite Thirst;
	public UISprite Thirst_Gauge;
	
	public UISprite Hunger;
	public UISprite Hunger_Gauge;
	
	public UISprite Bleed;
	public UISprite Bleed_Gauge;
	
	public UISprite Hypothermmia;
	public UISprite Hypothermmia_Gauge;
	
	public UIWidget WarningBase;
	public UISprite WarningIcon;
	public UILabel warningLabel;
	
	public dfTweenGroup tweenGroup;
	public UIWidget tweenTargetWidget;
	
	GameStats gameStats;
	UI_Control ui_Control;
	
	Vector3 originalWarningPosition;
	
	/// <summary>
	/// Index of the next condition Update checks: 0 thirst, 1 hunger, 2 cold, 3 bleeding, then back
	/// to 0.
	/// </summary>
	public int count;
	/// <summary>
	/// Seconds since the last warning played; only PlayWarning resets it, not a check that finds
	/// nothing to report.
	/// </summary>
	public float timeTick;
	
	bool isEnabled;
	
	public void Init(GameStats gameStatsToInit)
	{
		gameStats = gameStatsToInit;
		
		ui_Control = StageManager.UI_control;
		
		timeTick = 0;
		count = 0;
		

		WarningBase.alpha = 0;
	}
	
	public void Update_Thirst()
	{
		float level = GetNormalizedValue_Thirst();
		Color tempColor = ui_Control.condition_Gradient1.Evaluate(level);
		Thirst.color = tempColor;
		Thirst_Gauge.color = tempColor;
		// Gauge stays full until the need passes 0.2, then empties linearly: level 0.6 gives 1 -
		// 0.4*1.25 = 0.5, and level 1.0 gives 0.
		Thirst_Gauge.fillAmount = 1 - (Mathf.Clamp01(level - 0.2f) * 1.25f);
		
		
	}
	
	public void Update_Hunger()
	{
		float level = GetNormalizedValue_Hunger();
		
		Color tempColor = ui_Control.condition_Gradient1.Evaluate(level);
		Hunger.color = tempColor;
		Hunger_Gauge.color = tempColor;
		Hunger_Gauge.fillAmount = 1 - (Mathf.Clamp01(level - 0.2f) * 1.25f);
		
	}
	
	public void Update_Hypothermia()
	{
		float level = GetNormalizedValue_Hypothermia();
		Color tempColor = ui_Control.condition_Gradient2.Evaluate(level);
		
		Hypothermmia.color = tempColor;
		Hypothermmia_Gauge.color = tempColor;
		// No 0.2 dead zone here: level 0.3 gives fill 0.7.
		Hypothermmia_Gauge.fillAmount = 1 - level;
	}
	
	public void Update_Bleed()
	{
		// Only a positive bleeding value shows the blood effect and scales its rate by the level;
		// zero or less resets the icon to the gradient's start, fills the gauge, and hides the
		// effect.
		if(gameStats.bleeding > 0)
		{			
			float level = GetNormalizedValue_Bleed();
			
			Color tempColor = ui_Control.condition_Gradient2.Evaluate(level);
			
			Bleed.color = tempColor;
			Bleed_Gauge.color = tempColor;
			Bleed_Gauge.fillAmount = (1 - level);
			
			GameManager.playerMovement_Cache.player_FX.ShowFX_Bleeding();
			GameManager.playerMovement_Cache.player_FX.SetFX_BleedingRate(level);
		}
		else
		{						
			Color tempColor = ui_Control.condition_Gradient2.Evaluate(0);
			
			Bleed.color = tempColor;
			Bleed_Gauge.color = tempColor;
			Bleed_Gauge.fillAmount = 1;
			
			GameManager.playerMovement_Cache.player_FX.HideFX_Bleeding();
		}
	}
			
	public float GetNormalizedValue_Thirst()
	{
		float normalizedValue;
		
		// Turns the amount left into a need: thirst 30 of a 100 maximum gives 0.7, and a full stat
		// gives 0.
		normalizedValue = 1 - (gameStats.thirst / gameStats.thirst_max);
		
		return normalizedValue;
	}
	
	public float GetNormalizedValue_Hunger()
	{
		float normalizedValue;
		
		normalizedValue = 1 - (gameStats.hunger / gameStats.hunger_max);
		
		return normalizedValue;
	}
	
	public float GetNormalizedValue_Hypothermia()
	{		
		return GameManager.currentTemperatureLevel;
	}
	
	public float GetNormalizedValue_Bleed()
	{
		float normalizedValue;
		
		// Returned unscaled, so gameStats.bleeding itself is the level fed to the gradient and
		// gauge.
		normalizedValue = gameStats.bleeding;
		
		return normalizedValue;
	}

	
	void Update()
	{
		if(!isEnabled)
			return;
		
		timeTick += Time.deltaTime;
		
		//Announce warnings
		Color tempColor = new Color();
		string conditionText = "";
		
		// After 20 seconds, each frame checks one condition and advances count. Because a check
		// that finds nothing leaves timeTick alone, fine conditions are skipped on consecutive
		// frames: with only bleeding active and count 0, three frames pass thirst, hunger and
		// cold, and the fourth plays the bleeding warning.
		if(timeTick >= 20)
		{
			switch(count)
			{
			case 0:
				count = 1;
				
				// A need above 0.25 triggers this, meaning under three quarters of the stat is
				// left; cold and bleeding trigger on any positive level.
				if(GetNormalizedValue_Thirst() > 0.25f)
				{
					tempColor = ui_Control.condition_Gradient1.Evaluate(GetNormalizedValue_Thirst());
					conditionText = "Thirsty!";

					PlayWarning("condition_thirst_icon", conditionText, tempColor, Thirst.transform.position);
				}
				
				break;

			case 1:
				count = 2;
				
				if(GetNormalizedValue_Hunger() > 0.25f)
				{
					tempColor = ui_Control.condition_Gradient1.Evaluate(GetNormalizedValue_Hunger());
					conditionText = "Hungry!";
					
					PlayWarning("condition_hunger_icon", conditionText, tempColor, Hunger.transform.position);
				}
				
				break;
			
			case 2:
				count = 3;
				
				if(GetNormalizedValue_Hypothermia() > 0)
				{
					tempColor = ui_Control.condition_Gradient2.Evaluate(GetNormalizedValue_Hypothermia());
					conditionText = "Cold!";
					
					PlayWarning("condition_hypothermia_icon", conditionText, tempColor, Hypothermmia.transform.position);
				}
				
				break;
			
			case 3:
				count = 0;

				if(GetNormalizedValue_Bleed() > 0)
				{
					tempColor = ui_Control.condition_Gradient2.Evaluate(GetNormalizedValue_Bleed());
					conditionText = "Bleeding!";
					
					PlayWarning("condition_bleeding_icon", conditionText, tempColor, Bleed.transform.position);
				}
				
				break;
			}
		}
	}
	
	void PlayWarning(string spriteName, string conditionText, Color col, Vector3 sidePos)
	{
		timeTick = 0;
		// Stopping by name only matches because TweenMovement is started with the string overload
		// below.
		StopCoroutine("TweenMovement");
		
		WarningBase.alpha = 0;
		WarningIcon.spriteName = spriteName;
		WarningIcon.color = col;
		warningLabel.text = conditionText;
		warningLabel.color = col;
			
		tweenGroup.Reset();
		
		tweenGroup.Play();
		
		StartCoroutine("TweenMovement", sidePos);
	}
	
	/// <summary>
	/// Flies the warning icon 0.5 s up to tweenTargetWidget, 1.5 s across to the condition's gauge,
	/// then scales it to three times size in 0.5 s. SetUpdate(true) makes each tween ignore
	/// Time.timeScale, so it keeps running while the game is paused.
	/// </summary>
	IEnumerator TweenMovement(Vector3 sidePos)
	{		
		// Resets position and scale, so an interrupted earlier flight doesn't leave the icon
		// offset or enlarged.
		WarningIcon.transform.localPosition = Vector3.zero;
		WarningIcon.transform.localScale = Vector3.one;
		
		DG.Tweening.Tweener tweenUp = 
		WarningIcon.transform
			.DOMove(tweenTargetWidget.transform.position, 0.5f)
			.SetUpdate(true)
			.SetEase(DG.Tweening.Ease.OutCubic);

		tweenUp.Play();
		
		yield return tweenUp.WaitForCompletion();
		
		DG.Tweening.Tweener tweenSide = 
		WarningIcon.transform
			.DOMove(sidePos, 1.5f)
			.SetUpdate(true)
			.SetEase(DG.Tweening.Ease.InOutQuad);
		
		tweenSide.Play();
		yield return tweenSide.WaitForCompletion();
		
		DG.Tweening.Tweener tweenScale = 
		WarningIcon.transform
			.DOScale(Vector3.one * 3, 0.5f)
			.SetUpdate(true);
		
		tweenScale.Play();
	}
	
	
	public void EnableEffectControl()
	{
		isEnabled = true;
	}
	
	public void DisableEffectControl()
	{
		isEnabled = false;
	}
}
