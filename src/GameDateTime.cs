/// <summary>
/// Game clock of a save: days, hours and minutes, advanced by game seconds. Shared by reference
/// between a slot's header and the game stats.
/// </summary>
[System.Serializable]
public class GameDateTime {

	public int Day = 1;
	public int Hour;
	public int Min;
	public float Sec;

	/// <summary>
	/// Seconds roll into minutes, minutes into hours and hours into days.
	/// </summary>
	public void AddSeconds(float seconds)
	{
		Sec += seconds;
		int minutes = (int)(Sec / 60f);
		Sec -= minutes * 60f;
		Min += minutes;
		Hour += Min / 60;
		Min %= 60;
		Day += Hour / 24;
		Hour %= 24;
	}

	public string GetHeaderName()
	{
		return "Day " + Day + " " + Hour.ToString("D2") + ":" + Min.ToString("D2");
	}
}
