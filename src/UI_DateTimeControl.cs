using UnityEngine;

/// <summary>
/// Refreshes the day, time and speed labels from GameStats every frame, so Init must run before the
/// first Update.
/// </summary>
public class UI_DateTimeControl : MonoBehaviour 
{
	//set the label at here, inspector
	public UILabel Day;
	public UILabel Hour;
	public UILabel Min;
	public UISprite TimeSpeed;
	
	//time related data
	private GameStats gameStats;
	
	void Start () 
	{
	}
	
	///<summary>
	///initialize time data with data from InputLoader or SaveLoad.
	///this is from user data.
	///</summary>
	public void Init(GameStats gameStatsToInit)
	{
		gameStats = gameStatsToInit;
	}
	
	///<summary>
	///update the time in UI
	///</summary>
	public void Update_DateTime()
	{
		//update the ticks
		Day.text = gameStats.dateTime.Day.ToString();
		
		//update the hour ticks
		Hour.text = gameStats.dateTime.Hour.ToString("D2");
		
		//update the minute ticks
		Min.text = gameStats.dateTime.Min.ToString("D2");
		
		//Check Status
		if(Time.timeScale == 1.0f)
		{
			TimeSpeed.spriteName = "condition_play";
		}
		else if(Time.timeScale < 1.0f)
		{
			TimeSpeed.spriteName = "condition_pause";
		}
		else
		{
			TimeSpeed.spriteName = "condition_playx2";
		}
	}
	
	///<summary>
	///get the current date time, and return it as string
	///</summary>
	public string GetCurrentDateTime()
	{
		// Built from the label text, so the result matches the value shown in the last frame's
		// update.
		return "Day : " + Day.text + "  " + Hour.text + " hours " + Min.text + " mins";
	}
	
	
	void Update () 
	{
		Update_DateTime ();
	}
}
