/*
 * One output slot of the recycle screen that accepts drag and drop only while activated.
 * RecycleSystemCtrl activates all output slots just around its own transfers, so at other times
 * the player can neither drag items out nor drop items in.
 */
using UnityEngine;

public class RecycleItemRCtrl : ItemCtrl
{    
    private UILabel weight;
    private UISprite lbIcon;

    /// <summary>
    /// Starts false, so a new slot refuses drags until Activate is called.
    /// </summary>
    private bool isActive;

    private void Awake()
    {
        base.Awake();

        icon = transform.Find("Icon").GetComponent<UISprite>();
        qty = transform.Find("Qty").GetComponent<UILabel>();
        itemName = transform.Find("Name").GetComponent<UILabel>();

        weight = transform.Find("Weight").GetComponent<UILabel>();
		lbIcon = transform.Find("lbIcon").GetComponent<UISprite>();

        viewIcon = icon;        
    }

    protected override void UpdateView(ItemContainer item)
    {
        base.UpdateView(item);
        weight.text = item.item.weight.ToString("n2");

        // Same empty-slot rule as the input slots, except that there is no button to disable.
        if(count < 1)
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
    }

    public override void OnDragStart()
    {
        if (isActive == false)            
	        return;
            
        base.OnDragStart();
    }

    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        if (isActive == false)
	    {   
            // The dragged item is told to cancel instead of being placed here.
            itemCtrl.OnDragCancel();
            return;             
	    }
        
        base.OnDragDrop(itemCtrl);
    }

    public override void OnDragEnd()
    {
        if (isActive == false)
	        return; 
            
        base.OnDragEnd();
    }

    public override void OnDragEnd(ItemContainer item)
    {
        if (isActive == false)
	        return;           
        
        base.OnDragEnd(item);
    }
    
    public void Activate()
    {
        isActive = true;
    }

    public void Deactivate()
    {
        isActive = false;
    }
}
