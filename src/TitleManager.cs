/*
 * Drives the title screen's save-slot flow. A slot click parses the slot number, sets that
 * header's folder paths, and updates the slot UI. StartGame either builds a new game in a wiped
 * slot folder or restores an existing header and map, waiting on GM's load flags each time. It
 * then fades out and hands off to GM.SM.LoadScene. The button handlers mostly fire events on GM's
 * state machine and disable the title buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;


public class TitleManager : MonoBehaviour
{
    public GameManager GM;

    //Title UI
    public TitleUIManager titleUIManager;

    /// <summary>
    /// Index into GM.headers and into TitleUIManager.slots, set from the clicked slot's command
    /// string.
    /// </summary>
    public int currentSlot;
    //-----------
    //Initialize
    //-----------
    void Awake()
    {
        // GM must be found before titleUIManager.Init, which reads GM.versionString.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        titleUIManager.Init(GM);
    }

    public void Init()
    {
        StartCoroutine(GM.LoadHeader());
    }

    public void HandleSlotClick(string slotCommand)
    {
        // "Slot2" becomes 2; a command whose remainder is not a number makes Convert.ToInt32
        // throw.
        currentSlot = Convert.ToInt32(slotCommand.Replace("Slot", string.Empty));

        SetPathName();

        titleUIManager.UpdateSlotName(currentSlot);
    }

    private void SetPathName()
    {
        // For slot 2, the relative path is "Data/Slot2/", which StageManager prefixes to the data
        // file name, and the full path is persistentDataPath combined with "Data/Slot2".
        GM.headers[currentSlot].partialHeaderPath = "Data/Slot" + currentSlot.ToString() + "/";
        GM.headers[currentSlot].fullHeaderPath = Path.Combine(Application.persistentDataPath, "Data/Slot" + currentSlot.ToString());
    }

    //--------
    public IEnumerator StartGame()
    {
        bool isSavedGame = false;
        SetPathName();

        SaveGameHeader header = GM.headers[currentSlot];
        
        // An empty header starts a new game; otherwise the saved game is resumed.
        if (header.isEmpty)
        {
            Debug.Log("Creating a new game");
            header.dateTime = new GameDateTime();
            header.saveGameName = header.dateTime.GetHeaderName();

            //---
            if (Directory.Exists(header.fullHeaderPath))
            {
                // Any existing slot folder is deleted and then recreated, so a new game never
                // inherits leftover files.
                Directory.Delete(header.fullHeaderPath, true);
            }

            if (!Directory.Exists(header.fullHeaderPath))
            {
                Directory.CreateDirectory(header.fullHeaderPath);
            }

            //---
            GameManager.CopyData("Header.dat");
            GameManager.CopyData("GameStats.dat");
            GameManager.CopyData("SaveShot.png");

            //---
            GameManager.currentHeader = header;

            //New game
            GM.isSaveGameStatsLoaded = false;
            StartCoroutine(GM.LoadStats());
            while (!GM.isSaveGameStatsLoaded)
            {
                yield return null;
            }
            // The header's new date overwrites whatever date came from the loaded stats.
            GM.playerInfo.stats.dateTime = header.dateTime;


            GM.LM.GenerateNewMap();
            GM.LM.SaveMap();

            // The scene, data file and level name all come from the generated map's current
            // sub-level.
            GameManager.currentScene = GM.LM.currentSub.subSceneName;
            GameManager.currentDataFile = GM.LM.currentSub.subDataName;
            GameManager.currentLevelName = GM.LM.currentSub.subName;
        }
        else
        {
            Debug.Log("Loading previous game");

            GameManager.currentHeader = header;
            GameManager.currentScene = header.sceneName;
            GameManager.currentDataFile = header.dataFileName;
            GameManager.currentLevelName = header.levelName;
            
            //Load from previous save
            GM.isSaveGameStatsLoaded = false;
            StartCoroutine(GM.LoadStats());
            while(!GM.isSaveGameStatsLoaded)
            {
                yield return null;
            }
            GM.playerInfo.stats.dateTime = header.dateTime;

            // This flag makes StageManager use the saved player position instead of an entry
            // point.
            isSavedGame = true;
            //---------

            //MAP experiment
            LevelManager.isDeserialized = false;
            GM.LM.LoadMap();
            while (!LevelManager.isDeserialized)
            {
                yield return null;
            }
        }

        GM.ui_Control.TweenFadeOut.gameObject.SetActive(true);
        GM.ui_Control.TweenFadeOut.Play();

        while (!GM.isSaveGameStatsLoaded)
        {
            yield return new WaitForEndOfFrame();
        }

        GM.ui_Control.ui_Cursor.DisableCursor();

        while (GM.ui_Control.TweenFadeOut.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        GM.ui_Control.loadingLogo.gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();

        titleUIManager.title_Container.gameObject.SetActive(false);

        GM.FSM.Fsm.Event("NEXT");


        //-----------------
        GM.Enable_MainUI();
        GM.ui_Control.conditionGaugeCtrl.Reset();
        // The gauges are cleared first, so each effect in the cached stats ends up with exactly
        // one gauge.
        foreach (Player_Stats_Effect effect in GameManager.playerInfo_Cache.stats.effects)
        {
            effect.Handle_Effect_Init();
            GM.ui_Control.conditionGaugeCtrl.AddGauge(effect);
        }
        
        yield return new WaitForEndOfFrame();
        GM.ui_Control.ui_Cursor.Init(GM.playerInfo);

        //----
        GM.SM.LoadScene(isSavedGame);
        yield break;
    }

    public void HandleDeleteClick()
    {
        SaveGameHeader header = GM.headers[currentSlot];
        Debug.Log("Deleting save game path : " + header.fullHeaderPath);
        if (Directory.Exists(header.fullHeaderPath))
        {
            Directory.Delete(header.fullHeaderPath, true);
        }
        
        // The folder is removed and the header reset; UpdateSlotName then reads that reset header
        // back into GameManager.currentHeader.
        header.ResetHeader();

        GameManager.currentHeader = null;
        titleUIManager.UpdateSlotName(currentSlot);
    }
    //--------

    public void ClickHandle_Start()
    {
        titleUIManager.welcome_Container.gameObject.SetActive(false);
        titleUIManager.slot_Container.gameObject.SetActive(true);
    }

    public void ClickHandle_Play()
    {
        GM.FSM.Fsm.Event("STARTGAME");
        // Buttons stay disabled while the state machine transitions, so a second click cannot fire
        // another event.
        titleUIManager.DisableAllButtons();
    }

    public void ClickHandle_Exit()
    {
        GM.FSM.Fsm.Event("EXIT");
        titleUIManager.DisableAllButtons();
    }

    public IEnumerator ExitGame()
    {
        GM.ui_Control.TweenFadeOut.gameObject.SetActive(true);
        GM.ui_Control.TweenFadeOut.Stop();
        GM.ui_Control.TweenFadeOut.Play();

        // The app quits only after the fade-out has finished playing.
        while (GM.ui_Control.TweenFadeOut.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        
        Debug.Log("Attempt to close app");
        Application.Quit();
    }

    public void ClickHandle_ReturnToMainMenu()
    {
        GM.FSM.Fsm.Event("RETURN");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
