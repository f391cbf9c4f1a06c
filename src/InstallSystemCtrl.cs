/*
 * Runs the weapon install panel. Show takes an inventory row holding a gun, fills the output side
 * with its icon, name, weight and description, and builds one part slot per slot type, filled from
 * the gun's sub-containers. When a slot reports a drop or a drag end, its contents are copied back
 * into the gun's matching sub-container. The stats bars, effect rows and the inventory row are
 * then refreshed. Hide deactivates the panel and unlocks the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstallSystemCtrl : MonoBehaviour
{
    /// <summary>
    /// Count of part slots built and effect rows shown. Awake finds exactly this many effect
    /// widgets, and the gun must supply this many slot types and sub-containers.
    /// </summary>
    private const int partSlotCount = 3;

    public GameObject itemPrefab;

    private UIGrid itemGrid;

    private UISprite icon;
    private UILabel title;
    private UILabel weight;
    private UILabel detail;

    private List<ItemCtrl> itemList;

    private InventoryItemCtrl item;

    private List<Item.InstallType> typeList;
    private List<UIWidget> effectList;
    private List<UILabel> effectName;
    private List<UILabel> effectValue;

    private WeaponInfoCtrl stats;

    private UIMgr uiManager;

    void Awake()
    {
        itemGrid = transform.Find("Bg/Input/ItemGrid").GetComponent<UIGrid>();
        icon = transform.Find("Bg/Output/Icon").GetComponent<UISprite>();
        title = transform.Find("Bg/Output/Name").GetComponent<UILabel>();
        weight = transform.Find("Bg/Output/Weight").GetComponent<UILabel>();
        detail = transform.Find("Bg/Output/Details").GetComponent<UILabel>();

        itemList = new List<ItemCtrl>();

        typeList = new List<Item.InstallType>();

        effectList = new List<UIWidget>();
        effectList.Add(transform.Find("Bg/Output/Effects/EffectA").GetComponent<UIWidget>());
        effectList.Add(transform.Find("Bg/Output/Effects/EffectB").GetComponent<UIWidget>());
        effectList.Add(transform.Find("Bg/Output/Effects/EffectC").GetComponent<UIWidget>());

        effectName = new List<UILabel>();
        effectName.Add(transform.Find("Bg/Output/Effects/EffectA/Name").GetComponent<UILabel>());
        effectName.Add(transform.Find("Bg/Output/Effects/EffectB/Name").GetComponent<UILabel>());
        effectName.Add(transform.Find("Bg/Output/Effects/EffectC/Name").GetComponent<UILabel>());

        effectValue = new List<UILabel>();
        effectValue.Add(transform.Find("Bg/Output/Effects/EffectA/Value").GetComponent<UILabel>());
        effectValue.Add(transform.Find("Bg/Output/Effects/EffectB/Value").GetComponent<UILabel>());
        effectValue.Add(transform.Find("Bg/Output/Effects/EffectC/Value").GetComponent<UILabel>());

        stats = transform.Find("Bg/Output/StatsBg").GetComponent<WeaponInfoCtrl>();

        uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
    }

    /// <summary>
    /// The row is remembered even when already flagged as installing, so Hide can still unlock it.
    /// The panel is only rebuilt when the flag is clear.
    /// </summary>
    void Init(InventoryItemCtrl item)
    {
        this.item = item;

        if (item.isInstall) return;

        InitOutput(item.itemInfo);
        InitInput(item.itemInfo);
    }

    void InitInput(ItemContainer item)
    {
        Item_GunWeapon gun = item.item as Item_GunWeapon;

        Radical.DestroyChildren(itemGrid.transform);
        // Old slots are also unparented, so only the slots created below are children of the grid
        // when it repositions.
        foreach (Transform child in itemGrid.GetChildList()) child.parent = null;

        itemList.Clear();

        typeList.Clear();

        for (int ix=0; ix<partSlotCount; ++ix)
        {
            ItemContainer equipItem = new ItemContainer();
            equipItem.InitEmpty();
            AddItem(equipItem, gun.installSlotTypeList[ix], ix);
        }

        int index = 0;

        // Slots were added in order 0 to 2, so the running index pairs each slot with the
        // sub-container at the same position.
        foreach(ItemCtrl slot in itemList)
        {
            slot.UpdateItem(item.itemContainerSub[index].ToItemContainer());
            ++index;
        }

        itemGrid.repositionNow = true;
    }

    void InitOutput(ItemContainer item)
    {
        icon.spriteName = item.item.spriteNameLarge;

        title.text = item.item.itemName;
        weight.text = item.item.weight.ToString("n2");
        detail.text = item.item.description;
    }

    void AddItem(ItemContainer item, Item.InstallType type, int index)
    {
        GameObject go = Instantiate(itemPrefab);

        itemGrid.AddChild(go.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // The slot keeps this index, and UpdateSubItem reads it back to choose which sub-container
        // to overwrite.
        go.GetComponent<InstallItemCtrl>().AddItem(item, type, index);
        itemList.Add(go.GetComponent<InstallItemCtrl>());

        typeList.Add(type);
    }

    void UpdateView(InventoryItemCtrl item)
    {
        if (item.isInstall) return;

        UpdateStatsView(item.itemInfo);
        UpdateEffectsView(item.itemInfo);
    }

    void UpdateView(ItemContainer item)
    {
        UpdateStatsView(item);
        UpdateEffectsView(item);
    }

    void UpdateStatsView(ItemContainer item)
    {
        stats.Init(item);
    }

    void UpdateEffectsView(ItemContainer item)
    {
        for (int ix=0; ix<partSlotCount; ++ix)
        {
            // An empty sub-container (count 0) hides its effect row. Otherwise the row shows the
            // part's effect text and a value such as "+ 3m" built from GetEffect.
            if (item.itemContainerSub[ix].count == 0)
            {
                effectList[ix].gameObject.SetActive(false);
                continue;
            }
            effectList[ix].gameObject.SetActive(true);
            effectName[ix].text = item.itemContainerSub[ix].item.effectDescriiption;
            effectValue[ix].text = "+ " + stats.GetEffect(item.itemContainerSub[ix].item);
        }
    }

    void UpdateSubItem(InstallItemCtrl item)
    {
        // Copying into this sub-container changes the gun's own data. The stats and effect rows
        // are then rebuilt from it, that slot's stats row is animated, and the inventory row
        // recomputes its weight and part icons.
        SubItemContainer subItem = this.item.itemInfo.itemContainerSub[item.index];

        subItem.Copy(item.itemInfo);
        UpdateView(this.item.itemInfo);
        stats.ShowInfo(item.index);

        this.item.UpdateInstallItem();
    }

    public void OnDragDrop(InstallItemCtrl item)
    {
        UpdateSubItem(item);
    }

    public void OnDragEnd(InstallItemCtrl item)
    {
        UpdateSubItem(item);
    }

    public void UpdateItem(ItemCtrl item)
    {
        // Sends a part to the first slot whose install type equals its installEffectType; IndexOf
        // picks the first match when types repeat. If no slot matches, nothing happens.
        foreach(Item.InstallType type in typeList)
        {
            if (type != item.itemInfo.item.installEffectType) continue;
            int index = typeList.IndexOf(type);
            item.OnMoveStart();
            itemList[index].OnDragDrop(item);
            break;
        }
    }

    public void OnRightClick(ItemCtrl item)
    {
        uiManager.MoveToInventory(item);
    }

    #region SHOW & HIDE
    /// <summary>
    /// Init and UpdateView run before ShowInstall sets the row's flag, so a first opening builds
    /// the panel.
    /// </summary>
    public void Show(InventoryItemCtrl item)
    {
        gameObject.SetActive(true);
        Init(item);
        UpdateView(item);
        item.ShowInstall();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // The field stays set after hiding, so a later Hide unlocks the same row again. Before any
        // Show it is null.
        if (item == null) return;
        item.HideInstall();
    }
    #endregion

    #region ONCLICK
    public void Close()
    {
        Hide();
    }
    #endregion
}
