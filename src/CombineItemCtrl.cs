/*
 * Displays one ingredient slot of a combine recipe. The required amount comes from the base item
 * count, the amount on hand is pushed in through UpdateQty, and a ready marker shows when the held
 * amount covers the requirement. Slots with a count below one are treated as empty: their labels
 * are hidden and they never report ready or research.
 */
using UnityEngine;

public class CombineItemCtrl : ItemCtrl
{
	private UILabel weight;
	private UISprite lbIcon;
	private UISprite ready;
	private UILabel curQty;
	private int current;
	private UIWidget defView;
	private UIWidget resView;
	private bool isResearch;

	private void Awake()
	{
		base.Awake();
		icon = transform.Find("DefaultView/Icon").GetComponent<UISprite>();
		qty = transform.Find("DefaultView/Qty").GetComponent<UILabel>();
		itemName = transform.Find("DefaultView/Name").GetComponent<UILabel>();
		weight = transform.Find("DefaultView/Weight").GetComponent<UILabel>();
		lbIcon = transform.Find("DefaultView/lbIcon").GetComponent<UISprite>();
		ready = transform.Find("DefaultView/Ready").GetComponent<UISprite>();
		curQty = transform.Find("DefaultView/CurQty").GetComponent<UILabel>();
		defView = transform.Find("DefaultView").GetComponent<UIWidget>();
		resView = transform.Find("ResearchView").GetComponent<UIWidget>();
		viewIcon = icon;
		// Starts with the default view showing.
		SetResearch(true);
	}

	protected override void UpdateView(ItemContainer item)
	{
		base.UpdateView(item);
		weight.text = item.item.weight.ToString("n2");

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

	/// <summary>
	/// Overwrites the held amount and refreshes the ready marker.
	/// </summary>
	public void UpdateQty(int qty)
	{
		current = qty;
		curQty.text = qty.ToString();
		CheckReady();
	}

	/// <summary>
	/// Example: count 3 with current 5 is ready; after UpdateQty() deducts 3, current is 2 and the
	/// slot is no longer ready.
	/// </summary>
	public bool IsReady()
	{
		if (count < 1)
			return false;

		if (current < count)
			return false;

		return true;
	}

	private void CheckReady()
	{
		if (IsReady())
			ready.enabled = true;
		else
			ready.enabled = false;
	}

	/// <summary>
	/// Deducts one recipe's worth (count) from the held amount and rechecks readiness.
	/// </summary>
	public void UpdateQty()
	{
		current -= count;
		curQty.text = current.ToString();
		CheckReady();
	}

	public override void OnDragStart()
	{
		ItemDetailCtrl.Hide();
	}

	/// <summary>
	/// Dropping an item onto this slot always cancels that drag.
	/// </summary>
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

	/// <summary>
	/// true shows DefaultView and hides ResearchView; false does the reverse.
	/// </summary>
	public void SetResearch(bool research)
	{
		isResearch = research;
		if (isResearch)
		{
			defView.gameObject.SetActive(true);
			resView.gameObject.SetActive(false);
		}
		else
		{
			defView.gameObject.SetActive(false);
			resView.gameObject.SetActive(true);
		}
	}

	public bool IsResearch()
	{
		if (count < 1)
			return false;

		return isResearch;
	}
}
