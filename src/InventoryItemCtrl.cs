/*
 * Drives one inventory row that shows one of two layouts. The default layout shows weight times
 * count and a parts effect icon. Gun weapons get an install layout instead, with gun-plus-parts
 * weight and three part slot icons. Each view update caches the shown weight for GetTotalWeight.
 * Clicks, double clicks, drops, drag ends and the Install button go to the InvCtrl passed to Init.
 * ShowInstall and HideInstall lock or unlock the row and set isInstall while the install panel
 * edits it.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryItemCtrl : ItemCtrl
{
    /// <summary>
    /// Changed only by ShowInstall, HideInstall, Copy and Reset.
    /// </summary>
    public bool isInstall { get; private set; }

    private UILabel weight;
    private UISprite lbIcon;
    private UISprite effect;

    private UILabel weightW;
    private UISprite lbIconW;
    private List<UISprite> effectList;
    private List<UISprite> partsList;

    private UISprite defView;
    private UISprite insView;

    private UIButton install;

    /// <summary>
    /// Weight last shown by either view; it stays 0 until the first view update.
    /// </summary>
    private float weightTotal;
    private InvCtrl inventory;

    void Awake()
    {
        base.Awake();

        icon = transform.Find("Icon").GetComponent<UISprite>();
        itemName = transform.Find("Name").GetComponent<UILabel>();
        weight = transform.Find("DefaultView/Weight").GetComponent<UILabel>();
        lbIcon = transform.Find("DefaultView/lbIcon").GetComponent<UISprite>();
        qty = transform.Find("DefaultView/Qty").GetComponent<UILabel>();
        effect = transform.Find("DefaultView/Effect").GetComponent<UISprite>();

        weightW = transform.Find("InstallView/Weight").GetComponent<UILabel>();
        lbIconW = transform.Find("InstallView/lbIcon").GetComponent<UISprite>();

        effectList = new List<UISprite>();
        effectList.Add(transform.Find("InstallView/Parts/PartA/Effect").GetComponent<UISprite>());
        effectList.Add(transform.Find("InstallView/Parts/PartB/Effect").GetComponent<UISprite>());
        effectList.Add(transform.Find("InstallView/Parts/PartC/Effect").GetComponent<UISprite>());

        partsList = new List<UISprite>();
        partsList.Add(transform.Find("InstallView/Parts/PartA").GetComponent<UISprite>());
        partsList.Add(transform.Find("InstallView/Parts/PartB").GetComponent<UISprite>());
        partsList.Add(transform.Find("InstallView/Parts/PartC").GetComponent<UISprite>());

        defView = transform.Find("DefaultView").GetComponent<UISprite>();
        insView = transform.Find("InstallView").GetComponent<UISprite>();

        install = transform.Find("InstallView/Install").GetComponent<UIButton>();

        viewIcon = icon;

        categoryList = new List<Item.Category>();
    }

    protected override void SetGrey()
    {
        base.SetGrey();

        itemName.color = Color.grey;
        weight.color = Color.grey;
        lbIcon.color = Color.grey;
        effect.color = Color.grey;

        SetGreyInstall();
    }

    void SetGreyInstall()
    {
        weightW.color = Color.grey;
        lbIconW.color = Color.grey;

        foreach (UISprite sprite in effectList) sprite.color = Color.grey;

        // Greying the install view also disables the Install button.
        install.isEnabled = false;
    }

    protected override void SetNormal()
    {
        base.SetNormal();

        itemName.color = Color.white;
        weight.color = Color.white;
        lbIcon.color = Color.white;
        effect.color = Color.white;

        SetNormalInstall();
    }

    void SetNormalInstall()
    {
        weightW.color = Color.white;
        lbIconW.color = Color.white;

        foreach (UISprite sprite in effectList) sprite.color = Color.white;

        install.isEnabled = true;
    }

    public void Init(InvCtrl inventory)
    {
        this.inventory = inventory;
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);

        // Gun weapons get the install layout and every other item gets the default one. Only one
        // of the two child views is active at a time.
        if (IsInstallable(item))
        {
            defView.gameObject.SetActive(false);
            insView.gameObject.SetActive(true);
            UpdateInstallView(item);
        }
        else
        {
            defView.gameObject.SetActive(true);
            insView.gameObject.SetActive(false);
            UpdateDefaultView(item);
        }

        // The suffix is appended to whatever text the name label holds after the base and view
        // updates.
        itemName.text += item.additionalName;
    }

    bool IsInstallable(ItemContainer item)
    {
        if (item.item is Item_GunWeapon) return true;
        return false;
    }

    void UpdateDefaultView(ItemContainer item)
    {
        // Unit weight times count, e.g. 0.25 × 4 shows "1.00"; "n2" gives two decimals.
        weight.text = (item.item.weight * count).ToString("n2");

        weightTotal = (item.item.weight * count);

        // A count below 1 hides the name, weight and weight icon.
        if (count < 1)
        {
            itemName.enabled = false;
            weight.enabled = false;
            lbIcon.enabled = false;
        }
        else
        {
            itemName.enabled = true;
            weight.enabled = true;
            lbIcon.enabled = true;
        }

        // Only Parts items show an effect-type icon here.
        if (category == Item.Category.Parts)
        {
            effect.enabled = true;
            effect.spriteName = item.item.spriteNameEffectType;
        }
        else
        {
            effect.enabled = false;
        }
    }

    void UpdateInstallView(ItemContainer item)
    {
        // The gun's own weight plus each filled part, e.g. 3.5 + 0.4 + 0.1 shows "4.00". Count
        // does not multiply it.
        weightW.text = (item.item.weight + GetPartsWeight(item)).ToString("n2");

        weightTotal = (item.item.weight + GetPartsWeight(item));

        if (count < 1)
        {
            itemName.enabled = false;
            weightW.enabled = false;
            lbIconW.enabled = false;
        }
        else
        {
            itemName.enabled = true;
            weightW.enabled = true;
            lbIconW.enabled = true;
        }

        // IsInstallable already confirmed a gun. It must have three slot types and three
        // sub-containers.
        Item_GunWeapon itemGun = item.item as Item_GunWeapon;

        for (int ix=0; ix<3; ++ix)
        {
            // Slots of type None hide their frame, yet the effect icon sprite is still set from
            // the sub-container.
            if (itemGun.installSlotTypeList[ix] == Item.InstallType.None)
            {
                partsList[ix].enabled = false;
            }
            else
            {
                partsList[ix].enabled = true;
            }
            effectList[ix].spriteName = item.itemContainerSub[ix].item.spriteNameEffectType;
        }
    }

    public void UpdateInstallItem()
    {
        UpdateInstallView(itemInfo);
    }

    float GetPartsWeight(ItemContainer item)
    {
        float weight = 0f;

        // Each filled sub-container adds its item weight once, ignoring its count. Empty ones
        // (count 0) add nothing.
        foreach(SubItemContainer subItem in item.itemContainerSub)
        {
            if (subItem.count == 0) continue;
            weight += subItem.item.weight;
        }

        return weight;
    }

    public float GetTotalWeight()
    {
        return weightTotal;
    }

    #region CHANGE ENURATION
    public void AddCategory(Item.Category category)
    {
        categoryList.Add(category);
    }
    #endregion

    #region ONCLICK
    void OnClick()
    {
        if (count < 1) return;
        if (isLock) return;
        // NGUI reports the right mouse button as touch ID -2. A right click on a non-empty,
        // unlocked row goes to the inventory; a left click does nothing here.
        if (UICamera.currentTouchID == -2)
        {
            inventory.OnRightClick(this);
            return;
        }
    }

    void OnDoubleClick()
    {
        if (count < 1) return;
        if (isLock) return;
        // Right-button double clicks are ignored.
        if (UICamera.currentTouchID == -2) return;
        inventory.OnDoubleClick(this);
    }

    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        base.OnDragDrop(itemCtrl);
        // A cancelled drag still runs the base drop handling but is not reported to the inventory.
        if (itemCtrl.isCancel) return;
        inventory.OnDragDrop(this);
    }
    public override void OnDragEnd()
    {
        base.OnDragEnd();
    }
    public override void OnDragEnd(ItemContainer item)
    {
        base.OnDragEnd(item);
        inventory.OnDragEnd(this);
    }

    public void OnInstallClick()
    {
        inventory.ShowInstall(this);
    }
    #endregion

    #region INSTALL
    public void ShowInstall()
    {
        Lock();
        isInstall = true;
    }

    public void HideInstall()
    {
        Unlock();
        isInstall = false;
    }
    #endregion

    #region SHOW, HIDE ITEM DETAIL
    public override void ShowItemDetail()
    {
        base.ShowItemDetail();
        Vector2 position = inventory.gameObject.transform.localPosition;
        // The detail popup is placed at fixed offsets from the inventory's local position, not
        // from this row.
        ItemDetailCtrl.Show(itemInfo, position.x - 293, position.y - 16);
    }

    public override void HideItemDetail()
    {
        base.HideItemDetail();
        ItemDetailCtrl.Hide();
    }
    #endregion

    public override void Pause()
    {
        base.Pause();
    }

    public override void Resume()
    {
        base.Resume();
        // If the row was being installed before the pause, the install panel is requested again
        // through the inventory.
        if (isInstall) OnInstallClick();
    }

    public override void Copy(ItemCtrl item)
    {
        base.Copy(item);

        // Copying onto itself stops here; otherwise the Reset below would clear the row just
        // copied.
        if (this == item) return;

        InventoryItemCtrl source = item as InventoryItemCtrl;

        // The install flag moves with the item. Resetting the source clears its flag and unlocks
        // it. The source must be an InventoryItemCtrl.
        isInstall = source.isInstall;

        source.Reset();
    }

    public override void Reset()
    {
        base.Reset();

        isInstall = false;

        Unlock();
    }
}
