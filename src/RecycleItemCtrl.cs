/*
 * One input slot of the recycle screen. It shows an item, refuses drags, and when its button is
 * clicked it runs a 2.5-second timed recycle that turns the stack into a list of output
 * containers. RecycleSystemCtrl starts the job, receives FinishRecycle when the timer ends and
 * reads recycleList. Progress is kept in recycleProgressTime rather than inside the coroutine, so
 * Pause and Resume, and Copy to another slot, carry a running job without losing time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecycleItemCtrl : ItemCtrl {
    
    private UILabel weight;
    private UISprite lbIcon;
    private UIButton recycle;

    private UISprite progress;

    private RecycleSystemCtrl recycleSystem;
    
    /// <summary>
    /// Set at the coroutine's first step and cleared when it finishes or is cancelled; pausing
    /// leaves it set so Resume knows to restart.
    /// </summary>
    public bool isRecycle { get; private set; }
    public float recycleProgressTime { get; private set; }

    public List<ItemContainer> recycleList { get; private set; }

    private void Awake () 
    {
        base.Awake();

		icon = transform.Find("Icon").GetComponent<UISprite>();
		qty = transform.Find("Qty").GetComponent<UILabel>();
		itemName = transform.Find("Name").GetComponent<UILabel>();

        weight = transform.Find("Weight").GetComponent<UILabel>();
		lbIcon = transform.Find("lbIcon").GetComponent<UISprite>();
		recycle = transform.Find("Recycle").GetComponent<UIButton>();

        progress = transform.Find("Progress").GetComponent<UISprite>();
        viewIcon = icon;

        recycleList = new List<ItemContainer>();
        progress.fillAmount = 0f;
	}

    private void Start()
    {
        recycleSystem = GetComponentInParent<RecycleSystemCtrl>();
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);
        weight.text = item.item.weight.ToString("n2");

        // An empty slot hides its name, weight and list icon and disables the recycle button.
        if (count < 1)
        {
            itemName.enabled = false;
            weight.enabled = false;
			lbIcon.enabled = false;
            recycle.isEnabled = false;
        }
        else
        {
            itemName.enabled = true;
            weight.enabled = true;
			lbIcon.enabled = true;
            recycle.isEnabled = true;
        }
    }

    public override void OnDragStart()
    {

    }

    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        // Anything dropped here is cancelled, so the input list can't be edited by dragging.
        itemCtrl.OnDragCancel();
    }

    public override void OnDragEnd()
    {

    }

    public override void OnDragEnd(ItemContainer item)
    {
    }
        
    public void OnClickBtn()
    {
        recycleSystem.StartRecycle(this);
    }

    private List<ItemContainer> RecycleItem()
    {
        List<ItemContainer> items = new List<ItemContainer>();

        for (int i = 0; i < itemInfo.item.RC_Key.Count; i++)
        {
            ItemContainer item = new ItemContainer();
            item.Init(itemInfo.item.RC_Key[i], itemInfo.item.RC_Value[i]);
            items.Add(item);
        }

        return items;
    }

    private void RecycleItems()
    {
        recycleList.Clear();

        if (itemInfo.item.RC_Key.Count == 0)
            return;

        // Each unit of the stack yields a full set, so a count of 2 with keys a and b worth 3 and
        // 1 gives a3, b1, a3, b1.
        for (int i = 0; i < itemInfo.count; i++)
        {
            List<ItemContainer> items = RecycleItem();

            foreach (ItemContainer item in items)
            {
                recycleList.Add(item);
            }
        }
        // The slot's stack is then emptied; with no recycle keys the method returned earlier,
        // leaving the count unchanged and the list empty.
        UpdateCount(0);
    }

    public void StartRecycle()
    {
        // Only a fresh start zeroes the timer; ResumeRecycle reruns Recycle with the stored time.
        recycleProgressTime = 0f;
        this.StartCoroutine("Recycle");
    }

    private IEnumerator Recycle()
    {
        isRecycle = true;
        recycle.isEnabled = false;

        float recycleProgress = 0f;
		float recycleCompleteTime = 2.5f;

        // The timer advances by Time.deltaTime, so it stalls while the time scale is zero; at 1.25
        // s the bar is half filled.
        while (recycleProgressTime <= recycleCompleteTime)
        {
            recycleProgressTime += Time.deltaTime;
            recycleProgress = recycleProgressTime / recycleCompleteTime;
            progress.fillAmount = recycleProgress;

            yield return new WaitForEndOfFrame();
        }
        RecycleItems();
        progress.fillAmount = 0f;        
        recycle.isEnabled = true;
        
        isRecycle = false;

        recycleSystem.FinishRecycle(this);
    }

    public void CancelRecycle()
    {
        if (isRecycle == false)
            return;

        isRecycle = false;

        this.StopCoroutine("Recycle");
        progress.fillAmount = 0f;
        recycle.isEnabled = true;
    }

    private void PauseRecycle()
    {
        if (isRecycle == false)
            return;

        // Unlike CancelRecycle, this keeps isRecycle and recycleProgressTime, so ResumeRecycle
        // continues from the same point.
        this.StopCoroutine("Recycle");
        progress.fillAmount = 0f;
        recycle.isEnabled = true;
    }

    private void ResumeRecycle()
    {
        if (isRecycle == false)
            return;

        this.StartCoroutine("Recycle");
    }

    public override void ShowItemDetail()
    {
        base.ShowItemDetail();

        Vector2 pos = recycleSystem.gameObject.transform.localPosition;
        ItemDetailCtrl.Show(itemInfo, pos.x - 293, pos.y + 85);
    }

    public override void HideItemDetail()
    {
        base.HideItemDetail();

        ItemDetailCtrl.Hide();
    }

    public override void Pause()
    {
        base.Pause();

        PauseRecycle();
    }

    public override void Resume()
    {
        base.Resume();

        ResumeRecycle();
    }
    
    public override void Copy(ItemCtrl item)
    {
        base.Copy(item);

        // A slot copying itself stops here. Otherwise the running job moves to this slot and the
        // source is reset, so only one slot holds it.
        if (this == item)
            return;

        RecycleItemCtrl recycleItem = item as RecycleItemCtrl;

        isRecycle = recycleItem.isRecycle;
        recycleProgressTime = recycleItem.recycleProgressTime;

        recycleItem.Reset();
    }

    public override void Reset()
    {
        base.Reset();

        isRecycle = false;
        recycleProgressTime = 0f;
    }
}
