/*
 * Runs the in-game stage. LoadScene starts a coroutine that loads the level scene asynchronously,
 * rebuilds its navigation graph from a file, waits for the saved object tree to deserialize,
 * places the player, and then fades the UI back in. OnEnable must run before any other member,
 * because it fills GM, UI_control and the cached player records that everything else reads.
 * GameManager's static fields (currentScene, currentDataFile, entryID, isLevelLoaded) carry the
 * level choice in from the title flow. Pause and resume set timeScale and the shared player flags,
 * and Update reads those flags to decide which keys are handled. Game over, saving and the return
 * to the title screen also pass through here.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Pathfinding;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Player controller that this manager disables, re-enables, repositions and reparents during
    /// loads.
    /// </summary>
    public Sylelix_Normal_Movement playerMovement;

    // FSM
    public PlayMakerFSM FSM;

    /// <summary>
    /// Static, assigned from GM.ui_Control in Init_Variables, so it holds the same UI object that
    /// other code reaches through GM.
    /// </summary>
    public static UI_Control UI_control;

    /// <summary>
    /// Filled by GetEntryPoints from the currently loaded scene, and indexed by its return value.
    /// </summary>
    public ExitPoint[] _exitPoints;
    public static GameManager GM;

    /// <summary>
    /// Cached from GM.playerInfo in Init_Variables; the next two fields are sub-objects of this
    /// same record.
    /// </summary>
    private PlayerInfo playerInfo;
    private PlayerStatus playerStatus;
    private GameStats gameStats;

    AstarPath astarPath;

    private void Awake()
    {
    }

    //-------------------------
    //  Initialize
    //-------------------------
    void OnEnable()
    {
        // GM is found first, because Init_Variables reads GM.playerInfo and GM.ui_Control.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        FSM = GetComponent<PlayMakerFSM>();

        Init_Variables();
    }

    public void LoadScene(bool isSavedGame)
    {
        // This method returns at once; all loading happens over later frames inside the coroutine.
        StartCoroutine(Do_LoadScene(isSavedGame));
    }

    //-------------------------
    //  Scene Loader at game
    //-------------------------
    public IEnumerator Do_LoadScene(bool isSavedGame)
    {
        //New UI
        UI_control.Hide_LevelMap();
        // The UI is closed and effects are switched off before the scene changes, and they are
        // re-enabled only at the end of the load.
        UI_control.Close();
        UI_control.ui_EffectControl.DisableEffectControl();

        // The player is moved under this manager's parent, unless its current parent is already
        // named "Managers".
        if (playerMovement.transform.parent.gameObject.name != "Managers")
        {
            playerMovement.transform.parent = transform.parent;
        }
        
        if (playerMovement.sylelixChat != null)
        {
            playerMovement.sylelixChat.StopChatMessage();
        }

        playerMovement.DisablePlayer();

        // PauseGame leaves timeScale at 0, so normal speed is restored before the load begins.
        Time.timeScale = 1.0f;

        string sceneName = GM.GetSceneName(GameManager.currentScene);
        
        Debug.Log("Loading scene : " + GameManager.currentScene + " with data file : " + GameManager.currentDataFile);
        // The scene name is looked up by GM from the current scene key that the title flow or
        // FadeToTitle set.
        AsyncOperation async = Application.LoadLevelAsync(sceneName);

        // Yielding the AsyncOperation resumes this coroutine only once the new scene has finished
        // loading.
        yield return async;

        //--------------------
        //Light color
        //--------------------
        GM.Calculate_currentLevelLightColor();
        

        // The AstarPath in the new scene becomes the active one, so that graph deserialization
        // targets it.
        astarPath = FindObjectOfType(typeof(AstarPath)) as AstarPath;
        AstarPath.active = astarPath;
            AstarPath.active.logPathResults = PathLog.None;
        // The graph file path is built from the scene key as
        // StreamingAssets/Data/NavMesh/<scene>.nav; if ReadAllBytes throws, the coroutine ends
        // here.
        byte[] navMeshData = File.ReadAllBytes(Application.streamingAssetsPath + "/Data/NavMesh/" + GameManager.currentScene + ".nav");
        // Reading and deserializing are separated by a frame on each side.
        yield return null;
        AstarPath.active.astarData.DeserializeGraphs(navMeshData);
        yield return null;

        //---------------------------------------
        GameObject navigationManager = GameObject.Find("NavigationManager");
        // When SceneInformation is present, its tile handler helper object is switched on after
        // the graph is deserialized.
        if (navigationManager != null)
        {
            Debug.Log("Found NavigationManager");
            SceneInformation sceneInformation = navigationManager.GetComponentInChildren<SceneInformation>();
            if (sceneInformation != null)
            {
                sceneInformation.tileHandlerHelper.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogWarning("Navigation Manager found but no sceneInformation!");
            }
        }
        else
        {
            Debug.LogError("Found NavigationManager not found!");
        }
        //---------------------------------------
        
        GameManager.isLevelLoaded = false;

        // The player object is made active, but its movement component stays off until the entry
        // point is chosen further down.
        playerMovement.enabled = false;
        playerMovement.gameObject.SetActive(true);
        
        // The path is the slot's relative folder plus the data file name; for example,
        // "Data/Slot2/" followed by the current data file.
        LevelSerializer.LoadObjectTreeFromFile(GameManager.currentHeader.partialHeaderPath + GameManager.currentDataFile);
        

        // isLevelLoaded was cleared just above, so this loop waits until the deserialization side
        // sets it back to true; if nothing ever sets it, the coroutine keeps waiting.
        while (!GameManager.isLevelLoaded)
        {
            yield return new WaitForEndOfFrame();
        }
        

        yield return new WaitForEndOfFrame();

        //------------------

        Vector3 finalPlayerPosition = Vector3.zero;

        int index = 0;

        // A new arrival spawns at an entry point, while a saved game restores the stored position.
        if (!isSavedGame)
        {
            index = GetEntryPoints();
        

            Debug.LogWarning("<color=orange>Entry point index : </color>" + index + "<color=orange> with ID : </color>" + _exitPoints[index].ID);

            // A stored lastPlayerPosition of exactly Vector3.zero counts as unset, and falls back
            // to spawnPosition, or else to the exit point's own transform.
            if (_exitPoints[index].lastPlayerPosition == Vector3.zero)
            {
                    if (_exitPoints[index].spawnPosition != null)
                    {
                        finalPlayerPosition = _exitPoints[index].spawnPosition.position;
                    }
                    else
                    {
                        finalPlayerPosition = _exitPoints[index].transform.position;
                    }
            }
            else
            {
                finalPlayerPosition = _exitPoints[index].lastPlayerPosition;
            }
        }
        else
        {
            //Load from save file
            finalPlayerPosition = playerInfo.stats.playerTransform_position;
        }
        //------------------

        if (GameManager.entryID < 500)
        {
            // Entry IDs below 500 hand control back to the player; IDs of 500 or more keep the
            // player disabled.
            playerMovement.enabled = true;
            playerMovement.ResetPlayerStatus();
        }
        else
        {
            //emergency escape
            playerMovement.DisablePlayer();
        }

        //wait
        yield return new WaitForEndOfFrame();

        // Music, camera target, panel resets and ResumeGame run only after the scene and the
        // player are in place.
        Init();

        EmptyObjectIdentifier[] emptyObjectIdentifierList = FindObjectsOfType(typeof(EmptyObjectIdentifier)) as EmptyObjectIdentifier[];
        foreach (EmptyObjectIdentifier item in emptyObjectIdentifierList)
        {
            // Every EmptyObjectIdentifier object found in the scene after loading is destroyed.
            Destroy(item.gameObject);
        }

        //---------------------
        SceneSetting sceneSetting = GameObject.Find("SerializeBase").GetComponent<SceneSetting>();
        if (sceneSetting != null)
        {
            // Scene-specific setup runs once the object tree is restored, and before the immediate
            // save below.
            sceneSetting.SetupScene();
        }
        else
        {
            Debug.LogWarning("SceneSetting not found!");
        }
        yield return new WaitForEndOfFrame();

        //---------------------
        GM.SaveScene(GameManager.currentDataFile);
        
        //---------------------
        //UI Management
        UI_control.loadingLogo.gameObject.SetActive(false);
        UI_control.TweenFadeIn.Stop();
        // Stop then Play restarts the fade-in from its beginning, even if it was left part-way.
        UI_control.TweenFadeIn.Play();

        
        //Redraw navigation graph with obstacles from NavmeshCut
        NavmeshCut[] navmeshCutList = FindObjectsOfType(typeof(NavmeshCut)) as NavmeshCut[];
        // Each NavmeshCut is flipped and then flipped back one frame later, so every cut ends in
        // its original enabled state after being re-applied to the newly loaded graph.
        foreach (NavmeshCut navMeshCut in navmeshCutList)
        {
            navMeshCut.enabled = !navMeshCut.enabled;
        }
        yield return new WaitForEndOfFrame();
        foreach (NavmeshCut navMeshCut in navmeshCutList)
        {
            navMeshCut.enabled = !navMeshCut.enabled;
        }
        yield return new WaitForEndOfFrame();

        // Position is set only after the graph has been updated, overriding wherever
        // deserialization left the player.
        playerMovement.gameObject.transform.position = finalPlayerPosition;

        ResumeGame();
        UI_control.ui_Cursor.EnableCursor();
        UI_control.ui_Cursor.EnableIcons();
        // GM.ui_Control is the same object as UI_control, so this waits for the fade-in started
        // above.
        while (GM.ui_Control.TweenFadeIn.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        //--------------------
        UI_control.TweenFadeIn.gameObject.SetActive(false);
        UI_control.ui_EffectControl.EnableEffectControl();

        Time.timeScale = 1.0f;

        // isLoading is cleared last; Update blocks the journal and pause-menu keys while it is
        // true.
        GM.playerInfo.playerStatus.isLoading = false;
        yield break;
    }

    private void Init_Variables()
    {
        // These references are only valid once GM has been found, so OnEnable calls this after the
        // lookup.
        playerInfo = GM.playerInfo;
        playerStatus = playerInfo.playerStatus;
        gameStats = playerInfo.stats;
        // Any interaction carried over is replaced with a fresh, empty InteractingObject.
        playerStatus.currentInteractingObject = new InteractingObject();

        UI_control = GM.ui_Control;
        UI_control.gameObject.SetActive(true);
        UI_control.Init(GM.playerInfo);
        playerStatus.isInventory = false;
    }

    //-------------------------
    //  Fresh Start
    //-------------------------
    private void Init()
    {
        // The BGM playlist is started only when it is not already playing, so a level change does
        // not restart the music.
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist("BGM");
        }
        
        //-----------
        TouchCameraControl.target = playerMovement.transform;
        
        //-----------
        UI_control.CloseInventory();
        UI_control.CloseContainer();
        
        // Reload progress is reset to zero, so a bar from the previous level is not shown.
        UI_control.Update_ReloadProgress(0);

        //-----------
        UI_control.GameOver.SetActive(false);
        playerMovement.player_Sound.Play_Stamina();

        //-----------
        System.GC.Collect();

        //-----------
        playerStatus.isGameOver = false;

        //-----------
        ResumeGame();
    }

    private void Start()
    {
    }

    public void ResetStage()
    {
        Application.LoadLevel("Title");
    }

    public void GameOver()
    {
        // Setting isGameOver makes Update return early on later frames, so the hp check does not
        // call GameOver again.
        playerStatus.isGameOver = true;
        playerMovement.HandleDeath();
        UI_control.GameOver.SetActive(true);
        UI_control.ui_Cursor.DisableIcons();
        UI_control.ui_EffectControl.DisableEffectControl();
        StopCoroutine("ForceUIDelay");
        StopCoroutine("handleAlert");

        // Time is frozen and the SFX bus is paused; game over has no matching ResumeGame here.
        PauseGame();

        //--------------------
        //Game Analystic
        GA.API.Design.NewEvent("Player:Death", playerMovement.transform.position);
        // The days counter is sent as the in-game date's Day value.
        GA.API.Design.NewEvent("Game:SurvivedDays", gameStats.dateTime.Day);
    }

    public void PauseGame()
    {
        // PauseGame and ResumeGame mirror each other: timeScale 0 or 1, isPaused, isStarted, and
        // the SFX bus paused or unpaused.
        Time.timeScale = 0;
        playerStatus.isPaused = true;
        gameStats.isStarted = false;
        MasterAudio.PauseBus("SFX");
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
        playerStatus.isPaused = false;
        gameStats.isStarted = true;
        MasterAudio.UnpauseBus("SFX");
    }

    public void SaveGame(string dataFileName, bool forceDummyPoint)
    {
        Debug.Log("Save ... " + GameManager.currentHeader.name + " " + dataFileName);
        GM.ui_Control.playerChat.AddChat("Saving game ... ", Color.yellow);

        

        // Save order: map, scene data, cover screenshot into the slot folder, header, then stats.
        GM.LM.SaveMap();
        GM.SaveScene(dataFileName);

        //Save Game Cover Photo
        SaveGameScreenShot.TakeShot(GM.Save_Camera, GameManager.currentHeader.fullHeaderPath);

        GM.SaveHeader();
        GM.SaveStats(forceDummyPoint);
        GA.API.Design.NewEvent("Game:SaveGame", 1, playerMovement.transform.position);
    }

    public int GetEntryPoints()
    {
        // The list is rebuilt from the current scene on each call, replacing any earlier contents.
        _exitPoints = FindObjectsOfType<ExitPoint>();

        for (int a = 0; a < _exitPoints.Length; a++)
        {
            // The first object named "StartPoint" that has not yet been used wins, and it is
            // marked used, so later calls fall through to the ID search.
            if (_exitPoints[a].gameObject.name == "StartPoint" && !_exitPoints[a].gameObject.GetComponent<ExitPoint>().startPointUsed)
            {
                _exitPoints[a].gameObject.GetComponent<ExitPoint>().startPointUsed = true;
                //Found first entry point
                return a;
            }
        }
        
        //Found the correct entry point
        for (int b = 0; b < _exitPoints.Length; b++)
        {
            // Otherwise the first exit point whose ID equals GameManager.entryID wins; for
            // example, if entryID is 3 and the IDs are [1, 3], the result is 1.
            if (_exitPoints[b].ID == GameManager.entryID)
            {
                //Found last exit point
                return b;
            }
        }

        // If nothing matches, index 0 is returned.
        return 0;
    }

    public void ReturnToTitle_GameOver()
    {
        PauseGame();
        // Position and rotation are stored before fading out; the confirmed ReturnToTitle path
        // does the same.
        gameStats.playerTransform_position = playerMovement.transform.position;
        gameStats.playerTransform_rotation = playerMovement.transform.rotation;
        Debug.Log("Return to main menu ... ");

        StartCoroutine(FadeToTitle());
    }
    
    public void ReturnToTitle()
    {
        PauseGame();
        gameStats.playerTransform_position = playerMovement.transform.position;
        gameStats.playerTransform_rotation = playerMovement.transform.rotation;

        // The game stays paused while the notice is open; its callback either leaves for the title
        // screen or resumes.
        NoticeCtrl.Show("Game paused", "Exit to main menu ?", 20, DialogueCallBack_ReturnToMainMenu);
    }

    private void DialogueCallBack_ReturnToMainMenu(bool feedback)
    {
        if (feedback)
        {
            Debug.Log("Return to main menu ... ");
            StartCoroutine(FadeToTitle());
        }
        else
        {
            // Declining restores the time scale, the flags and SFX that ReturnToTitle paused.
            ResumeGame();
        }
    }

    private IEnumerator FadeToTitle()
    {
        // Pooled enemies and effects are despawned before the scene is left.
        PathologicalGames.PoolManager.Pools["Enemy"].DespawnAll();
        PathologicalGames.PoolManager.Pools["Fx"].DespawnAll();

        MasterAudio.StopAllPlaylists();
        // The scene key and entry ID are reset, so the next load starts from the title defaults.
        GameManager.currentScene = "Title";
        GameManager.entryID = 0;
        
        UI_control.ui_Cursor.DisableIcons();
        UI_control.ui_EffectControl.DisableEffectControl();

        playerMovement.DisablePlayer();
        playerMovement.player_Weapon.DestroyAllWeapon();
        playerMovement.player_Flash.DestroyAllFlash();

        GA.API.Design.NewEvent("Game:ReturnToTitle", playerMovement.transform.position);
        

        GM.ui_Control.TweenFadeOut.gameObject.SetActive(true);
        GM.ui_Control.TweenFadeOut.Reset();
        GM.ui_Control.TweenFadeOut.Stop();
        GM.ui_Control.TweenFadeOut.Play();

        // The fade-out runs with timeScale at 0, and this loop waits for it to finish before the
        // scene is switched.
        while (GM.ui_Control.TweenFadeOut.IsPlaying)
        {
            yield return null;
        }

        // The same reparenting as in Do_LoadScene is done before the ReturnToTitle scene loads.
        if (playerMovement.transform.parent.gameObject.name != "Managers")
        {
            playerMovement.transform.parent = transform.parent;
        }

        //---
        Application.LoadLevel("ReturnToTitle");
        // The GameManager state machine is told to take its RETURNTOTITLE transition after the
        // load is requested.
        GM.FSM.Fsm.Event("RETURNTOTITLE");
    }

    void Update()
    {
        GM.Calculate_currentLevelLightColor();

        // While a notice is open, it takes all input (confirm or cancel) and skips the rest of the
        // frame.
        if (NoticeCtrl.IsNotice())
        {
            if (GM.IM.GetConfirm_No())
            {
                NoticeCtrl.ForceCancel();                
            }
            if (GM.IM.GetConfirm_Yes())
            {
                NoticeCtrl.ForceOk();                
            }
            return;
        }

        //If in game over, stop everything
        if (playerInfo.playerStatus.isGameOver) return;

        // The in-game clock is advanced by real frame time scaled by the timeMultiplier field of
        // the stats.
        gameStats.dateTime.AddSeconds(Time.deltaTime * gameStats.timeMultiplier);

        if (gameStats.hp <= 0)
        {
            GameOver();
        }

        //Some control priority
        if (UI_control.IsHelpMenu())
        {
            //Close help menu with escape key
            if (GM.IM.GetEscape())
            {
                UI_control.CloseHelpMenu();
            }
        }
        else
        {
            // Journal and pause keys are ignored while the inventory is open or a load is in
            // progress.
            if (!playerStatus.isInventory && !playerStatus.isLoading)
            {
                //-------------
                if (Input.GetKeyDown(KeyCode.J) && !playerStatus.isInventory && !playerStatus.isGameOver)
                {
                    if (!GM.ui_Control.ui_Journal.gameObject.activeSelf)
                    {
                        GM.ui_Control.ui_Journal.ShowJournal();
                    }
                    else
                    {
                        GM.ui_Control.ui_Journal.HideJournal();
                    }
                }

                // The isPaused check stops the pause key from reopening the exit dialog while it
                // is already shown.
                if (!playerStatus.isInventory && !playerStatus.isGameOver && !playerStatus.isPaused && !playerStatus.isLoading)
                {
                    if (GM.IM.GetPauseMenu())
                    {
                        ReturnToTitle();
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        // The cursor image is refreshed on each physics step, not on each rendered frame.
        UI_control.ui_Cursor.SetCursorImage();
    }

    //---------------------------------------
    //General Function
    //---------------------------------------

    void SendMessageToAll(string tagName, string message, object parameter)
    {
        // The message is sent to each object carrying the given tag; with no such objects, nothing
        // happens.
        GameObject[] hostPlayers = GameObject.FindGameObjectsWithTag(tagName);

        foreach (GameObject hostPlayer in hostPlayers)
        {
            hostPlayer.SendMessage(message, parameter);
        }
    }

    public void CheckEscapePressed()
    {
        if (GM.IM.GetEscape())
        {
            // The Escape key advances this object's own state machine, not GM's.
            FSM.Fsm.Event("NEXT");
        }
    }
}
