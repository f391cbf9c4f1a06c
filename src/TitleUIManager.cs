/*
 * Owns the title screen widgets and their animations. TitleManager.Init passes in GM, after which
 * the version label is shown and the release note is loaded. The logo, title and main-menu
 * coroutines each play an animation and then send NEXT to GM's state machine, so that machine
 * advances only when each animation finishes. Buttons are enabled and disabled as one group.
 * UpdateSlotName shows the selected slot's header text and loads its saved screenshot.
 */
using UnityEngine;
using System.Collections;
using System.IO;

//-------------------
// Title control panel
//-------------------
public class TitleUIManager : MonoBehaviour
{
    //Title UI
    //---
    public UILabel versionLabel;
    /// <summary>
    /// Logo particle system whose turbulence and looping are changed over time by Handle_Logo.
    /// </summary>
    public ParticlePlayground.PlaygroundParticlesC logoParticle; 

    public UIWidget mainMenu_Container;
    public UIWidget title_Container;
    public UIWidget welcome_Container;
    public UIWidget slot_Container;

    //---
    public UISprite releaseNoteBase;
    public UILabel releaseNoteContent;
    //---
    public UIButton start_button;
    public UIButton setting_button;
    public UIButton credit_button;
    public UIButton exit_button;


    //--------
    public UILabel headerLabel;

    //---
    public UILabel slotLabel;

    public UIWidget playDelete;
    public UITexture slotImage;
    /// <summary>
    /// Texture loaded from the slot's SaveShot.png and owned here.
    /// </summary>
    private Texture2D slotShot;

    /// <summary>
    /// Indexed by slot number in UpdateSlotName, so slot n must sit at slots[n]; each entry needs a
    /// UIButton.
    /// </summary>
    public UISprite[] slots;

    private GameManager GM;

    private PlayMakerFSM FSM;

    //-----------
    // Functions
    //-----------
    public void Init(GameManager gameManager)
    {
        GM = gameManager;
        versionLabel.text = GM.versionString;
        LoadReleaseNote();
    }

    /// <summary>
    /// Returns the screen to its welcome state, with the slot panel hidden and the game UI hidden.
    /// </summary>
    public void Reset()
    {
        slot_Container.gameObject.SetActive(false);
        welcome_Container.gameObject.SetActive(true);
        title_Container.gameObject.SetActive(true);
        GM.ui_Control.Hide();
        EnableAllButtons();
    }

    public void EnableAllButtons()
    {
        foreach (UISprite slot in slots)
        {
            slot.GetComponent<UIButton>().isEnabled = true;
        }
        start_button.isEnabled = true;
        setting_button.isEnabled = true;
        credit_button.isEnabled = true;
        exit_button.isEnabled = true;
    }

    public void DisableAllButtons()
    {
        foreach (UISprite slot in slots)
        {
            slot.GetComponent<UIButton>().isEnabled = false;
        }
        start_button.isEnabled = false;
        setting_button.isEnabled = false;
        credit_button.isEnabled = false;
        exit_button.isEnabled = false;
    }

    public IEnumerator Handle_Logo()
    {
        // Timeline from start: turbulence at 4 s, looping off at 4.5 s, NEXT at 5.5 s, and the
        // logo hidden at 7.5 s.
        yield return new WaitForSeconds(4.0f);
        logoParticle.turbulenceScale = 1;
        logoParticle.turbulenceTimeScale = 1;
        yield return new WaitForSeconds(0.5f);
        logoParticle.loop = false;
        yield return new WaitForSeconds(1.0f);
        GM.FSM.Fsm.Event("NEXT");
        yield return new WaitForSeconds(2.0f);
        logoParticle.gameObject.SetActive(false);
    }

    //--------
    public IEnumerator Handle_Title()
    {
        DisableAllButtons();
        dfTweenGroup tweenGroup = title_Container.GetComponent<dfTweenGroup>();
        // Reset, Stop and Play restart the title tween from its beginning.
        tweenGroup.Reset();
        tweenGroup.Stop();
        tweenGroup.Play();

        // One frame passes before IsPlaying is polled.
        yield return new WaitForEndOfFrame();
        while (tweenGroup.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        GM.FSM.Fsm.Event("NEXT");
    }

    public IEnumerator Handle_MainMenuFadeIn()
    {
        mainMenu_Container.gameObject.SetActive(true);

        if (GM.ui_Control.TweenFadeOut.gameObject.activeSelf)
        {
            GM.ui_Control.TweenFadeOut.gameObject.SetActive(false);
        }

        // The StageManager object is switched off, so its Update does not run on the title screen.
        if (GM.SM.gameObject.activeSelf)
        {
            GM.SM.gameObject.SetActive(false);
        }

        dfTweenFloat tween = mainMenu_Container.GetComponent<dfTweenFloat>();
        tween.Stop();
        tween.Play();

        yield return new WaitForEndOfFrame();
        while (tween.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        GM.FSM.Fsm.Event("NEXT");
        // Buttons are re-enabled only after the menu fade-in has finished and the state machine
        // has advanced.
        EnableAllButtons();
    }

    public void UpdateSlotName(int index)
    {
        GameManager.currentHeader = GM.headers[index];
        headerLabel.text = GameManager.currentHeader.saveGameName;
        // A versionString of "0" adds no build line; any other value is appended on a second line.
        if (GameManager.currentHeader.versionString != "0")
        {
            headerLabel.text += "\nbuild: " + GameManager.currentHeader.versionString;
        }
        slotLabel.text = "SAVE SLOT " + index.ToString();

        // The play/delete widget is moved onto the selected slot, at its local origin.
        playDelete.transform.parent = slots[index].transform;
        playDelete.transform.localPosition = Vector3.zero;

        if (!GameManager.currentHeader.isEmpty)
        {
            // Only non-empty slots load a screenshot; empty slots clear the image.
            StartCoroutine(loadImage(GameManager.currentHeader.fullHeaderPath));
        }
        else
        {
            slotImage.mainTexture = null;
        }
    }

    private IEnumerator loadImage(string path)
    {
        // A file URL is built for SaveShot.png inside the slot's full folder path.
        WWW www = new WWW("file:///" + path + "/SaveShot.png");
        yield return www;

        // Each load makes a new texture, so the one shown before is destroyed.
        Destroy(slotShot);
        slotShot = www.texture;
        slotImage.mainTexture = slotShot;
        // The request is disposed after its texture has been taken.
        www.Dispose();
    }

    public void CloseReleaseNote()
    {
        releaseNoteBase.gameObject.SetActive(false);
    }

    public void LoadReleaseNote()
    {
        // The release note panel is used only on the macOS and Windows standalone players.
        if (Application.platform == RuntimePlatform.OSXPlayer || 
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            releaseNoteBase.gameObject.SetActive(true);
            // The note is read from the folder one level above the data folder; if the file is
            // missing, the panel is closed.
            string releaseNotePath = Application.dataPath + "/../Release Note.txt";
            Debug.Log(releaseNotePath);
            if (File.Exists(releaseNotePath))
            {
                releaseNoteContent.text = File.ReadAllText(releaseNotePath);
            }
            else
            {
                CloseReleaseNote();
            }
        }
    }

    void Update()
    {
        // Any key press closes the release note panel.
        if (Input.anyKeyDown)
            CloseReleaseNote();
    }
}
