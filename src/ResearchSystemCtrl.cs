/*
 * Runs the research panel and keeps research going while the panel is hidden. In inventory
 * entries, isEquiped marks finished research and value holds the seconds done. Init(inventory)
 * stores the inventory and registers for timer ticks; Init() then rebuilds the grid. The rebuild
 * first folds any time counted while hidden into entries, then sorts entries into finished,
 * in-progress and startable lists, and creates slots in that order padded to a page. Show resumes
 * slot coroutines. Hide stops them, writes each slot's seconds back to the inventory and restarts
 * the timer if anything is still running. OnTimer then adds to progress through UpdateResearch.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchSystemCtrl : MonoBehaviour, ITimerNotify
{
    UIGrid itemGrid;
    ScrollBarCtrl scrollBar;
    /// <summary>
    /// Each clone must carry a ResearchItemCtrl, which AddItem fetches from it.
    /// </summary>
    public GameObject itemPrefab;

    /// <summary>
    /// Slots in the order they were added to the grid. Rearrange and Resize depend on this order.
    /// </summary>
    List<ResearchItemCtrl> itemList;
    List<ItemCtrl> materialList;
    List<ItemContainer> researchList;
    List<ItemContainer> progressList;

    PlayerResearchInventory inventory;

    public BioLabSystemCtrl bioLabSystem;

    UIMgr uiManager;

    /// <summary>
    /// Number of slots visible at once. It matches the page value in ScrollBarCtrl.
    /// </summary>
    int page;

    void Awake()
    {
        itemGrid = transform.Find("Material/ScrollView/ItemGrid").GetComponent<UIGrid>();
        scrollBar = transform.Find("Material/ScrollBar").GetComponent<ScrollBarCtrl>();

        uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();

        page = 6;
    }

    void Update()
    {
        // The wheel scrolls the list only while the pointer is over a research slot or one of its
        // children.
        if(NGUITools.FindInParents<ResearchItemCtrl>(UICamera.hoveredObject) == null)
        {
            return;
        }

        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if(wheel != 0.0f)
        {
            if(wheel > 0.0f)
            {
                scrollBar.Up();
            }
            else
            {
                scrollBar.Down();
            }
        }
    }

    public void Init(PlayerResearchInventory inventory)
    {
        this.inventory = inventory;
        // OnTimer counts every tick as one second of research.
        uiManager.InitTimer(this, 1.0f);
    }

	public void Init()
    {
        // Active only while building, so Init always leaves the panel hidden until Show.
        gameObject.SetActive(true);

        // InitResearch must run first, because it can mark entries finished, which moves them from
        // the in-progress list to the finished list in InitMaterial.
        InitResearch();
        InitMaterial();
        InitItem();

        gameObject.SetActive(false);
	}

    void InitResearch()
    {
        // The timer stops so that no tick adds to researchTime while the stored time is being
        // folded in.
        StopResearch();
        UpdateResearch();
    }

    void UpdateResearch()
    {
        foreach(ItemContainer item in inventory.itemContainer)
        {
            if (item.count == 0)
            {
                continue;
            }

            if(item.isEquiped)
            {
                continue;
            }

            // Example: durability 120, value 100 and researchTime 30 give 130, which is clamped to
            // 120, and the entry is then marked finished.
            if(item.value > 0.0f)
            {
                // researchTime holds the seconds counted since the last update.
                item.value += inventory.researchTime;

                if(item.value > item.item.durability)
                {
                    item.value = item.item.durability;
                }

                if(item.value == item.item.durability)
                {
                    item.isEquiped = true;
                }
            }
        }
        // Added once: the next update adds only the seconds counted after this one.
        inventory.researchTime = 0.0f;
    }

    void InitMaterial()
    {
        materialList = new List<ItemCtrl>();
        foreach (ItemCtrl item in uiManager.GetMaterialList())
        {
            // A material is listed only if an unstarted entry with the same name exists (count
            // above 0, not finished, value 0).
            if (IsResearchable(item.title))
            {
                materialList.Add(item);
            }
        }

        researchList = new List<ItemContainer>();
        foreach (ItemContainer item in inventory.itemContainer)
        {
            if (item.count == 0)
            {
                continue;
            }

            if(item.isEquiped)
            {
                researchList.Add(item);    
            }
        }

        progressList = new List<ItemContainer>();
        foreach (ItemContainer item in inventory.itemContainer)
        {
            if (item.count == 0)
            {
                continue;
            }

            if (item.isEquiped)
            {
                continue;
            }

            if (item.value > 0.0f)
            {
                progressList.Add(item);
            }
        }
    }

    bool IsResearchable(string title)
    {
        foreach (ItemContainer item in inventory.itemContainer)
        {
            if (item.count == 0)
            {
                continue;
            }

            if (item.isEquiped)
            {
                continue;
            }

            if(item.value > 0.0f)
            {
                continue;
            }

            if (item.item.itemName == title)
            {
                return true;
            }
        }

        return false;
    }

    void InitItem()
    {
        itemList = new List<ResearchItemCtrl>();
        // Every remaining child is also detached, so old slots no longer count among the grid's
        // children when new ones are added.
        Radical.DestroyChildren(itemGrid.transform);
        foreach (Transform t in itemGrid.GetChildList())
        {
            t.parent = null;
        }

        // Order on screen: finished, in progress, startable materials, then empty padding.
        foreach (ItemContainer item in researchList)
        {
            AddItem(item, true);
        }

        foreach (ItemContainer item in progressList)
        {
            AddItem(item, false);
        }

        foreach(ItemCtrl item in materialList)
        {
            AddItem(item.itemInfo, false);
        }

        // Example: 4 slots get 2 empty ones to fill a page of 6, and 8 slots get none.
        if(itemList.Count < page)
        {
            int empty = page - itemList.Count;
            for (int i = 0; i < empty; i++)
            {
                ItemContainer candidate = new ItemContainer();
                candidate.InitEmpty();
                AddItem(candidate, false);
            }
        }

        itemGrid.repositionNow = true;

        Rearrange();

        scrollBar.Init();
    }

    void AddItem(ItemContainer item, bool done)
    {
        GameObject itemPrefabClone = Instantiate(itemPrefab);
        itemGrid.AddChild(itemPrefabClone.transform);
        itemPrefabClone.transform.localScale = Vector3.one;
        itemPrefabClone.transform.localRotation = Quaternion.Euler(Vector3.zero);
        ResearchItemCtrl itemCtrl = itemPrefabClone.GetComponent<ResearchItemCtrl>();

        itemCtrl.AddItem(item, done);

        itemList.Add(itemCtrl);

        // Finished slots show the inventory quantity from QueryItem, not the research count.
        if(done)
        {
            int qty = uiManager.QueryItem(item);
            itemCtrl.SetQty(qty);
        }
    }

    /// <summary>
    /// Moves the non-empty items to the front and keeps their order, with empty containers after
    /// them. For example, counts [3,0,5] become [3,5,empty]. Each slot then redraws from its new
    /// container.
    /// </summary>
    void Rearrange()
    {
        List<ItemContainer> rearrangeList = new List<ItemContainer>();

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemContainer candidate = new ItemContainer();
            candidate.InitEmpty();
            rearrangeList.Add(candidate);
        }

        int count = 0;
        foreach (ResearchItemCtrl itemCtrl in itemList)
        {
            if (itemCtrl.count == 0)
            {
                continue;
            }

            rearrangeList[count].Copy(itemCtrl.itemInfo);
            count++;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].UpdateItem(rearrangeList[i]);
        }

        Resize();
    }

    /// <summary>
    /// count ends at the index of the first empty slot, or at the last index if no slot is empty.
    /// Example: 10 slots with 7 filled give count 7, hide slots 7 to 9 and call Adjust(7). With 8
    /// slots all filled, count is 7 and Adjust(8) is called.
    /// </summary>
    void Resize()
    {
        int count = -1;
        foreach (ResearchItemCtrl itemCtrl in itemList)
        {
            count++;

            if(itemCtrl.count == 0)
            {
                break;
            }
        }

        int hiddenCount = 0;
        for(int i=page; i<itemList.Count; i++)
        {
            if(itemList[i].count == 0)
            {
                itemList[i].Hide();
                hiddenCount++;
            }
        }

        if(hiddenCount > 0)
        {
            scrollBar.Adjust(count);
        }
        else
        {
            scrollBar.Adjust(count + 1);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Every non-empty slot is offered a resume. ResumeResearch itself skips finished and
        // unstarted slots.
        foreach (ResearchItemCtrl item in itemList)
        {
            if (item.count == 0)
            {
                continue;
            }

            int qty = uiManager.QueryItem(item.itemInfo);
            item.ResumeResearch(qty);
        }

        // A second pass sets the shown quantity on every non-empty slot, including finished ones.
        foreach (ResearchItemCtrl itemCtrl in itemList)
        {
            if (itemCtrl.count == 0)
            {
                continue;
            }

            int qty = uiManager.QueryItem(itemCtrl.itemInfo);
            itemCtrl.SetQty(qty);
        }
    }

    public void Hide()
    {
        // Already hidden (Back, then the lab's Close): its progress is stored and the timer runs.
        if(!gameObject.activeSelf)
        {
            return;
        }

        gameObject.SetActive(false);

        if(itemList == null)
        {
            return;
        }
            
        // All coroutines are stopped before storing, so each researchProgressTime is final when it
        // is read.
        foreach (ResearchItemCtrl item in itemList)
        {
            item.CancelResearch();
        }
            
        foreach (ResearchItemCtrl item in itemList)
        {
            StoreProgress(item);
        }

        // researchTime is reset and the timer is started only if some entry still has research in
        // progress.
        StartResearch();

        uiManager.Rearrange();
    }

    public void Close()
    {
        bioLabSystem.OnClose();
    }

    public void Back()
    {
        bioLabSystem.Show();
        // The lab is shown first; Hide then stores progress and restarts the timer.
        Hide();
    }

    public void OnResearch(ResearchItemCtrl item)
    {
        uiManager.UpdateQty(item.title, item.reqCount);
    }

    public void FinishResearch(ResearchItemCtrl item)
    {
        // Every entry with the slot's title is marked finished, whatever its count.
        foreach(ItemContainer inv in inventory.itemContainer)
        {
            if(inv.item.itemName == item.title)
            {
                inv.isEquiped = true;
            }
        }
    }

    public void OnCombine(ResearchItemCtrl item)
    {
        bioLabSystem.OnCombine(item);
        Hide();
    }

    void StoreProgress(ResearchItemCtrl item)
    {
        if(item.count == 0)
        {
            return;
        }

        // The seconds are written into every non-empty entry whose name matches the slot's title.
        foreach(ItemContainer candidate in inventory.itemContainer)
        {
            if(candidate.count == 0)
            {
                continue;
            }
                
            if(candidate.item.itemName == item.title)
            {
                candidate.value = item.researchProgressTime;
            }
        }
    }

    void StartResearch()
    {
        // Reset even when no research is running, so no earlier count is carried into later
        // updates.
        inventory.researchTime = 0.0f;
        if(!IsResearch())
        {
            return;
        }

        uiManager.StartTimer();
    }

    void StopResearch()
    {
        uiManager.StopTimer();
    }

    public void ResumeResearch()
    {
        if(!IsResearch())
        {
            return;
        }

        uiManager.StartTimer();
    }

    /// <summary>
    /// Uses the same test as the in-progress list: count above 0, not finished, and value above 0.
    /// </summary>
    bool IsResearch()
    {
        foreach(ItemContainer item in inventory.itemContainer)
        {
            if(item.count == 0)
            {
                continue;
            }

            if(item.isEquiped)
            {
                continue;
            }

            if(item.value > 0.0f)
            {
                return true;
            }
        }

        return false;
    }

    public void PauseResearch()
    {
        uiManager.StopTimer();
    }

    public void OnTimer(int count)
    {
        // Each tick adds one second and folds it in at once; UpdateResearch then sets researchTime
        // back to zero.
        inventory.researchTime++;
        UpdateResearch();
    }
}
