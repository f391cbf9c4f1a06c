/*
 * Builds the formula pages for the All and Specific tabs by matching research formulas against
 * item asset paths. Each list is padded with empty containers, and the page for the selected tab
 * is shown. Init(inventory) and Init(container) must be called before Init(ResearchItemCtrl),
 * which reads both.
 */
using UnityEngine;
using System.Collections.Generic;

public class FmTabViewCtrl : MonoBehaviour
{
	private PlayerResearchInventory inventory;
	private ResearchContainer container;

	private List<FmTabPageCtrl> pageList;

	private List<ItemContainer> allList;
	private List<ItemContainer> specList;

	private int selectedIndex;
	private int page;

	private void Awake()
	{
		pageList = new List<FmTabPageCtrl>();
		// Page order follows the child order in the hierarchy; index 0 is the All page and index 1
		// the Specific page.
		foreach (var item in GetComponentsInChildren<FmTabPageCtrl>())
		{
			pageList.Add(item);
		}

		allList = new List<ItemContainer>();
		specList = new List<ItemContainer>();
	}

	public void Init(int index)
	{
		selectedIndex = index;
		foreach (var item in pageList)
		{
			item.Hide();
		}
		pageList[selectedIndex].Show();
	}

	public void Init(PlayerResearchInventory inventory)
	{
		this.inventory = inventory;
	}

	public void Init(ResearchContainer container)
	{
		this.container = container;
	}

	public void Init(ResearchItemCtrl item)
	{
		// Each list is padded to at least six entries, e.g. two matches get four empty slots;
		// longer lists are not cut.
		page = 6;
		InitAll();
		InitSpec(item);
		InitTab(item);
	}

	private void InitAll()
	{
		allList.Clear();
		foreach (var item in inventory.itemContainer)
		{
			// Only equipped inventory items contribute their asset paths.
			if (!item.isEquiped)
				continue;

			CheckFormular(item.assetPath, allList);
		}

		if (allList.Count < page)
		{
			int count = page - allList.Count;
			for (int i = 0; i < count; ++i)
			{
				ItemContainer itemContainer = new ItemContainer();
				itemContainer.InitEmpty();
				allList.Add(itemContainer);
			}
		}
	
		pageList[0].Init(allList);
	}

	private void InitSpec(ResearchItemCtrl item)
	{
		// Without an item, the Specific page keeps whatever list it had before.
		if (item == null)
			return;

		specList.Clear();

		CheckFormular(item.itemInfo.assetPath, specList);

		if (specList.Count < page)
		{
			int count = page - specList.Count;
			for (int i = 0; i < count; ++i)
			{
				ItemContainer itemContainer = new ItemContainer();
				itemContainer.InitEmpty();
				specList.Add(itemContainer);
			}
		}
	
		pageList[1].Init(specList);
	}

	private void InitTab(ResearchItemCtrl item)
	{
		if (item == null)
		{
			selectedIndex = 0;
		}
		else
		{
			selectedIndex = 1;
		}
		
		foreach (var tabPage in pageList)
		{
			tabPage.Hide();
		}
		pageList[selectedIndex].Show();
	}

	private bool IsFormular(Item item, string assetPath)
	{
		// A formula matches when its CR_Key contains the asset path, so one formula can match
		// several items.
		if (item.CR_Key.Contains(assetPath))
			return true;

		return false;
	}

	private void CheckFormular(string assetPath, List<ItemContainer> formularList)
	{
		foreach (var item in container.itemContainer)
		{
			// Formulas with a zero count are left out, and the Contains check stops a formula that
			// matches several paths from being added twice.
			if (item.count == 0)
				continue;

			if (formularList.Contains(item))
				continue;

			if (IsFormular(item.item, assetPath))
			{
				formularList.Add(item);
			}
		}
	}

	public void SelectTab(int index)
	{
		if (selectedIndex == index)
			return;

		pageList[selectedIndex].Hide();
		selectedIndex = index;
		pageList[selectedIndex].Show();
	}
}
