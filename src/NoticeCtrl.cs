/*
 * Drives one modal yes/no notice box through static members. Awake caches the widgets and Start
 * hides the box. Show displays the text, stores a single callback and plays an opening sound; Ok
 * and Cancel hide the box and pass true or false to that callback. ForceOk and ForceCancel send
 * the matching button the press, release and click messages that a mouse click would produce.
 */
using UnityEngine;
using System.Collections;

public class NoticeCtrl : MonoBehaviour {
    public delegate void NoticeHandler(bool result);

    private static UIWidget notice;
    private static UILabel title;
    private static UILabel context;
    private static BtnCtrl ok;
    private static BtnCtrl cancel;

    /// <summary>
    /// Only the latest Show's callback is kept, because each Show replaces it.
    /// </summary>
    private static NoticeHandler handler;
	
	private void Awake () 
    {
        notice = GetComponent<UIWidget>();
        title = transform.Find("UpperBar/Name").GetComponent<UILabel>();
        context = transform.Find("Bg/Context").GetComponent<UILabel>();
        ok = transform.Find("Yes").GetComponent<BtnCtrl>();
        cancel = transform.Find("No").GetComponent<BtnCtrl>();
	}

    private void Start() {
		Hide ();
	}

	public static void Show(string text, NoticeHandler callback)
    {
        notice.gameObject.SetActive(true);
        context.text = text;
        handler = callback;
    
        MasterAudio.PlaySoundAndForget ("UI_NoticeBox_Open");
    }

    public static void Show(string titleText, string text, int size, NoticeHandler callback)
    {
        notice.gameObject.SetActive(true);
        title.text = titleText;
        context.text = text;
        // This font size stays on the context label for later calls to the two-argument Show,
        // which does not reset it.
        context.fontSize = size;
        handler = callback;
    
        MasterAudio.PlaySoundAndForget ("UI_NoticeBox_Open");
    }

	public static void Hide()
    {
        // Restores both buttons' captured label look, so a pressed or hovered style does not carry
        // over to the next notice.
        ok.Init();
        cancel.Init();
        notice.gameObject.SetActive(false);
    }

    public void Ok()
    {
        // Hiding before the callback runs lets the callback open a new notice without that notice
        // being hidden right afterward.
        Hide();
        handler(true);
    }

    public void Cancel()
    {
        Hide();
        handler(false);
    }

    public static void ForceOk()
    {
        ok.StartCoroutine(SimulateClick(ok.gameObject));        
    }

    public static void ForceCancel()
    {
        cancel.StartCoroutine(SimulateClick(cancel.gameObject));      
    }

    private static IEnumerator SimulateClick(GameObject go)
    {
        UICamera.currentTouch = UICamera.controller;        
        UICamera.currentScheme = UICamera.ControlScheme.Mouse;        
        UICamera.currentTouch.current = go;        
        go.SendMessage("OnPress", (object) true);        

        // Uses the realtime clock, so the 0.1 s hold still passes when the time scale is zero.
        float start = Time.realtimeSinceStartup;        
        while (Time.realtimeSinceStartup < start + 0.1f)
        {            
            yield return null;   
        }        
        go.SendMessage("OnPress", (object)false);         
        yield return new WaitForEndOfFrame();        
        go.SendMessage("OnClick");
    }

    public static bool IsNotice()
    {
        return notice.gameObject.activeSelf;
    }
}
