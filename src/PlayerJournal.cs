/*
 * Keeps the player's journal entries: AddLog records an item's text once, and lookups go by index
 * or by content. The TextAsset content of each entry is reloaded from Resources by path after
 * deserialization.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LogEntry
{
    public string dateTime;
    public string title;
    public TextAsset logContent;
    public bool isViewed;

    public string path;
    public LogEntry()
    {
        dateTime = "00 : 00 : 00";
        title = string.Empty;
        logContent = new TextAsset();
        isViewed = false;
    }
    public void Load()
    {
        // Loads from a Resources folder named JournalLogs using path, which AddLog sets to the
        // item's name.
        logContent = Resources.Load("JournalLogs/" + path) as TextAsset;
        if (logContent == null)
            Debug.LogError(logContent);
    }
}

public class PlayerJournal : MonoBehaviour
{
    public List<LogEntry> logs;
    public int currentJournalIndex;

    public void AddLog(Item_Log item)
    {
        TextAsset content = item.logContent;
        LogEntry log = GetLogByContent(content);
        // An entry is added only when no existing entry holds the same TextAsset, so picking up a
        // log twice keeps a single entry.
        if (log == null)
        {
            LogEntry newLogEntry = new LogEntry();
            newLogEntry.dateTime = StageManager.UI_control.ui_DateTimeControl.GetCurrentDateTime();

            newLogEntry.title = item.description;
            newLogEntry.logContent = content;
            newLogEntry.path = item.name;
            logs.Add(newLogEntry);
        }
    }

    /// <summary>
    /// Returns null outside 0 to Count - 1, whereas GetCurrentLog needs currentJournalIndex to be
    /// in range.
    /// </summary>
    public LogEntry GetLog(int index)
    {
        if (index >= 0 && index < logs.Count)
            return logs[index];
        
        return null;
    }

    public LogEntry GetLogByContent(TextAsset logContent)
    {
        foreach (LogEntry log in logs)
        {
            if(log.logContent == logContent)
            {
                return log;
            }
        }
        return null;
    }
    public LogEntry GetCurrentLog()
    {
        return logs[currentJournalIndex];
    }

    /// <summary>
    /// Counts the entries whose isViewed flag is still false.
    /// </summary>
    public int GetNewLogCount()
    {
        int count = 0;
        foreach (LogEntry log in logs)
            if (log.isViewed == false)
                count += 1;

        return count;
    }

    public virtual void OnDeserialized()
    {
        foreach (LogEntry log in logs)
            log.Load();
    }
}
