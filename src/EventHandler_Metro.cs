using UnityEngine;

/// <summary>
/// The metro's control machine. Using it switches the machine on and opens the level map; the hub
/// chosen there departs the tube, which starts Metro.Depart.
/// </summary>
public class EventHandler_Metro : EventHandlerBase
{
	public tk2dSprite controlSprite;
	public dfTweenPlayableBase env_Switch_TweenOn;
	public dfTweenPlayableBase env_Switch_TweenOff;

	public override void Handle_Event()
	{
		controlSprite.SetSprite("Metro_Control machine_on");
		env_Switch_TweenOn.Play();
		StageManager.UI_control.Show_LevelMap();
	}
}
