/*
 * Shows the formula browser. The Init overloads that take arguments only store the inventory,
 * container and selected item. Show passes them to the tab view and tab strip each time it
 * activates, so they must be set before Show. combineSystem is found in Start, so Close, Back and
 * OnCombine need Start to have run.
 */
using UnityEngine;

public class FormularCtrl : MonoBehaviour
{
	private FmTabStripCtrl tabStrip;
	private FmTabViewCtrl tabView;
	
	private CombineSystemCtrl combineSystem;
	private PlayerResearchInventory inventory;
	private ResearchContainer container;
	private ResearchItemCtrl item;
	
	void Awake()
	{
		tabStrip = transform.Find("TabStrip").GetComponent<FmTabStripCtrl>();
		tabView = transform.Find("TabView").GetComponent<FmTabViewCtrl>();
	}
	
	void Start()
	{
		combineSystem = GetComponentInParent<CombineSystemCtrl>();
	}
	
	public void Init()
	{
		tabView.Init(0);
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
		this.item = item;
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		tabView.Init(inventory);
		tabView.Init(container);
		tabStrip.Init(item);
		tabView.Init(item);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void Close()
	{
		combineSystem.Close(this);
	}
	
	public void Back()
	{
		combineSystem.Back(this);
	}
	
	public void OnCombine(FormularItemCtrl item)
	{
		// Hands the chosen formula's container to the combine system, which opens the combine
		// panel for it.
		combineSystem.ShowCombine(item.itemInfo);
	}
	
	public void OnSelectTab(int index)
	{
		tabView.SelectTab(index);
	}
}
