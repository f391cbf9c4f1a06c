/*
 * Displays one ingredient slot of a craft recipe, comparing the quantity the recipe needs (count)
 * with the quantity the player holds (current). UpdateQty(int) sets the held amount, UpdateQty()
 * deducts one craft's worth, and both refresh the ready marker. Dragging is switched off: drag
 * hooks are empty and a drop onto the slot cancels the dragged item.
 */
using UnityEngine;

public class CraftItemCtrl : ItemCtrl
{
    UILabel weight;
    UISprite lbIcon;
    UISprite ready;
    UILabel curQty;

    int current;

    void Awake()
    {
        base.Awake();

        icon = transform.Find("Icon").GetComponent<UISprite>();
        qty = transform.Find("Qty").GetComponent<UILabel>();
        itemName = transform.Find("Name").GetComponent<UILabel>();
        weight = transform.Find("Weight").GetComponent<UILabel>();
        lbIcon = transform.Find("lbIcon").GetComponent<UISprite>();
        ready = transform.Find("Ready").GetComponent<UISprite>();
        curQty = transform.Find("CurQty").GetComponent<UILabel>();
		
		viewIcon = icon;
    }

    protected override void UpdateView( ItemContainer item )
    {
        base.UpdateView( item );

        weight.text = item.item.weight.ToString("n2");

        // A slot needing less than one unit hides its name, weight, icon and held quantity.
        if (count < 1)
        {
            itemName.enabled = false;
            weight.enabled = false;
            lbIcon.enabled = false;
            curQty.enabled = false;
        }
        else
        {
            itemName.enabled = true;
            weight.enabled = true;
            lbIcon.enabled = true;
            curQty.enabled = true;
        }

        CheckReady();
    }

    public void UpdateQty(int qty)
    {
        current = qty;
        curQty.text = qty.ToString();
        CheckReady();
    }

    /// <summary>
    /// Ready needs a positive requirement and enough on hand: with count 3, a current of 2 is not
    /// ready and a current of 5 is.
    /// </summary>
    public bool IsReady()
    {
        if (count < 1) return false;
        
        if (current < count)
        {
            return false;
        }

        return true;
    }

    private void CheckReady()
    {
        if (IsReady())
        {
            ready.enabled = true;
        }
        else
        {
            ready.enabled = false;
        }
    }

    public void UpdateQty()
    {
        // Takes one craft's cost off the held amount, e.g. 5 held minus 3 needed leaves 2, which
        // is then no longer ready.
        current -= count;
        curQty.text = current.ToString();
        CheckReady();
    }

    public override void OnDragStart()
    {
        
    }

    public override void OnDragDrop(ItemCtrl itemCtrl)
    {
        // Anything dropped onto an ingredient slot is sent back through its own cancel path.
        itemCtrl.OnDragCancel();
    }

    public override void OnDragEnd()
    {
        
    }

    public override void OnDragEnd( ItemContainer item )
    {
        
    }
}
