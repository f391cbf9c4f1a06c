/*
 * Plays a timed login screen and then opens the shop. Show resets the bar and labels and enables
 * the button. OnLogin starts the Login coroutine, which fills the progress sprite over a random
 * span, swaps the pulsing access label for the grant label, and after a pause asks the parent
 * ShopSystemCtrl to show the shop. Hide stops a running login before deactivating. Close and Back
 * hand the request to the same parent.
 */
using UnityEngine;
using System.Collections;

public class LoginCtrl : MonoBehaviour
{
    UISprite progress;
    UILabel access;
    UILabel grant;
    UIButton login;
    BtnCtrl btn;

    dfTweenColor accessTween;
    ShopSystemCtrl shopSystem;

    /// <summary>
    /// True only while the Login coroutine runs, so CancelLogin does nothing when no login is in
    /// progress.
    /// </summary>
    bool isLogin = false;

    void Awake()
    {
        // Transform.Find returns null for a missing path, so a renamed child makes the chained
        // GetComponent throw here.
        progress     = transform.Find("Bg/Progress").GetComponent<UISprite>();
        access       = transform.Find("Bg/Access").GetComponent<UILabel>();
        grant        = transform.Find("Bg/Grant").GetComponent<UILabel>();
        login        = transform.Find("Login/Button").GetComponent<UIButton>();
        btn          = transform.Find("Login/Button").GetComponent<BtnCtrl>();
        accessTween  = transform.Find("Bg/Access").GetComponent<dfTweenColor>();
    }

    void Start()
    {
        // Close, Back and FinishLogin all use this parent reference, found once in Start.
        shopSystem = GetComponentInParent<ShopSystemCtrl>();
    }

    void Init()
    {
        progress.fillAmount   = 0.0f;

        access.enabled  = false;
        grant.enabled   = false;

        // Init enables both the UIButton and the BtnCtrl, and Login disables both, so a newly
        // shown panel can start a login again.
        login.isEnabled = true;
        btn.Enable();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Init();
    }

    public void Hide()
    {
        CancelLogin();

        gameObject.SetActive(false);
    }

    public void Close()
    {
        shopSystem.Close(this);
    }

    public void Back()
    {
        shopSystem.Back(this);
    }

    public void OnLogin()
    {
        StartLogin();
    }

    void StartLogin()
    {
        // The coroutine is started by name so that StopCoroutine("Login") in CancelLogin can find
        // and stop it.
        StartCoroutine("Login");
    }

    void FinishLogin()
    {
        shopSystem.ShowShop();
    }

    IEnumerator Login()
    {
        isLogin = true;

        login.isEnabled = false;
        btn.Disable();

        access.enabled = true;
        accessTween.Play();

        float loginProgressTime = 0.0f;
        float loginProgress = 0.0f;
        // Example: with a complete time of 4 s, the fill is 0.5 after 2 s of frames and reaches
        // about 1 on the last pass of the loop.
        float loginCompleteTime = Random.Range(2.5f, 5.0f);

        while(loginProgressTime <= loginCompleteTime)
        {
            loginProgressTime += Time.deltaTime;
            loginProgress = loginProgressTime / loginCompleteTime;

            progress.fillAmount = loginProgress;
            yield return new WaitForEndOfFrame();
        }

        access.enabled = false;
        accessTween.Stop();

        grant.enabled = true;

        // The grant label stays up for 1.5 s before the shop replaces the panel.
        yield return new WaitForSeconds(1.5f);

        FinishLogin();

        isLogin = false;
    }

    void CancelLogin()
    {
        if(!isLogin)
        {
            return;
        }

        isLogin = false;
        // A stopped login never calls FinishLogin, and the bar and labels stay as they are until
        // the next Show runs Init.
        StopCoroutine("Login");
        accessTween.Stop();
    }
}
