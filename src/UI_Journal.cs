/*
 * Shows the player's journal. ShowJournal builds one list item per log, greys out the journal
 * button, pauses the game and shows the current log; HideJournal destroys the items and undoes
 * each step. List items are named by their log index, which ChangeLogIndex parses back to switch
 * entries. Init must run first to bind the PlayerJournal and capture the button colour.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_Journal : MonoBehaviour {
	
	public UIWidget journalBase;
	public UIButton journalButton;
	public UILabel journalButtonLabel;
	
	public UILabel title;
	public UILabel dateTime;
	public UILabel content;
	
	public UISprite newLogAvaliableIndicator;
	public UILabel newLogCountLabel;
	
	public UIGrid journalLogItemGrid;
	public Transform journalLogItem;
	
	PlayerJournal playerJournal;
	
	
	Color color;
	Color grey;
	
	public void Init(PlayerInfo playerInfo)
	{
		playerJournal = playerInfo.playerJournal;
		
		RefreshIndicator();
		color = journalButtonLabel.color;
		// Halves each channel of the label colour; the three-argument constructor sets alpha to 1.
		grey = new Color(color.r / 2, color.g / 2, color.b / 2);
	}
		
	public void ShowJournal()
	{	
		// With no logs nothing opens, and the game stays unpaused.
		if(playerJournal.logs.Count == 0)
			return;
		
		StageManager.UI_control.Close();
		StageManager.UI_control.DisableHelpMenu();
		
		Disable();
		
		for(int i = 0; i < playerJournal.logs.Count; i++)
		{
			LogEntry log = playerJournal.logs[i];
			
			Transform t = (Transform) Instantiate(journalLogItem);
			// The name carries the log index that ChangeLogIndex converts back.
			t.name = i.ToString();
			
			UILabel label = t.GetComponent<UILabel>();
			label.text = log.title;
			
			JournalItemCtrl ctrl = t.GetComponent<JournalItemCtrl>();
			ctrl.Init(this, i);

			
			journalLogItemGrid.AddChild(t);
			t.localScale = Vector3.one;
		}

		GameManager.stageManager_Cache.PauseGame();
		StageManager.UI_control.ui_Cursor.DisableIcons();
		
		// Content comes first because it marks the current log viewed, so RefreshIndex already
		// drops that log's [New] tag.
		RefreshContent();
		RefreshIndex();
	}
	
	public void HideJournal()
	{
		// Items are destroyed on close, so each ShowJournal rebuilds the list.
		Radical.DestroyChildren(journalLogItemGrid.transform);
		StageManager.UI_control.ui_Cursor.EnableIcons();
		
		journalBase.gameObject.SetActive(false);
		Enable();
		StageManager.UI_control.EnableHelpMenu();
		GameManager.stageManager_Cache.ResumeGame();
	}
	
	public void RefreshIndicator()
	{
		int logCount = playerJournal.GetNewLogCount();
		
		if(logCount > 0)
		{			
			newLogAvaliableIndicator.gameObject.SetActive(true);
			newLogCountLabel.text = logCount.ToString();
		}
		else
		{
			newLogAvaliableIndicator.gameObject.SetActive(false);
		}
	}
	
	public void RefreshContent()
	{
		LogEntry log = playerJournal.GetCurrentLog();
		
		title.text = log.title;
		dateTime.text = log.dateTime;
		content.text = log.logContent.text;
		
		log.isViewed = true;
		
		journalBase.gameObject.SetActive(true);
		RefreshIndicator();
	}
	
	public void RefreshIndex()
	{
		List<Transform> jLogList = journalLogItemGrid.GetChildList();
		
		foreach(Transform t in jLogList)
		{
			JournalItemCtrl ctrl = t.GetComponent<JournalItemCtrl>();
			
			LogEntry log = playerJournal.logs[ctrl.index];
			UILabel label = t.GetComponent<UILabel>();
			
			if(!log.isViewed)
			{
				// NGUI colour markup: a yellow [New], then [-] returns to the label colour.
				label.text = "[ffff00][New][-] " + log.title;
			}
			else
			{
				label.text = log.title;
			}
		}
	}
	
	public void ChangeLogIndex(string name)
	{
		// Throws FormatException for a name that is not an integer.
		int index = Convert.ToInt32(name);
		
		playerJournal.currentJournalIndex = index;
		RefreshContent();
		
	}
	
	
	public bool isJournalActive()
	{
		return journalBase.gameObject.activeSelf;
	}

	public void Enable()
	{
		journalButton.isEnabled = true;
		journalButtonLabel.color = color;
	}
	
	public void Disable()
	{
		journalButton.isEnabled = false;
		// Re-reads the label colour before greying, so Enable restores whatever the label showed.
		color = journalButtonLabel.color;
		journalButtonLabel.color = grey;
	}
}
