/*
 * Controls one wearable slot that accepts only Wearable items. Dropping a matching item, or ending
 * a drag with items left, calls UseItem. Every view refresh restarts the dfTweenGroup, which must
 * sit on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WearableItemCtrl : ItemCtrl {

    private dfTweenGroup tween;



    void Awake() {
        base.Awake();

        iconLarge = transform.Find("Icon").GetComponent<UISprite>();
        itemName = transform.Find("Name").GetComponent<UILabel>();

        tween = this.GetComponent<dfTweenGroup>();
        
        viewIcon = iconLarge;

        categoryList = new List<Item.Category>();
        categoryList.Add(Item.Category.Wearable);
    }
	
    


    public override void OnDragDrop(ItemCtrl itemCtrl) {
        base.OnDragDrop(itemCtrl);

        // The item is used only when this slot accepts the dragged category and the dragged
        // control accepts this slot's category.
        if( CheckCategory(itemCtrl.category) && DragItemCtrl.CheckCategory(category) ) {
            UseItem();
        }
    }


    public override void OnDragEnd() {
        base.OnDragEnd();
    }


    public override void OnDragEnd(ItemContainer item) {
        base.OnDragEnd(item);
        if( count > 0 ) {
            UseItem();
        }
    }


    protected override void UpdateView(ItemContainer item) {
        base.UpdateView(item);
        // Stopping before playing restarts the tween from the beginning, even if it is still
        // running.
        tween.Stop();
        tween.Play();
    }

}
