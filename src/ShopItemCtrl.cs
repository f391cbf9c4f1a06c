/*
 * Shows one shop item with a checkbox for selecting it. UpdateView shows the weight, shows
 * item.durability as the price and keeps it for GetPrice. Parts also get an effect sprite, and
 * empty slots hide their labels. The checkbox takes this slot as its notify target in Start, and
 * OnCheck passes the event to the ShopCtrl set through Init. DownloadItem sets isEquiped on the
 * item and resets the checkbox. Drags onto the slot are sent back.
 */
using UnityEngine;

public class ShopItemCtrl : ItemCtrl, ICheckBoxNotify
{
    UILabel weight;
    UISprite lbIcon;
    UISprite effect;
    UILabel price;
    CheckBoxCtrl check;

    ShopCtrl shop;
    /// <summary>
    /// Price kept as a float for GetPrice, taken from item.durability.
    /// </summary>
    float amount;

    void Awake()
    {
        base.Awake();

        icon        = transform.Find("Icon").GetComponent<UISprite>();
        itemName    = transform.Find("Name").GetComponent<UILabel>();
        weight      = transform.Find("Weight").GetComponent<UILabel>();
        lbIcon      = transform.Find("lbIcon").GetComponent<UISprite>();
        effect      = transform.Find("Effect").GetComponent<UISprite>();
        price       = transform.Find("Price").GetComponent<UILabel>();
        check       = transform.Find("CheckBox").GetComponent<CheckBoxCtrl>();

        viewIcon = icon;
    }

    void Start()
    {
        // Registers this slot as the checkbox's notify target, which is how OnCheck gets called.
        check.Init(this);
    }

    public void Init(ShopCtrl shop)
    {
        // Must run before OnCheck or ShowItemDetail, which both use shop.
        this.shop = shop;
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);

        UpdateDefaultView(item);
    }

    void UpdateDefaultView(ItemContainer item)
    {
        // "n2" gives two decimals with digit grouping, for example 1234.5 shows as "1,234.50" in a
        // culture that groups with commas.
        weight.text = item.item.weight.ToString("n2");
        price.text = item.item.durability.ToString();
        amount     = item.item.durability;

        if (count < 1)
        {
            itemName.enabled = false;
            weight.enabled   = false;
            lbIcon.enabled   = false;
            price.enabled    = false;
        }
        else
        {
            itemName.enabled = true;
            weight.enabled   = true;
            lbIcon.enabled   = true;
            price.enabled    = true;
        }

        // Only Parts show an effect sprite; for other categories it is hidden.
        if(category == Item.Category.Parts)
        {
            effect.enabled = true;
            effect.spriteName = item.item.spriteNameEffectType;
        }
        else
        {
            effect.enabled = false;
        }
    }

    public override void OnDragStart()
    {
    }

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

    public void OnCheck()
    {
        shop.OnCheck();
    }

    public void DownloadItem()
    {
        // Sets isEquiped on the item, then leaves the checkbox enabled and unchecked.
        itemInfo.isEquiped = true;
        check.Enable();
        check.Uncheck();
    }

    public bool IsCheck()
    {
        return check.isCheck;
    }

    public void EnableCheck()
    {
        check.Enable();
    }

    public void DisableCheck()
    {
        check.Disable();
    }

    public float GetPrice()
    {
        return amount;
    }

    public override void ShowItemDetail()
    {
        base.ShowItemDetail();

        Vector2 localPos = shop.gameObject.transform.localPosition;
        // The detail opens 293 units left and 4 units up from the shop's local position; for
        // example, a shop at (500, 100) gives (207, 104).
        ItemDetailCtrl.Show(itemInfo, localPos.x - 293.0f, localPos.y + 4.0f);
    }

    public override void HideItemDetail()
    {
        base.HideItemDetail();

        ItemDetailCtrl.Hide();
    }
}
