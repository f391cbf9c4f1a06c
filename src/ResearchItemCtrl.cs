/*
 * Shows one research slot and runs its timed research. When the base class refreshes the view,
 * UpdateView reads the required material count from item.general and the research time in seconds
 * from item.durability. It then picks one of three states: empty, done (combine button) or pending
 * (research button, enabled only with enough material). OnRearchClick has ResearchSystemCtrl take
 * the materials and starts the Research coroutine. The coroutine advances researchProgressTime
 * frame by frame, then switches the slot to done and reports back. CancelResearch and
 * ResumeResearch let the system pause the work on Hide and restart it from stored seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResearchItemCtrl : ItemCtrl
{
    UISprite ready;
    UISprite done;
    UILabel time;
    UISprite progress;
    UILabel percent;
    UILabel symbol;
    UIWidget requisite;
    UILabel curQty;
    UILabel minQty;
    UIButton research;
    UIButton combine;

    ResearchSystemCtrl researchSystem;

    /// <summary>
    /// Research length in seconds, taken from item.durability in UpdateView.
    /// </summary>
    int reqTime;

    /// <summary>
    /// True only while the Research coroutine runs, so CancelResearch skips slots that are idle.
    /// </summary>
    bool isResearch;

    public bool isDone { get; private set; }
    public int reqCount { get; private set; }
    /// <summary>
    /// Seconds of research done so far. ResearchSystemCtrl.StoreProgress reads it after
    /// CancelResearch, so it keeps its value when the coroutine stops.
    /// </summary>
    public float researchProgressTime { get; private set; }

    void Awake()
    {
        base.Awake();

        icon         = transform.Find("Icon").GetComponent<UISprite>();
        qty          = transform.Find("Qty").GetComponent<UILabel>();
        itemName     = transform.Find("Name").GetComponent<UILabel>();
        time         = transform.Find("Time").GetComponent<UILabel>();
        ready        = transform.Find("Ready").GetComponent<UISprite>();
        done         = transform.Find("Done").GetComponent<UISprite>();
        progress     = transform.Find("Progress").GetComponent<UISprite>();
        percent      = transform.Find("Percent").GetComponent<UILabel>();
        symbol       = transform.Find("Symbol").GetComponent<UILabel>();
        requisite    = transform.Find("Requisite").GetComponent<UIWidget>();
        curQty       = transform.Find("Requisite/CurQty").GetComponent<UILabel>();
        minQty       = transform.Find("Requisite/MinQty").GetComponent<UILabel>();
        research     = transform.Find("Research").GetComponent<UIButton>();
        combine      = transform.Find("Combine").GetComponent<UIButton>();

        viewIcon = icon;

        // Every status widget starts hidden, and UpdateView or Research turns on only the ones the
        // current state needs.
        time.enabled     = false;
        ready.enabled    = false;
        done.enabled     = false;
        progress.fillAmount   = 0.0f;
        percent.enabled       = false;
        symbol.enabled        = false;
        research.gameObject.SetActive(false);
        combine.gameObject.SetActive(false);
    }

    void Start()
    {
        researchSystem = GetComponentInParent<ResearchSystemCtrl>();
    }

    public void AddItem(ItemContainer item, bool done)
    {
        // Set before AddItem(item) because the view refresh it triggers reads isDone.
        isDone = done;
        AddItem(item);
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);

        curQty.text = item.count.ToString();
        // Example: general 5 shows "5" as the minimum and sets reqCount 5.
        minQty.text = ((int)item.item.general).ToString();
        reqCount    = (int)item.item.general;
        time.text   = GetTime((int)item.item.durability);
        reqTime = (int)item.item.durability;

        // A count below 1 is an empty padding slot, so only the icon area remains.
        if(count < 1)
        {
            itemName.enabled = false;
            requisite.gameObject.SetActive(false);
        }
        else
        {
            itemName.enabled = true;

            if(isDone)
            {
                done.enabled = true;
                research.gameObject.SetActive(false);
                combine.gameObject.SetActive(true);
                qty.enabled = true;
                requisite.gameObject.SetActive(false);
            }
            else
            {
                done.enabled = false;
                research.gameObject.SetActive(true);
                combine.gameObject.SetActive(false);
                qty.enabled = false;
                requisite.gameObject.SetActive(true);

                // Example: with reqCount 5, a count of 3 keeps the research button disabled and
                // hides ready and time, while a count of 5 or more enables them.
                if (count < reqCount)
                {
                    ready.enabled = false;
                    research.isEnabled = false;
                    time.enabled = false;
                }
                else
                {
                    ready.enabled = true;
                    research.isEnabled = true;
                    time.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Converts whole seconds to "min : sec", with a zero added before one-digit seconds. For
    /// example, 125 gives "2 : 05" and 600 gives "10 : 00".
    /// </summary>
    string GetTime(int time)
    {
        int min = time / 60;
        int sec = time % 60;

        if(sec < 10)
        {
            return min + " : 0" + sec;
        }
        else
        {
            return min + " : " + sec;
        }
    }

    public override void OnDragStart()
    {
    }

    /// <summary>
    /// Nothing may be dropped on a research slot, so the dragged item is always sent back.
    /// </summary>
    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        itemCtrl.OnDragCancel();
    }

    public override void OnDragEnd()
    {

    }

    public override void OnDragEnd(ItemContainer item)
    {
    }

    /// <summary>
    /// The research system deducts the materials first, then the bar starts from zero.
    /// </summary>
    public void OnRearchClick()
    {
        researchSystem.OnResearch(this);

        // A start time of 0 marks a fresh research, which makes Research show the quantity left
        // after the materials are used.
        StartResearch(0.0f);
    }

    public void OnCombineClick()
    {
        researchSystem.OnCombine(this);
    }

    void StartResearch(float progressTime)
    {
        // Started by name so that StopCoroutine("Research") in CancelResearch can stop it.
        StartCoroutine("Research", progressTime);
    }

    IEnumerator Research(float progressTime)
    {
        isResearch = true;

        research.isEnabled = false;

        ready.enabled = false;
        percent.enabled = true;
        symbol.enabled = true;
        time.color = Color.white;

        requisite.gameObject.SetActive(false);
        qty.enabled = true;

        // Only a fresh start computes the remaining quantity here. On resume, ResumeResearch has
        // already set it through SetQty.
        if (progressTime == 0.0f)
        {
            // Example: a count of 7 with reqCount 5 shows 2.
            qty.text = (count - reqCount).ToString();
        }

        researchProgressTime = progressTime;

        float researchProgress = 0.0f;
        float researchCompleteTime = reqTime;

        // Example: with reqTime 120 and 30 s done, the fill is 0.25, the percent label shows "25"
        // and the time shows "1 : 30". On the last pass the remaining time can be just below zero,
        // and the int cast turns it into "0 : 00".
        while(researchProgressTime <= researchCompleteTime)
        {
            researchProgressTime += Time.deltaTime;
            researchProgress = researchProgressTime / researchCompleteTime;

            progress.fillAmount = researchProgress;
            percent.text        = ((int)(researchProgress * 100.0f)).ToString();
            time.text           = GetTime((int)(researchCompleteTime-researchProgressTime));
            yield return new WaitForEndOfFrame();
        }

        // The bar stays full for half a second before the slot switches to done.
        yield return new WaitForSeconds(0.5f);

        done.enabled        = true;

        progress.fillAmount = 0.0f;
        percent.enabled     = false;
        symbol.enabled      = false;
        time.enabled        = false;

        research.isEnabled = true;
        research.gameObject.SetActive(false);
        combine.gameObject.SetActive(true);

        // The system then sets isEquiped on the matching inventory entries, so a rebuild places
        // this item with the finished research.
        FinishResearch();

        isResearch = false;
    }

    void FinishResearch()
    {
        researchSystem.FinishResearch(this);
    }

    public void SetQty(int qty)
    {
        this.qty.text = qty.ToString();
    }

    public void CancelResearch()
    {
        if(!isResearch)
        {
            return;
        }
            
        isResearch = false;
        StopCoroutine("Research");

        progress.fillAmount = 0.0f;
        // researchProgressTime is left untouched so the caller can still store it.
        percent.text        = 0.ToString();
    }

    /// <summary>
    /// Restarts a pending slot from the seconds stored in itemInfo.value. Done slots, empty slots
    /// and slots never started (value 0) are skipped.
    /// </summary>
    public void ResumeResearch(int qty)
    {
        if(isDone)
        {
            return;
        }

        if(count == 0)
        {
            return;
        }

        if(itemInfo.value > 0.0f)
        {
            SetQty(qty);

            time.enabled  = true;

            StartResearch(itemInfo.value);
        }
    }
}
