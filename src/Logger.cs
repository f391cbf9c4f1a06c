/*
 * Captures every Unity log message through a registered callback and appends it to a per-day file
 * under Logs, formatted with type, time, tab indent and, for non-plain messages, the stack trace.
 * Running counts of messages, warnings and errors are kept. When _supportHistory is set, the
 * latest 256 lines are also held in a ring buffer and announced through OnAddToHistory. Awake
 * publishes the static gLogger that the static helpers use.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class Logger : MonoBehaviour
{
    #region Tabs
    /// <summary>
    /// Add a new tab to all incoming logs
    /// </summary>
    public void PushTab()
    {
        _tabCount++;
        // The count still changes when out of range; only an error is logged.
        if (_tabCount > 16)
        {
            Debug.LogError("Invalid tab count");
        }
    }
    /// <summary>
    /// Remove a tab from all incoming logs
    /// </summary>
    public void PopTab()
    {
        _tabCount--;
        if (_tabCount < 0)
        {
            Debug.LogError("Invalid tab count");
        }    
    }
    #endregion

    private const int MaxHistoryLength = 256;
    public static Logger gLogger;

    #region Privates
    private int _tabCount;
    /// <summary>
    /// Filename of the log file
    /// </summary>
    private string _filename = "log.txt";
    #endregion

    #region Properties
    public string Filename
    {
        get
        {
            return _filename;
        }
    }

    #endregion

    #region History
    public bool _supportHistory;
    /// <summary>
    /// Ring buffer: _logTail is the next slot to write, _logHead is the oldest entry and _logLength
    /// is the number of entries held.
    /// </summary>
    private string[] _logs;
    private int _logHead;
    private int _logLength;
    private int _logTail;
    public string GetHistoryItem(int index)
    {
        // Index counts from the oldest entry and wraps. Example: after 300 messages, head and tail
        // are both 44, so index 0 reads slot 44 and index 255 reads slot 43.
        int itemIndex = (_logHead + index) % MaxHistoryLength;
        return _logs[itemIndex];
    }
    public int HistoryLength
    {
        get { return _logLength; }
    }
    #endregion

    #region Events
    public event Action<string> OnAddToHistory;
    public int NumMessages { get; private set; }
    public int NumWarnings { get; private set; }
    public int NumErrors { get; private set; }
    #endregion

    private void Awake()
    {
        // Returning here leaves gLogger unset, registers no callback and opens no file.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Logger disabled due to Android detected!");
            enabled = false;
            return;
        }

        CacheStrings();

        if (!Directory.Exists("Logs"))
        {
            Directory.CreateDirectory("Logs");
        }
        _logs = new string[MaxHistoryLength];

        gLogger = this;
        // From here every Unity log, warning, error and exception reaches HandleLog, including the
        // line below.
        Application.RegisterLogCallback(HandleLog);
        Debug.Log("=== APPLICATION STARTED ===");
    }
    /// <summary>
    /// Caching log message strings to prevent GC
    /// </summary>
    private void CacheStrings()
    {
        var names = Enum.GetNames(typeof(LogType));
        _cachedLogTypes = new string[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Pads each name to 8 characters, left-aligned. The array is indexed by (int)type,
            // which works because LogType's values run from 0 in the order GetNames returns them.
            _cachedLogTypes[i] = string.Format("{0, -8}", names[i]); // % aligned
        }
    }
    private string GenerateFilename()
    {
        var now = DateTime.Now.Date;
        return String.Format("Logs/log-{0}.txt", now.ToString("yyyy-MM-dd"));
    }
    void OnDestroy()
    {
        Application.RegisterLogCallback(null);
        CloseFile();
    }
    void OnApplicationQuit()
    {
        Debug.Log("application shutdown");
    }

    private void CloseFile()
    {
        if (_fs != null)
        {
            _fs.Dispose();
            _fs.Close();
            _fs = null;
        }
    }
    void OpenFile()
    {
        _filename = GenerateFilename();
        // Append mode keeps earlier entries from the same day, and FileShare.Read lets others read
        // the file while it is open.
        _fs = new FileStream(_filename, FileMode.Append, FileAccess.Write, FileShare.Read);
    }

    FileStream _fs;
    private string[] _cachedLogTypes;
    private DateTime _lastDate;

    void HandleLog(string message, string stackTrace, LogType type)
    {
        SendLocalFile(message, stackTrace, type);
    }

    public void SendLocalFile(string message, string stackTrace, LogType type)
    {
        DateTime now = DateTime.Now;
        // New day/fresh start!
        if (_lastDate != now.Date)
        {
            CloseFile();
            OpenFile();
            _lastDate = now.Date;
        }

        // Assert messages are written but not counted.
        switch (type)
        {
            case LogType.Log:
                ++NumMessages;
                break;
            case LogType.Warning:
                ++NumWarnings;
                break;
            case LogType.Error:
            case LogType.Exception:
                ++NumErrors;
                break;
        }


        #region Tabs
        if (_tabCount > 0)
        {
            // it  0 is default
            string tabs = string.Empty;
            for (int tabIt = 0; tabIt < _tabCount; ++tabIt)
            {
                tabs += "\t";
            }
            message = tabs + message;
        }
        #endregion

        string time = now.ToString("H:mm:ss");
        if (type == LogType.Log)
        {
            message = string.Format("{0}{1}\t{2}{3}", _cachedLogTypes[(int)type], time, message, Environment.NewLine);
        }
        else
        {
            message = string.Format("{0}{1}\t{2}\t\t{3}{4}", _cachedLogTypes[(int)type], time, message, stackTrace, Environment.NewLine);
        }

        // Convert to Unicode  bytes;
        byte[] bytes = Encoding.Unicode.GetBytes(message);
        // Write the data to the Stream to end of Stream;
        _fs.Write(bytes, 0, bytes.Length);
        // The message is written as UTF-16 and flushed after every call.
        _fs.Flush();

        if (_supportHistory)
        {
            // History keeps the line without newlines, while OnAddToHistory receives it with its
            // trailing newline.
            _logs[_logTail] = message.Replace(Environment.NewLine, string.Empty).Trim();
            _logLength = Mathf.Min(_logLength + 1, MaxHistoryLength);
            _logTail = (_logTail + 1) % MaxHistoryLength;
            if (OnAddToHistory != null)
                OnAddToHistory.Invoke(message);

            // Once the buffer is full, the oldest entry is the slot that will be overwritten next.
            if (_logLength >= MaxHistoryLength)
            {
                _logHead = _logTail;
            }
        }
    }

    #region Quick Logs
    /// <summary>
    /// preTab and postTab each push one tab, before or after the message is written.
    /// </summary>
    public static void SendInfo(string msg, bool preTab = false, bool postTab = false)
    {
        if (preTab)
        {
            gLogger.PushTab();
        }
        gLogger.SendLocalFile(msg, string.Empty, LogType.Log);
        if (postTab)
        {
            gLogger.PushTab();
        }
    }
    #endregion

    #region Quick Tabbing
    public static void Tab()
    {
        gLogger.PushTab();
    }
    public static void UnTab()
    {
        gLogger.PopTab();
    }
    #endregion
}
