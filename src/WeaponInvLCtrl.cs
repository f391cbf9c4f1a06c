/*
 * Controls a two-slot weapon bar built from an Inventory. Init creates one slot object per
 * container, or refills the existing slots when the same inventory is passed again. The mouse
 * wheel cycles weapons through the UI manager: MoveUp and MoveDown either pull a weapon from the
 * manager into an empty slot or send the slot's weapon to the weapon gear. LockMove then locks
 * every slot briefly. Update ignores the wheel while uiManager.IsUse() is true, and slots 0 and 1
 * must exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponInvLCtrl : MonoBehaviour {

    public GameObject itemPrefab;

    private UIGrid itemGrid;

    /// <summary>
    /// Order matches inventory.itemContainer. Index 0 is the slot MoveUp handles, and index 1 the
    /// slot MoveDown handles.
    /// </summary>
    private List<ItemCtrl> itemList;

    private Inventory inventory;

    private UIMgr uiManager;


    void Awake() {
        itemGrid = transform.Find("ItemGrid").GetComponent<UIGrid>();
        uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
    }


    void Update() {

        if( uiManager.IsUse() ) {
            return;
        }

        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if( wheel != 0.0f ) {
            // Scrolling up calls MoveRight and scrolling down calls MoveLeft; they differ only in
            // which slot is handled first.
            if( wheel > 0.0f ) {
                MoveRight();
            }
            else {
                MoveLeft();
            }
        }
    }


    private void MoveLeft() {
        MoveUp();
        MoveDown();
        LockMove();
    }


    private void MoveRight() {
        MoveDown();
        MoveUp();
        LockMove();
    }


    private void MoveUp() {
        // Locked slots are skipped. Wheel input during the lock still calls LockMove, which
        // restarts DelayMove and extends the lock.
        if( itemList[0].isLock ) {
            return;
        }
        // An empty slot pulls the manager's current weapon in through MoveToUp; a filled slot
        // sends its weapon to the weapon gear.
        if( itemList[0].count == 0 ) {
            MoveToUp(uiManager.GetWeapon());
        }
        else {
            uiManager.MoveToWeaponGear(itemList[0]);
        }
    }


    private void MoveDown() {
        if( itemList[1].isLock ) {
            return;
        }
        if( itemList[1].count == 0 ) {
            MoveToDown(uiManager.GetWeapon());
        }
        else {
            uiManager.MoveToWeaponGear(itemList[1]);
        }
    }


    public void Init(Inventory inventory) {
        // For the same inventory, existing slots are refilled by position, so the container count
        // must not have grown since they were built.
        if( this.inventory == inventory ) {
            int i = 0;
            foreach( ItemContainer container in inventory.itemContainer ) {
                itemList[i].AddItem(container);
                ++i;
            }
        }
        else {
            this.inventory = inventory;

            // Detaching the old children as well keeps them out of the grid's child list for the
            // new slots and the repositioning below.
            Radical.DestroyChildren(itemGrid.transform);
            foreach( Transform child in itemGrid.GetChildList() ) {
                child.parent = null;
            }

            itemList = new List<ItemCtrl>();

            foreach( ItemContainer container in inventory.itemContainer ) {
                AddItem(container);
            }
        }
        // Asks the UIGrid to lay out its children again.
        itemGrid.repositionNow = true;
    }


    public void AddItem(ItemContainer item) {
        GameObject newObj = (GameObject)Instantiate(itemPrefab);
        itemGrid.AddChild(newObj.transform);
        // Resets scale and rotation after the object is parented under the grid.
        newObj.transform.localScale = Vector3.one;
        newObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        newObj.GetComponent<WeaponItemLCtrl>().AddItem(item);
        itemList.Add(newObj.GetComponent<WeaponItemLCtrl>());
    }


    /// <summary>
    /// First pass: merges into slots with the same title that are not full, and stops once the
    /// dragged stack is used up. Second pass: tries only the first empty slot, and drops there only
    /// if that slot accepts the category.
    /// </summary>
    public void UpdateItem(ItemCtrl itemCtrl) {
        foreach( ItemCtrl item in itemList ) {
            // A locked slot ends the whole call, including the empty-slot pass.
            if( item.isLock ) {
                return;
            }
            if( item.title == itemCtrl.title ) {
                if( item.count == item.maxCount ) {
                    continue;
                }
                itemCtrl.OnMoveStart();
                item.OnDragDrop(itemCtrl);

                if( itemCtrl.count == 0 ) {
                    return;
                }
            }
        }

        foreach( ItemCtrl item in itemList ) {
            if( item.count == 0 ) {
                if( item.CheckCategory(itemCtrl.category) ) {
                    itemCtrl.OnMoveStart();
                    item.OnDragDrop(itemCtrl);
                }
                // Stops at the first empty slot whether or not it accepted the item.
                break;
            }
        }
    }


    public void OnRightClick(ItemCtrl item) {
        if( item.isLock ) {
            return;
        }
        // A right click returns the weapon only while the manager reports the inventory as open.
        if( uiManager.IsInventory() ) {
            uiManager.MoveToInventory(item);
        }
    }


    public void MoveToUp(ItemCtrl itemCtrl) {
        // Empty or locked sources are ignored; otherwise the source starts its move and slot 0
        // receives it.
        if( itemCtrl.count == 0 ) {
            return;
        }
        if( itemCtrl.isLock ) {
            return;
        }
        itemCtrl.OnMoveStart();
        itemList[0].OnDragDrop(itemCtrl);
    }


    public void MoveToDown(ItemCtrl itemCtrl) {
        if( itemCtrl.count == 0 ) {
            return;
        }
        if( itemCtrl.isLock ) {
            return;
        }
        itemCtrl.OnMoveStart();
        itemList[1].OnDragDrop(itemCtrl);
    }


    private void LockMove() {
        // Stopping by name before starting leaves only one DelayMove running, so the wait counts
        // from the latest move.
        StopCoroutine("DelayMove");
        StartCoroutine("DelayMove");
    }


    /// <summary>
    /// Slots are locked before the wait and unlocked after it; LockMove restarts it by name, so the
    /// slots unlock 0.2 s after the last wheel input.
    /// </summary>
    IEnumerator DelayMove() {
        foreach( ItemCtrl item in itemList ) {
            item.Lock();
        }
        yield return new WaitForSeconds(0.2f);
        foreach( ItemCtrl item in itemList ) {
            item.Unlock();
        }
    }
}
