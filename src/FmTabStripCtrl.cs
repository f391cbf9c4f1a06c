/*
 * Drives the two-tab header of the formula screen, with All at index 0 and Specific at index 1.
 * The Left and Right buttons move the selection, and only the directions that remain are enabled.
 * Each change is reported to FormularCtrl.OnSelectTab.
 */
using UnityEngine;
using System.Collections.Generic;

public class FmTabStripCtrl : MonoBehaviour
{
	private UIButton left;
	private UIButton right;
	private List<FmTabCtrl> tabList;

	private FormularCtrl formular;
	private int selectedIndex;

	private void Awake()
	{
		left = transform.Find("Left").GetComponent<UIButton>();
		right = transform.Find("Right").GetComponent<UIButton>();

		tabList = new List<FmTabCtrl>();
		tabList.Add(transform.Find("All").GetComponent<FmTabCtrl>());
		tabList.Add(transform.Find("Specific").GetComponent<FmTabCtrl>());
	}

	private void Start()
	{
		formular = GetComponentInParent<FormularCtrl>();
	}

	public void Init(FormularCtrl formular)
	{
		this.formular = formular;
	}

	/// <summary>
	/// With an item, the Specific tab opens titled after it. Without one, the All tab opens and
	/// both arrows are disabled, so the Specific tab can't be reached.
	/// </summary>
	public void Init(ResearchItemCtrl item)
	{
		if (item == null)
		{
			Init(0);
		}
		else
		{
			Init(1);
			tabList[1].SetTitle(item.title);
		}
		
		if (selectedIndex == 0)
		{
			left.isEnabled = false;
			right.isEnabled = false;
		}
	}

	public void Init(int index)
	{
		selectedIndex = index;
		foreach (var item in tabList)
		{
			item.Hide();
		}
		tabList[selectedIndex].Show();

		left.isEnabled = true;
		right.isEnabled = true;
		// With two tabs, index 0 disables Left and index 1 disables Right.
		if (selectedIndex == 0)
			left.isEnabled = false;
		else if (selectedIndex == tabList.Count - 1)
			right.isEnabled = false;
	}

	private void SelectTab(int index)
	{
		// Re-selecting the current tab does not notify the formula panel.
		if (index == selectedIndex)
			return;

		tabList[selectedIndex].Hide();
		selectedIndex = index;
		tabList[selectedIndex].Show();

		formular.OnSelectTab(selectedIndex);
	}

	public void OnLeftClick()
	{
		int index = selectedIndex;
		--index;
		if (index < 0)
			index = 0;

		SelectTab(index);
		right.isEnabled = true;
		if (index == 0)
			left.isEnabled = false;
	}

	public void OnRightClick()
	{
		int index = selectedIndex;
		++index;
		if (index > tabList.Count - 1)
			index = tabList.Count - 1;

		SelectTab(index);
		left.isEnabled = true;
		if (index == tabList.Count - 1)
			right.isEnabled = false;
	}
}
