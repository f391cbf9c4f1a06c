/*
 * Drives one inventory slot in the UI: it binds an ItemContainer, caches its display fields in
 * read-only properties and draws them on the optional sprites and labels. Dragging starts on the
 * source slot, and DragItemCtrl follows the pointer. On release the source finds the slot under
 * the pointer and calls its OnDragDrop. The target checks both slots' category and install-type
 * filters, then either merges stacks or swaps contents, and hands the source its new contents
 * through OnDragEnd. Locking greys the slot and blocks dragging, dropping and hover details until
 * it is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCtrl : MonoBehaviour
{
	#region Properties
	public string iconName		{ get; private set; }

	public int count			{ get; private set; }

	public Item.Category category	{ get; private set; }
	
	public Item.InstallType type	{ get; private set; }

	public int maxCount			{ get; private set; }

	public bool isLock			{ get; private set; }

	public string title			{ get; private set; }
	#endregion

	#region Variables
	/// <summary>
	/// Every view reference below may be null; each drawing step checks before use.
	/// </summary>
	protected UISprite icon;

	protected UILabel qty;

	protected UISprite iconLarge;
	
	protected UISprite viewIcon;

	protected UILabel itemName;

	/// <summary>
	/// Colours saved by SetGrey so that SetNormal can restore them.
	/// </summary>
	private Color iconColor;

	private Color qtyColor;

	private ItemContainer item;
	
	/// <summary>
	/// Scratch container that receives this slot's contents during a drop and is then passed to the
	/// source slot.
	/// </summary>
	private ItemContainer temp;

	/// <summary>
	/// A null list accepts every category or install type; see CheckCategory and CheckInstallType.
	/// </summary>
	protected List<Item.Category> categoryList;
	
	protected List<Item.InstallType> typeList;

	/// <summary>
	/// The quantity label is shown only when the count is above this value.
	/// </summary>
	protected int minCount;

	private bool isHover;
	#endregion

	#region Private Methods
	/// <summary>
	/// temp must exist before any drop, because StackItem copies into it.
	/// </summary>
	protected void Awake()
	{
		temp = new ItemContainer();
		temp.InitEmpty();
	}

	protected virtual void SetGrey()
	{
		if(viewIcon != null)
		{
			iconColor = viewIcon.color;
			viewIcon.color = Color.grey;
		}

		if(qty != null)
		{
			qtyColor = qty.color;
			qty.color = Color.grey;
		}
	}

	protected virtual void SetNormal()
	{
		if(viewIcon != null)
			viewIcon.color = iconColor;

		if(qty != null)
			qty.color = qtyColor;
	}
	#endregion
	
	#region Public Methods
	/// <summary>
	/// Hover details are hidden while the slot is locked, and Unlock shows them again if the
	/// pointer is still over it.
	/// </summary>
	public void Lock()
	{
		if(isLock)
			return;

		isLock = true;

		SetGrey();

		if(isHover)
		{
			HideItemDetail();
		}
	}
	
	public void Unlock()
	{
		if(!isLock)
			return;

		isLock = false;

		SetNormal();

		if(isHover)
		{
			ShowItemDetail();
		}
	}
	
	/// <summary>
	/// Set by the last drag outcome: true after OnDragCancel, false after a completed drop.
	/// </summary>
	public bool isCancel { get; private set; }

	public virtual void OnDragStart()
	{
		if(count == 0)
			return;
		
		if(isLock)
			return;
		
		HideItemDetail();

		// Touch ID -2 is NGUI's right mouse button, which never starts, ends or highlights a drag
		// here.
		if(UICamera.currentTouchID == -2)
		{
			return;
		}

		// Disabling this slot's collider keeps it from catching the hover raycast, so the slot
		// under the pointer can be found on release.
		if(collider != null)
			collider.enabled = false;

		DragItemCtrl.Show(this, Input.mousePosition);
		SetGrey();
	}
	
	public void OnMoveStart()
	{
		if(count == 0)
			return;
			
		if(isLock)
			return;
		
		if(collider != null)
			collider.enabled = false;

		DragItemCtrl.Show(this, Input.mousePosition);
		SetGrey();
	}

	public virtual void OnDragEnd()
	{
		if(count == 0)
			return;

		if(UICamera.currentTouchID == -2)
		{
			return;
		}

		if(isLock)
			return;

		// The drop target is whatever ItemCtrl owns the hovered object; releasing over anything
		// else cancels.
		var itemCtrl = NGUITools.FindInParents<ItemCtrl>(UICamera.hoveredObject);

		if(itemCtrl == null)
		{
			OnDragCancel();
			return;
		}
		
		itemCtrl.OnDragDrop(this);
	}
	
	/// <summary>
	/// Called on the source slot after a successful drop, with the contents left behind by the
	/// target.
	/// </summary>
	public virtual void OnDragEnd(ItemContainer item)
	{	
		isCancel = false;
		
		if(collider != null)
			collider.enabled = true;

		DragItemCtrl.Hide();
		SetNormal();
		UpdateItem(item);
	}

	public virtual void OnDragCancel()
	{	
		isCancel = true;
		
		if(collider != null)
			collider.enabled = true;

		DragItemCtrl.Hide();
		SetNormal();
	}

	public virtual void OnDragDrop(ItemCtrl itemCtrl)
	{	
		isCancel = false;
		
		if(isLock)
		{
			itemCtrl.OnDragCancel();
			return;
		}
		
		if(itemCtrl == this)
		{
			itemCtrl.OnDragCancel();
			return;
		}
		
		// Stack first: StackItem must read this.item before UpdateItem overwrites it with the
		// dragged contents.
		if(CheckCategoryEx(itemCtrl.category) && CheckInstallTypeEx(itemCtrl.type))
		{
			StackItem(itemCtrl.item);
			UpdateItem(itemCtrl.item);
			itemCtrl.OnDragEnd(temp);
		}
		else
		{
			itemCtrl.OnDragCancel();
		}
	}
	
	private void EmptyItem(ItemContainer item)
	{
		if(item.count == 0)
			item.Empty();
	}
	
	/// <summary>
	/// With maxStackable 10, this slot holding 7 and 5 dragged, sum 12 puts 10 in the dragged
	/// container and 2 here; after the swap the target shows 10 and the source 2. If the names
	/// differ, nothing is merged and the two slots simply swap contents.
	/// </summary>
	private void StackItem(ItemContainer item)
	{
		if(this.item.item.itemName == item.item.itemName)
		{
			var sum = count + item.count;
			var max = this.item.item.maxStackable;
			
			item.count = Mathf.Min(max, sum);
			this.item.count = Mathf.Max(0, sum - max);
			
			// If the remainder is 0, the container is emptied so that the source slot becomes a
			// blank slot.
			EmptyItem(this.item);
		}
		
		temp.Copy(this.item);
	}

	public virtual void AddItem(ItemContainer item)
	{
		this.item = item;

		UpdateItem(item);
	}
	
	private void UpdateProperty(ItemContainer item)
	{
		iconName = item.item.spriteNameSmall;
		count = item.count;
		category = item.item.category;
		type = item.item.installEffectType;
		maxCount = item.item.maxStackable;
		title = item.item.itemName;
	}

	protected virtual void UpdateView(ItemContainer item)
	{
		if(icon != null)
		{
			icon.spriteName = item.item.spriteNameSmall;
		}
		if(iconLarge != null)
		{
			iconLarge.spriteName = item.item.spriteNameLarge;
		}
		if(itemName != null)
		{
			itemName.text = item.item.itemName;
		}
		if(qty == null)
			return;

		qty.text = item.count.ToString();
		
		if(item.count > minCount)
			qty.enabled = true;
		else
			qty.enabled = false;
	}
	
	/// <summary>
	/// Copies into the bound container, so AddItem must have run first.
	/// </summary>
	public virtual void UpdateItem(ItemContainer item)
	{
		this.item.Copy(item);
		UpdateProperty(item);
		UpdateView(item);
	}
	
	public void UpdateCount(int count)
	{
		item.count = count;
		UpdateItem();
	}
	
	/// <summary>
	/// Syncs the cached count with a container whose count changed elsewhere, and returns whether
	/// anything was redrawn. A slot whose cached count is already below 1 is never refreshed.
	/// </summary>
	public bool UpdateItem()
	{
		if(count < 1)
			return false;
		
		if(item.count == count)
			return false;
		
		count = item.count;
		
		// Reaching zero empties the container and redraws everything, not just the label.
		if(count == 0)
		{
			EmptyItem(item);
			UpdateProperty(item);
			UpdateView(item);
			return true;
		}
		
		if(qty == null)
			return true;
		
		qty.text = count.ToString();

		if(count > minCount)
			qty.enabled = true;
		else
			qty.enabled = false;		
			
		return true;
	}

	public void ForceFist()
	{
		if(item.item is Item_GunWeapon)
		{
			var gun = item.item as Item_GunWeapon;
			gun.ForceFist(item);
		}
		else if(item.item is Item_MeleeWeapon)
		{
			var melee = item.item as Item_MeleeWeapon;
			melee.ForceFist(item);
		}
	}

	public virtual void UseItem()
	{
		if(count < 1)
			return;
		
		Debug.Log("<color=yellow>USE ITEM => " + item.assetPath + "</color>");
		
		// The item's own handler may change item.count; the rest mirrors UpdateItem().
		item.item.HandleDoubleClick(this);
		
		if(item.count == count)
			return;
		
		count = item.count;
		
		if(count == 0)
		{
			EmptyItem(item);
			UpdateProperty(item);
			UpdateView(item);
			return;
		}
		
		if(qty == null)
			return;
		
		qty.text = count.ToString();

		if(count > minCount)
			qty.enabled = true;
		else
			qty.enabled = false;		
	}

	public bool CheckCategory(Item.Category category)
	{
		if(categoryList == null || category == Item.Category.ANY)
			return true;

		return categoryList.Contains(category);
	}
	
	private bool CheckCategoryEx(Item.Category category)
	{
		// A drop can swap contents, so DragItemCtrl is also asked to check this slot's category.
		if(CheckCategory(category) && DragItemCtrl.CheckCategory(this.category))
			return true;
		
		return false;
	}

	public bool CheckInstallType(Item.InstallType type)
	{
		if(typeList == null)
			return true;

		return typeList.Contains(type);
	}
	
	private bool CheckInstallTypeEx(Item.InstallType type)
	{
		// An empty slot with no type filter accepts any install type.
		if(typeList == null && count == 0)
			return true;
			
		if(CheckInstallType(type) && DragItemCtrl.CheckInstallType(this.type))
			return true;
			
		return false;
	}

	public void OnDragOver()
	{
		if(UICamera.currentTouchID == -2)
		{
			return;
		}

		if(!DragItemCtrl.isDrag)
			return;

		if(CheckCategoryEx(DragItemCtrl.category) && CheckInstallTypeEx(DragItemCtrl.type))
		{
			DragItemCtrl.CanDropItem(true);
		}
		else
		{
			DragItemCtrl.CanDropItem(false);
		}
	}

	public void OnDragOut()
	{
		if(UICamera.currentTouchID == -2)
		{
			return;
		}

		DragItemCtrl.CanDropItem(true);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public bool IsRecycle()
	{
		if(count == 0)
			return false;
		
		if(itemInfo.item.RC_Key.Count > 0)
			return true;
		
		return false;
	}

	public ItemContainer itemInfo { get { return item; } }

	public int QueryItem(ItemContainer item)
	{
		if(itemInfo.item.itemName == item.item.itemName)
			return count;

		return 0;
	}
	
	public bool IsDragDrop(ItemCtrl itemCtrl)
	{
		if(CheckCategoryEx(itemCtrl.category) && CheckInstallTypeEx(itemCtrl.type))
		{
			return true;
		}
		
		return false;
	}

	public virtual void OnHover(bool hover)
	{
		if(count < 1)
			return;

		if(isLock)
			return;

		if(hover)
		{
			ShowItemDetail();
		}
		else
		{
			HideItemDetail();
		}
	}
	
	public virtual void ShowItemDetail()
	{
		isHover = true;
	}
	
	public virtual void HideItemDetail()
	{
		isHover = false;
	}
	
	/// <summary>
	/// Re-evaluates hover details after contents or lock state have changed while the pointer
	/// stayed over the slot.
	/// </summary>
	private void ResumeItemDetail()
	{
		if(!isHover)
			return;
		
		if(count < 1)
		{
			HideItemDetail();
			return;
		}

		if(isLock)
		{
			HideItemDetail();
			return;
		}

		ShowItemDetail();
	}

	public virtual void Pause()
	{
	}

	public virtual void Resume()
	{
		ResumeItemDetail();
	}

	public virtual void Copy(ItemCtrl item)
	{
	}

	public virtual void Reset()
	{
	}
	
	public void ResetHover()
	{
		isHover = false;
	}
	#endregion
}
