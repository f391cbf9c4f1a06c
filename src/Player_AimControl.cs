/*
 * Holds a player's aim timer. Init must run first, because ResetAim zeroes the timer, clears the
 * perfect-aim flag and resets the cursor's aim tween through the stored player info.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class Player_AimControl {

	public float currentAimTime;
	private GameObject aimedObject;
	private PlayerInfo playerInfo;
	
	public void Init(PlayerInfo playerInfoToInit)
	{
		playerInfo = playerInfoToInit;
	}
	
	public void ResetAim()
	{
		currentAimTime = 0f;
		playerInfo.playerStatus.isPerfectAim = false;
		StageManager.UI_control.ui_Cursor.ResetAimTween();
	}

	public void UpdateAim()
	{
	}
}
