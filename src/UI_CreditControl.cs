/*
 * Mirrors the credit value of a shared GameStats object into a label; Init must run before
 * UpdateCredit.
 */
using UnityEngine;

public class UI_CreditControl : MonoBehaviour 
{
	public UILabel credit;
	
	private GameStats gameStats;
	
	public void Init(GameStats gameStats)
	{
		this.gameStats = gameStats; //data reference
		
		// Shows the current credit as soon as the data arrives.
		UpdateCredit();
	}
	
	public void UpdateCredit()
	{
		credit.text = gameStats.credit.ToString(); //update credit
	}
}
