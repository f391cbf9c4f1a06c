/*
 * Drives a shop panel where items checked in the tab view add up to a price, and a download button
 * is enabled only when the selection is valid and credit covers the total. A download is a
 * coroutine that fills a progress bar over 2.5 seconds. It then deducts the price from
 * stats.credit, has the tab view download the items and asks the parent shop system to update
 * credit. Hiding the panel cancels a running download without charging. IsReady and FinishDownload
 * read stats, which only Init(GameStats) sets.
 */
using UnityEngine;
using System.Collections;

public class ShopCtrl : MonoBehaviour
{
    private UILabel			budget;
    private UILabel			price;
    private UISprite		progress;
    private UILabel			percent;
    private UIButton        download;

    private BtnCtrl			btn;
    private SpTabStripCtrl	tabStrip;
    private SpTabViewCtrl	tabView;
    
    private ShopSystemCtrl	shopSystem;
    
    private GameStats		stats;

    private bool			isDownload;

    void Awake() 
	{
		budget		= transform.Find("Budget/Value"			).GetComponent<UILabel>();
		price		= transform.Find("Price/Value"			).GetComponent<UILabel>();
		progress	= transform.Find("Download/Progress"	).GetComponent<UISprite>();
		percent		= transform.Find("Download/Percent"		).GetComponent<UILabel>();
		download    = transform.Find("Download/Button"		).GetComponent<UIButton>();
		btn			= transform.Find("Download/Button"		).GetComponent<BtnCtrl>();

		tabStrip	= transform.Find("TabStrip"				).GetComponent<SpTabStripCtrl>();
		tabView		= transform.Find("TabView"				).GetComponent<SpTabViewCtrl>();
	}
    
    void Start()
	{
         // This is looked up in Start, so Close and Back need a ShopSystemCtrl on a parent object.
         shopSystem = GetComponentInParent<ShopSystemCtrl>();
    }

    public void Init()
	{
		tabStrip.Init(0);
		tabView.Init(0);
    }
    
    public void Init(PlayerShopInventory inventory)
	{
        gameObject.SetActive(true);
        
        budget.text = "0";
        price.text	= "0";

        progress.fillAmount = 0;
		percent.text	= "0";
      
        tabView.Init(inventory);
        
        // The button state is set from the selection the tab view holds right after it is
        // initialised.
        CheckDownload();
        
        gameObject.SetActive(false);
    }

    public void Init(GameStats stats)
	{
        gameObject.SetActive(true);
        
        this.stats = stats;
        budget.text = stats.credit.ToString();

        gameObject.SetActive(false);
    }
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
        CancelDownload();
        
        ItemDetailCtrl.Hide();
        tabView.ResetHover();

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

    public void OnDownload()
	{
        StartDownload();
    }

    private void StartDownload()
	{
        // The coroutine is started by name so that CancelDownload can stop it with the same
        // string.
        StartCoroutine("Download");
    }

    IEnumerator Download()
	{
        isDownload = true;
        
        // The button and the checkboxes are disabled so that neither the selection nor the price
        // can change during a download.
        download.isEnabled = false;
        btn.Disable();

        DisableCheck();

        float downloadProgressTime = 0;
        float downloadProgress = 0;
        float downloadCompleteTime = 2.5f;

		// The loop runs while elapsed time is at most 2.5, so on the last frame progress can pass
		// 1; for example 2.51 / 2.5 gives a fill of 1.004 and a percent of 100.
		while(downloadProgressTime <= downloadCompleteTime)
		{
            downloadProgressTime += Time.deltaTime;
            downloadProgress = downloadProgressTime / downloadCompleteTime;

			progress.fillAmount	= downloadProgress;
			percent.text		= ((int)(downloadProgress * 100)).ToString();

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.2f);

		progress.fillAmount	= 0;
		percent.text		= "0";

        FinishDownload();
        
        // Only the checkboxes are re-enabled here; the download button stays disabled until
        // OnCheck runs CheckDownload again.
        EnableCheck();

        isDownload = false;
    }

    private void FinishDownload()
	{
        // The cast truncates, so a total of 12.7 would charge 12.
        int totalPrice = (int)tabView.GetTotalPrice();
        
        stats.credit -= totalPrice;
        
        budget.text		= stats.credit.ToString();
        price.text		= "0";
        
        tabView.DownloadItem();
        
        shopSystem.UpdateCredit();
    }

    private bool IsReady()
	{
        if(!tabView.CheckDownload())
		{
            return false;
        }

        int totalPrice = (int)tabView.GetTotalPrice();
        // Credit equal to the total passes; for example, credit 100 with a total of 100 is ready.
        if(stats.credit < totalPrice)
		{
            return false;
        }

        return true;
    }

    private void CheckDownload()
	{
        if(IsReady())
		{
            download.isEnabled = true;
			btn.Enable();
        }
		else
		{
            download.isEnabled = false;
            btn.Disable();
        }
    }

    private void EnableCheck()
	{
        tabView.EnableCheck();
    }
	
    private void DisableCheck()
	{
        tabView.DisableCheck();
    }

    public void OnCheck()
	{
        // The label shows the total before the int cast, while IsReady and FinishDownload use the
        // truncated value.
        price.text = tabView.GetTotalPrice().ToString();
		
        CheckDownload();
    }

    void CancelDownload()
	{
        if(!isDownload)
		{
            return;
        }

        // Cancelling skips FinishDownload, so no credit is taken, and the bar and percent keep
        // their partial values.
        isDownload = false;
        StopCoroutine("Download");
        EnableCheck();
    }

    public void OnSelectTab(int index)
	{
    }
}
