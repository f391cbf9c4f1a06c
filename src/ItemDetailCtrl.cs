/*
 * Fills in and positions one shared item tooltip panel. Awake caches every widget into static
 * fields, so an instance must have awoken before the static Show or Hide is called, and any later
 * instance overwrites those fields. Show first writes the common name, icon, description and
 * weight and hides the three sub views. It then turns on exactly one of them: the weapon view for
 * guns, the recycle view for items with recycle keys, and the default view otherwise. The panel is
 * activated only after its content and position are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDetailCtrl : MonoBehaviour {

    /// <summary>
    /// Root sprite of the tooltip; moving or toggling it moves or toggles the whole panel.
    /// </summary>
    private static UISprite panel;

    // Default
    private static UILabel title;
    private static UISprite icon;
    private static UILabel detail;
    private static UILabel weight;

    private static UIWidget defView;
    private static UIWidget wepView;

    // 재활용 // Recycle
    private static UIWidget recView;
    /// <summary>
    /// The three recycle rows. UpdateRecycleView fills one row per recycle key, so keys map to rows
    /// by position, together with recIcon and recQty.
    /// </summary>
    private static List<UIWidget> recList;
    private static List<UISprite> recIcon;
    private static List<UILabel> recQty;

    // Weapon
    private static List<UISprite> partsList;
    /// <summary>
    /// The default view also uses this weapon stats widget to build a part's effect text.
    /// </summary>
    private static WeaponInfoCtrl stats;

    private static UIWidget effect;
    private static UISprite effectIcon;
    private static UILabel effectName;

    private static Vector2 pos;
	
	private void Awake () {
        panel = this.GetComponent<UISprite>();

        // Default
        title = transform.Find("Name").GetComponent<UILabel>();
        icon = transform.Find("Icon").GetComponent<UISprite>();
        detail = transform.Find("Details").GetComponent<UILabel>();
        weight = transform.Find("Weight").GetComponent<UILabel>();

        defView = transform.Find("Default").GetComponent<UIWidget>();
        wepView = transform.Find("Weapon").GetComponent<UIWidget>();

        recView = transform.Find("Recycle").GetComponent<UIWidget>();

        InitRecycleView();
        InitWeaponView();
        InitDefaultView();

        // SetPosition reuses this vector instead of allocating a new one on each Show.
        pos = new Vector2();
	}

    private void InitDefaultView()
    {
        effect = transform.Find("Default/Bg/Effect").GetComponent<UIWidget>();
        effectIcon = transform.Find("Default/Bg/Effect/Icon").GetComponent<UISprite>();
        effectName = transform.Find("Default/Bg/Effect/Name").GetComponent<UILabel>();
    }

    private void InitWeaponView()
    {
        partsList = new List<UISprite>();

        partsList.Add(transform.Find("Weapon/Bg/PartA").GetComponent<UISprite>());
        partsList.Add(transform.Find("Weapon/Bg/PartB").GetComponent<UISprite>());
        partsList.Add(transform.Find("Weapon/Bg/PartC").GetComponent<UISprite>());

        stats = transform.Find("Weapon/StatsBg").GetComponent<WeaponInfoCtrl>();
    }

    private void InitRecycleView()
    {
        recList = new List<UIWidget>();

        recList.Add(transform.Find("Recycle/RecycleBg/Recycle1").GetComponent<UIWidget>());
        recList.Add(transform.Find("Recycle/RecycleBg/Recycle2").GetComponent<UIWidget>());
        recList.Add(transform.Find("Recycle/RecycleBg/Recycle3").GetComponent<UIWidget>());

        recIcon = new List<UISprite>();

        recIcon.Add(transform.Find("Recycle/RecycleBg/Recycle1/Icon").GetComponent<UISprite>());
        recIcon.Add(transform.Find("Recycle/RecycleBg/Recycle2/Icon").GetComponent<UISprite>());
        recIcon.Add(transform.Find("Recycle/RecycleBg/Recycle3/Icon").GetComponent<UISprite>());

        recQty = new List<UILabel>();

        recQty.Add(transform.Find("Recycle/RecycleBg/Recycle1/Qty").GetComponent<UILabel>());
        recQty.Add(transform.Find("Recycle/RecycleBg/Recycle2/Qty").GetComponent<UILabel>());
        recQty.Add(transform.Find("Recycle/RecycleBg/Recycle3/Qty").GetComponent<UILabel>());
    }

    private static void SetItemDetail(Item item)
    {
        title.text = item.itemName;
        icon.spriteName = item.spriteNameLarge;
        detail.text = item.description;
        // "n2" gives two decimals with group separators, so 1234.5 shows as "1,234.50" under an
        // English culture. The weapon view later overwrites this value with the parts included.
        weight.text = item.weight.ToString("n2");

        // Default
        defView.gameObject.SetActive(false);
        // Every sub view starts hidden so that the overload below can show just one.
        wepView.gameObject.SetActive(false);

        recView.gameObject.SetActive(false);
    }

	private static void SetItemDetail(ItemContainer item)
    {
        SetItemDetail(item.item);

        // Guns are checked first, so a gun that also has recycle keys still gets the weapon view.
        if(item.item is Item_GunWeapon)
            UpdateWeaponView(item);

        else if (item.item.RC_Key.Count > 0)
            UpdateRecycleView(item.item);

        else
            UpdateDefaultView(item.item);  
	}

    private static void UpdateDefaultView(Item item)
    {
        defView.gameObject.SetActive(true);

        if (item.category == Item.Category.Parts)
        {
            effect.gameObject.SetActive(true);
            effectIcon.spriteName = item.spriteNameEffectType;
            effectName.text = "+ " + stats.GetEffect(item);
        }
        else
        {
            effect.gameObject.SetActive(false);
        }
    }

    private static void UpdateWeaponView(ItemContainer item)
    {
        wepView.gameObject.SetActive(true);

		// Adds the weapon's own weight to each installed part, so a 2.00 weapon with parts of 0.50
		// and 0.25 shows "2.75".
		weight.text = (item.item.weight + GetPartsWeight (item)).ToString("n2");

        Item_GunWeapon weapon = item.item as Item_GunWeapon;

        // There are exactly three part slots. A slot whose install type is None has its sprite
        // disabled; otherwise it shows the effect icon of the sub item at the same index.
        for (int i = 0; i < 3; i++)
        {
            if (weapon.installSlotTypeList[i] == Item.InstallType.None)
            {
                partsList[i].enabled = false;
            }
            else 
            {
                partsList[i].enabled = true;
                partsList[i].spriteName = item.itemContainerSub[i].item.spriteNameEffectType;
            }
        }

        stats.Init(item); // 무기의 능력치 계산
	}

    private static void UpdateRecycleView(Item item)
    {
        recView.gameObject.SetActive(true);

        // Rows left over from a previous item are hidden first, so an item with two keys leaves
        // the third row off.
        foreach (UIWidget widget in recList)
            widget.gameObject.SetActive(false);

        int i = 0;
        foreach (string key in item.RC_Key)
        {
            recList[i].gameObject.SetActive(true);

            recIcon[i].spriteName = GetIconName(key);
            // RC_Value is read at the key's index, so the two lists are paired by position.
            recQty[i].text = item.RC_Value[i].ToString();

            i++;
        }
    }

    private static string GetIconName(string assetPath)
    {
        // The key is an asset path under Resources/Unity_Asset_Files. It is loaded and cast to
        // Item only to read its small sprite name.
        Item item = Resources.Load("Unity_Asset_Files/" + assetPath) as Item;

        return item.spriteNameSmall;
    }

    private static float GetPartsWeight(ItemContainer item)
    {
        float weight = 0f;

        foreach (SubItemContainer subItem in item.itemContainerSub)
        {
            // Empty sub slots are skipped, so uninstalled parts add no weight.
            if(subItem.count == 0)
                continue;

            weight += subItem.item.weight;
        }

        return weight;
    }


    private static void SetPosition(float x, float y)
    {
        pos.x = x;
        pos.y = y;
        // Assigning a Vector2 to localPosition sets z to 0.
        panel.transform.localPosition = pos;
    }

    public static void Show(ItemContainer item, float x, float y)
    {
        SetItemDetail(item);
        SetPosition(x, y);
        panel.gameObject.SetActive(true);
    }

    public static void Hide()
    {
        panel.gameObject.SetActive(false);
    }
}
