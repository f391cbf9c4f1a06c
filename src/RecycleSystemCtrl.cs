/*
 * Runs the recycle screen: a scrolling grid of input slots built from the UI manager's recycle
 * list, and a fixed row of three output slots. Show rebuilds both grids from scratch. When a
 * slot's job finishes, its products fill the output slots, its item leaves the shared recycle list
 * and the input grid is compacted; two seconds later the outputs move to the inventory. Compaction
 * pauses every running job, shifts items and their job state toward the front, then resumes them.
 * Hiding cancels jobs and moves any pending outputs at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecycleSystemCtrl : MonoBehaviour {

    public GameObject itemPrefab;
    public GameObject itemPrefabR;
    private UIGrid itemGrid;
    private UIGrid itemGridR;

    private List<RecycleItemCtrl> itemList;
    private List<RecycleItemRCtrl> itemListR;

    private List<ItemCtrl> recycleList;
    private ScrollBarCtrl scrollBar;
    private UIMgr uiManager;

    /// <summary>
    /// The minimum number of input slots; the grid is padded with empty slots up to this count.
    /// </summary>
    private int page;

    /// <summary>
    /// A hidden scratch slot that feeds each produced container through UpdateItemR.
    /// </summary>
    private ItemCtrl temp;

    public PrintSystemCtrl printSystem;

    private bool isMoveRecycle;
	
	private void Awake()
    {	
		itemGrid = transform.Find("Input/ScrollView/ItemGrid").GetComponent<UIGrid>();
        itemGridR = transform.Find("Output/ItemGrid").GetComponent<UIGrid>();

        scrollBar = transform.Find("Input/ScrollBar").GetComponent<ScrollBarCtrl>();

        temp = transform.Find("Temp").GetComponent<ItemCtrl>();
        uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
        page = 6;
	}

    private void Update()
    {
        // The wheel scrolls the input list only while the pointer is over an input slot or one of
        // its children.
        if (NGUITools.FindInParents<RecycleItemCtrl>(UICamera.hoveredObject) == null)
            return;

        float scroll = Input.GetAxis("Mouse ScrollWheel");

        if (scroll != 0)
        {
            if (scroll > 0)
                scrollBar.Up();
            else
                scrollBar.Down();
        }
    }

	private void Init () 
    {
        recycleList = uiManager.GetRecycleList();
        InitItem();
        InitItemR();
    }

    private void InitItem()
    {
        //Init 시 MissingReferenceException 발생으로 넣은 코드
        this.gameObject.SetActive(true);

        itemList = new List<RecycleItemCtrl>();

		Radical.DestroyChildren(itemGrid.transform);

        // The old children are also unparented, so the grid's child list no longer contains them
        // when new slots are added and repositioned.
        foreach (Transform child in itemGrid.GetChildList())
        {
            child.parent = null;
        }

        // Creates max(page, recycleList.Count) slots, so 2 items give 6 slots and 9 items give 9.
        if (recycleList.Count < page)
        {
            for (int i = 0; i < page; i++)
            {
                ItemContainer item = new ItemContainer();
                item.InitEmpty();
                AddItem(item);
            }
        }
        else
        {
            for (int i = 0; i < recycleList.Count; i++)
            {
                ItemContainer item = new ItemContainer();
                item.InitEmpty();
                AddItem(item);
            }
        }

        int j = 0;
        // Slot j mirrors recycleList[j]; FinishRecycle relies on this positional match when it
        // removes an entry.
        foreach (ItemCtrl item in recycleList)
        {
            itemList[j].UpdateItem(item.itemInfo);
            j++;
        }

        itemGrid.repositionNow = true;
        Rearrange();
        scrollBar.Init();

        this.gameObject.SetActive(false);       
    }

    private void InitItemR()
    {
        //Init 시 MissingReferenceException 발생으로 넣은 코드
        this.gameObject.SetActive(true);

        itemListR = new List<RecycleItemRCtrl>();

		Radical.DestroyChildren(itemGridR.transform);

        foreach (Transform child in itemGridR.GetChildList())
        {
            child.parent = null;
        }
        
        for (int i = 0; i < 3; i++)
        {
            ItemContainer item = new ItemContainer();
            item.InitEmpty();
            AddItemR(item);
        }
        
        itemGridR.repositionNow = true;      

        this.gameObject.SetActive(false);       
    }

    private void AddItem(ItemContainer item)
    {
        GameObject itemObject = Instantiate(itemPrefab);

        itemGrid.AddChild(itemObject.transform);
        itemObject.transform.localScale = Vector3.one;
        itemObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

        itemObject.GetComponent<RecycleItemCtrl>().AddItem(item);
        itemList.Add(itemObject.GetComponent<RecycleItemCtrl>());
    }

    private void AddItemR(ItemContainer item)
    {
        GameObject itemObject = Instantiate(itemPrefabR);

        itemGridR.AddChild(itemObject.transform);
        itemObject.transform.localScale = Vector3.one;
        itemObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        
        itemObject.GetComponent<RecycleItemRCtrl>().AddItem(item);
        itemListR.Add(itemObject.GetComponent<RecycleItemRCtrl>());
    }

    private void UpdateItemR(ItemCtrl itemCtrl)
    {
        // The first pass tops up output slots that hold the same item, skips full ones, and stops
        // once the incoming stack is used up.
        foreach (RecycleItemRCtrl item in itemListR)
        {            
            // 같은 종류의 아이템이 있는경우
            if (item.title == itemCtrl.title)
            {
                if (item.count == item.maxCount)
                    continue;

                itemCtrl.OnMoveStart();
                item.OnDragDrop(itemCtrl);

                if (itemCtrl.count == 0)
                    return;
            }
        }

        // The second pass tries only the first empty output slot; if its category doesn't fit, the
        // item is not placed anywhere.
        foreach (RecycleItemRCtrl item in itemListR)
        {
            if (item.count == 0)
            {
                if (item.CheckCategory(itemCtrl.category) == true)
                {
                    itemCtrl.OnMoveStart();
                    item.OnDragDrop(itemCtrl);
                }
                break;
            }
        }
    }

    public void Show()
    {
        Init();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        CancelRecycle();
        ItemDetailCtrl.Hide();
        ResetHover();
        this.gameObject.SetActive(false);
        uiManager.Rearrange();
    }
    
    private void Rearrange()
    {
        Pause();

        // One empty container per slot, filled in order with the non-empty items so gaps close: A,
        // empty, B becomes A, B, empty.
        List<ItemContainer> tempList = new List<ItemContainer>();

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemContainer item = new ItemContainer();
            item.InitEmpty();
            tempList.Add(item);
        }

        int index = 0;
        foreach (RecycleItemCtrl item in itemList)
        {
            if (item.count == 0)
                continue;

            tempList[index].Copy(item.itemInfo);

            index++;
        }

        // 목록에 있던 아이템 백업
        Copy();

        // 비어있는 슬롯에 백업한 아이템 넣음
        for (int i = 0; i < itemList.Count; i++)
        {
            // Content is written after Copy has moved the job state, so each item lands in the
            // slot that now carries its progress.
            itemList[i].UpdateItem(tempList[i]);
        }

        Resize();
        Resume();
    }

    private void Resize()
    {
        // Ends as the index of the first empty slot, or Count - 1 when every slot is full.
        int extraSlot = -1;

        foreach(RecycleItemCtrl item in itemList)
        {
            extraSlot++;   
            
            if (item.count == 0)
                break;            
        }

        int hiddenCount = 0;
        // Empty slots past the first page are hidden, so the list doesn't scroll through blank
        // rows.
        for (int i = page; i < itemList.Count; i++)
        {
            if (itemList[i].count == 0)
            {
                itemList[i].Hide();
                hiddenCount++;
            }
        }

        // With page 6 and seven items in eight slots, extraSlot is 7 and one slot hides, giving
        // Adjust(7); with all eight full it is Adjust(8); with three items in six slots it is
        // Adjust(4).
        if (hiddenCount > 0)
        {
            scrollBar.Adjust(extraSlot);
        }
        else
        {
            scrollBar.Adjust(extraSlot + 1);
        }
    }

    public void StartRecycle(RecycleItemCtrl itemCtrl)
    {
        itemCtrl.StartRecycle();
    }

    public void FinishRecycle(RecycleItemCtrl itemCtrl)
    {
        // Output slots reject drops while inactive, so they are opened only for this transfer.
        foreach (RecycleItemRCtrl item in itemListR)
            item.Activate();

        foreach (ItemContainer item in itemCtrl.recycleList)
        {
            temp.AddItem(item);
            UpdateItemR(temp);
        }

        foreach (RecycleItemRCtrl item in itemListR)
            item.Deactivate();

        int index = itemList.IndexOf(itemCtrl);

        // The finished slot's index is used on recycleList, so both lists must share one order;
        // the entry is emptied before it is removed.
        recycleList[index].UpdateCount(0);       
        recycleList.RemoveAt(index);       
       
        Rearrange();
        MoveToInventory();        
    }

    private void MoveToInventory()
    {
        // Restarting cancels any earlier pending move, so only one two-second timer runs.
        this.StopCoroutine("MoveRecycle");
        this.StartCoroutine("MoveRecycle");
    }

    private IEnumerator MoveRecycle()
    {
        isMoveRecycle = true;
        yield return new WaitForSeconds(2);

        MoveRecycleItem();
        isMoveRecycle = false;
    }

    private void MoveRecycleItem()
    {
        foreach (RecycleItemRCtrl item in itemListR)
            item.Activate();

        foreach (RecycleItemRCtrl item in itemListR)
        {
            if (item.count == 0)
                continue;

            uiManager.MoveToInventory(item);
        }

        foreach (RecycleItemRCtrl item in itemListR)
            item.Deactivate();
    }

    private void CancelRecycle()
    {
        if (itemList == null)
            return;

        foreach(RecycleItemCtrl item in itemList)
        {
            item.CancelRecycle();
        }

        // Jobs are cancelled first. If outputs were still waiting for the timer, they move to the
        // inventory now instead of being left in the slots.
        if (isMoveRecycle == false)
            return;

        isMoveRecycle = false;

        this.StopCoroutine("MoveRecycle");
        MoveRecycleItem();
    }

    public void Close()
    {
        printSystem.OnClose();
    }

    public void Back()
    {
        printSystem.Show();
        Hide();
    }

    private void Copy()
    {
        List<ItemCtrl> tempList = new List<ItemCtrl>();

        foreach (RecycleItemCtrl item in itemList)
        {
            if (item.count == 0)
                continue;

            tempList.Add(item);
        }

        // Front slots take over the job state of the non-empty slots in order, and each source
        // slot other than itself is reset.
        for (int i = 0; i < tempList.Count; i++ )
        {
            itemList[i].Copy(tempList[i]);
        }
    }

    private void Pause()
    {
        // Pausing stops each slot's coroutine but keeps its progress, so Rearrange can shift it
        // and Resume restarts it.
        foreach (RecycleItemCtrl item in itemList)
        {
            item.Pause();
        }
    }

    private void Resume()
    {
        foreach (RecycleItemCtrl item in itemList)
        {
            item.Resume();
        }
    }

    private void ResetHover()
    {
        if (itemList == null)
            return;

        foreach (RecycleItemCtrl item in itemList)
        {
            item.ResetHover();
        }
    }
}
