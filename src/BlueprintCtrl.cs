/*
 * Coordinates the blueprint panel. It wires the tab view and tab strip to itself and holds the
 * shop inventory and craft container, which Show pushes into the tab view. It forwards close,
 * back, craft and shop requests to the parent CraftSystemCtrl. Children are found in Awake and the
 * parent in Start, so Init and the forwarding calls rely on those having run.
 */
using UnityEngine;

public class BlueprintCtrl : MonoBehaviour {

	private BpTabViewCtrl tabView;

	private BpTabStripCtrl tabStrip;
	
	private CraftSystemCtrl craftSystem;

	private UIButton shop;

	private BtnCtrl btn;

	private PlayerShopInventory inventory;

	private CraftContainer container;

	private void Awake() {
		this.tabView = this.transform.Find("TabView").GetComponent<BpTabViewCtrl>();
		this.tabStrip = this.transform.Find("TabStrip").GetComponent<BpTabStripCtrl>();
		this.shop = this.transform.Find("LowerBar/Shop").GetComponent<UIButton>();
		this.btn = this.transform.Find("LowerBar/Shop").GetComponent<BtnCtrl>();
	}

	private void Start() {
		this.craftSystem = this.GetComponentInParent<CraftSystemCtrl>();
	}

	/// <summary>
	/// Page and tab both start at index 0, so the visible page matches the highlighted tab.
	/// </summary>
	public void Init() {
		this.tabView.Init(this);
		this.tabStrip.Init(this);

		// select blueprint tab 
		this.tabView.Init(0);
		this.tabStrip.Init(0);
	}

	public void Init(PlayerShopInventory inventory) {
		this.inventory = inventory;
	}

	public void Init(CraftContainer container) {
		this.container = container;
	}

	/// <summary>
	/// Re-sends the stored inventory and container on every show, so both must have been set
	/// through the Init overloads first.
	/// </summary>
	public void Show() {
		this.gameObject.SetActive(true);
	
		this.shop.isEnabled = true;
		this.btn.Enable();

		this.tabView.Init(this.inventory);
		this.tabView.Init(this.container);
	}

	public void Hide() {
		this.shop.isEnabled = false;
		this.btn.Disable();

		this.gameObject.SetActive(false);
	}

	public void Close() {
		this.craftSystem.Close(this);
	}

	public void Back() {
		this.craftSystem.Back(this);
	}

	public void Craft(BlueprintItemCtrl item) {
		this.craftSystem.ShowCraft(item.itemInfo);
	}

	public void Shop() {
		this.craftSystem.ShowShop();
	}

	public void OnSelectTab(int index) {
		this.tabView.SelectTab(index);
	}
}
