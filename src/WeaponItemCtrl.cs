/*
 * Drives one large weapon slot under a WeaponInvCtrl. It shows an icon, a name, and either a
 * ranged or a melee background; for guns it also shows one part sprite per install slot. Drops and
 * drag ends call UseItem when categories match or a weapon remains, then report back to the parent
 * WeaponInvCtrl that Start finds. An empty slot is shown as a fist.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponItemCtrl : ItemCtrl {

    private UISprite range;

    private UISprite melee;

    private List<UISprite> partsList;

    private WeaponInvCtrl weaponGear;


    /// <summary>
    /// Runs the base Awake, then finds child widgets by fixed path, so the prefab must contain
    /// Icon, Name, RangeBg, MeleeBg and RangeBg/PartA to PartC.
    /// </summary>
    void Awake() {
        base.Awake();

        iconLarge = transform.Find("Icon").GetComponent<UISprite>();
        itemName = transform.Find("Name").GetComponent<UILabel>();

        range = transform.Find("RangeBg").GetComponent<UISprite>();
        melee = transform.Find("MeleeBg").GetComponent<UISprite>();

        partsList = new List<UISprite>();
        // The three part sprites line up by index with installSlotTypeList and itemContainerSub.
        partsList.Add(transform.Find("RangeBg/PartA").GetComponent<UISprite>());
        partsList.Add(transform.Find("RangeBg/PartB").GetComponent<UISprite>());
        partsList.Add(transform.Find("RangeBg/PartC").GetComponent<UISprite>());

        viewIcon = iconLarge;

        categoryList = new List<Item.Category>();
        categoryList.Add(Item.Category.Weapon);
    }


    void Start() {
        weaponGear = GetComponentInParent<WeaponInvCtrl>();
    }


    private void OnClick() {
        if( count < 1 ) {
            return;
        }
        // In NGUI a touch ID of -2 is the right mouse button.
        if( UICamera.currentTouchID == -2 ) {
            weaponGear.OnRightClick(this);
        }
    }


    public override void OnDragDrop(ItemCtrl itemCtrl) {
        base.OnDragDrop(itemCtrl);
        // A locked slot stops here, after the base drop handling, without using the item or
        // notifying the parent.
        if( isLock ) {
            return;
        }
        // The item is used only when each side accepts the other: this slot accepts the dragged
        // category and the dragged control accepts this slot's.
        if( CheckCategory(itemCtrl.category) && DragItemCtrl.CheckCategory(category) ) {
            UseItem();
        }
        weaponGear.OnDragDrop(this);
    }


    public override void OnDragEnd() {
        base.OnDragEnd();
    }


    public override void OnDragEnd(ItemContainer item) {
        // When the container comes back empty, ForceFist runs before the base update.
        if( item.count == 0 ) {
            ForceFist();
        }

        base.OnDragEnd(item);
        if( count > 0 ) {
            UseItem();
        }

        weaponGear.OnDragEnd(this);
    }


    protected override void UpdateView(ItemContainer item) {
        base.UpdateView(item);

        // With no weapon, the view shows a fist and the melee background.
        if( count < 1 ) {
            iconLarge.spriteName = "fist_large";
            itemName.text = "Fist";
            range.gameObject.SetActive(false);
            melee.gameObject.SetActive(true);
        }

        else if( item.item is Item_GunWeapon ) {
            range.gameObject.SetActive(true);
            melee.gameObject.SetActive(false);

            Item_GunWeapon gunItem = item.item as Item_GunWeapon;
            for( int i = 0; i < 3; ++i ) {
                // An install slot of None hides its part sprite; otherwise the sprite shows the
                // part item's spriteNameEffectType.
                if( gunItem.installSlotTypeList[i] == Item.InstallType.None ) {
                    partsList[i].enabled = false;
                }
                else {
                    partsList[i].enabled = true;
                    partsList[i].spriteName = item.itemContainerSub[i].item.spriteNameEffectType;
                }
            }
        }
        else {
            range.gameObject.SetActive(false);
            melee.gameObject.SetActive(true);

        }
    }

}
