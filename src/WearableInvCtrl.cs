/*
 * Builds the wearable slot grid from an Inventory, with one slot per container. Passing the same
 * inventory again refills the slots in place instead of rebuilding them. UpdateItem offers an item
 * to every slot in turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class WearableInvCtrl : MonoBehaviour {

    public GameObject itemPrefab;

    private UIGrid itemGrid;
    
    private Inventory inventory;

    private List<WearableItemCtrl> itemList;



    void Awake() {
        itemGrid = transform.Find("ItemGrid").GetComponent<UIGrid>();
    }



    public void Init(Inventory inventory) {
        // Refills slots by position, so the container count must match the slots built earlier.
        if( this.inventory == inventory ) {
            int i = 0;
            foreach( ItemContainer container in inventory.itemContainer ) {
                itemList[i].AddItem(container);
                ++i;
            }
        }
        else {
            this.inventory = inventory;

            // Old children are also detached so the grid's child list holds only the new slots
            // when it repositions.
            Radical.DestroyChildren(itemGrid.transform);
            foreach( Transform child in itemGrid.GetChildList() ) {
                child.parent = null;
            }

            itemList = new List<WearableItemCtrl>();

            foreach( ItemContainer container in inventory.itemContainer ) {
                AddItem(container);
            }
        }
        itemGrid.repositionNow = true;
    }

    public void AddItem(ItemContainer item) {

        GameObject newObj = (GameObject)Instantiate(itemPrefab);
        itemGrid.AddChild(newObj.transform);
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        newObj.GetComponent<WearableItemCtrl>().AddItem(item);
        itemList.Add(newObj.GetComponent<WearableItemCtrl>());
    }


    public void UpdateItem(ItemCtrl itemCtrl) {
        // Every slot receives OnMoveStart and OnDragDrop, with no lock or empty check; each slot's
        // own category test decides whether it uses the item.
        foreach( WearableItemCtrl item in itemList ) {
            itemCtrl.OnMoveStart();
            item.OnDragDrop(itemCtrl);
        }
    }

}
