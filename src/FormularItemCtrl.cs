/*
 * Shows one formula entry with its icon, name, weight and a Combine button, and forwards Combine
 * clicks to the enclosing FormularCtrl found in Start.
 */
using UnityEngine;

public class FormularItemCtrl : ItemCtrl
{
	private UILabel weight;
	private UISprite lbIcon;
	private UIButton combine;

	private FormularCtrl formular;

	private void Awake()
	{
		base.Awake();
		icon = transform.Find("Icon").GetComponent<UISprite>();
		itemName = transform.Find("Name").GetComponent<UILabel>();
		weight = transform.Find("Weight").GetComponent<UILabel>();
		lbIcon = transform.Find("lbIcon").GetComponent<UISprite>();
		combine = transform.Find("Combine").GetComponent<UIButton>();
		viewIcon = icon;
	}

	private void Start()
	{
		formular = GetComponentInParent<FormularCtrl>();
	}

	protected override void UpdateView(ItemContainer item)
	{
		base.UpdateView(item);
		UpdateDefaultView(item);
	}

	private void UpdateDefaultView(ItemContainer item)
	{
		// Weight uses the n2 format, so 1.5 shows as 1.50.
		weight.text = item.item.weight.ToString("n2");

		// Empty slots (count below one) hide their labels and the Combine button, so no combine
		// can start from them.
		if (count < 1)
		{
			itemName.enabled = false;
			weight.enabled = false;
			lbIcon.enabled = false;
			combine.gameObject.SetActive(false);
		}
		else
		{
			itemName.enabled = true;
			weight.enabled = true;
			lbIcon.enabled = true;
			combine.gameObject.SetActive(true);
		}
	}

	public void OnCombineClick()
	{
		formular.OnCombine(this);
	}

	public override void OnDragStart()
	{

	}

	/// <summary>
	/// Dropping a dragged item here always cancels that drag; the other drag callbacks do nothing.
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
}
