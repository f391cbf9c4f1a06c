/*
 * Controls one small slot in the wheel-driven weapon bar and accepts only Weapon items. It shows a
 * small fist icon when empty and sends right clicks on a filled slot to the parent WeaponInvLCtrl
 * that Start finds.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponItemLCtrl : ItemCtrl {

    private WeaponInvLCtrl weaponInv;


    void Awake() {
        base.Awake();

        icon = transform.Find("Icon").GetComponent<UISprite>();

        viewIcon = icon;

        categoryList = new List<Item.Category>();
        categoryList.Add(Item.Category.Weapon);
    }


    void Start() {
        weaponInv = GetComponentInParent<WeaponInvLCtrl>();
    }
    

    private void OnClick() {
        if( count < 1 ) {
            return;
        }
        // A touch ID of -2 is NGUI's right mouse button; a left click does nothing here.
        if( UICamera.currentTouchID == -2 ) {
            weaponInv.OnRightClick(this);
        }
    }


    protected override void UpdateView(ItemContainer item) {
        base.UpdateView(item);

        if( count < 1 ) {
            icon.spriteName = "fist_small";
        }
    }

}
