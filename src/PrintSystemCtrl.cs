/*
 * Hub panel that hands a craft container, inventory and stats, received through separate Init
 * overloads, to the craft system when the craft button is clicked, then hides itself; the recycle
 * button only shows the recycle system.
 */
using UnityEngine;

public class PrintSystemCtrl : MonoBehaviour {

	private BtnCtrl		craft;
	private BtnCtrl		recycle;

    public CraftSystemCtrl		craftSystem;
    public RecycleSystemCtrl	recycleSystem;

    private CraftContainer		container;
	private PlayerShopInventory	inventory;
	private GameStats			stats;
	private UIMgr				uiManager;

	private void Awake() {
		// Needs children named Craft and Recycle carrying BtnCtrl, plus a scene object UI_Contents
		// with UIMgr, or these lookups throw.
		craft 		= transform.Find ("Craft").GetComponent<BtnCtrl>();
		recycle 	= transform.Find ("Recycle").GetComponent<BtnCtrl>();

		uiManager 	= GameObject.Find ("UI_Contents").GetComponent<UIMgr> ();
	}

	public void Init (Container container) {
		// The cast yields null for any container that isn't a CraftContainer.
		this.container 	= container as CraftContainer;
	}

	public void Init (PlayerShopInventory inventory) {
		this.inventory 	= inventory;
	}

	public void Init ( GameStats stats ) {
		this.stats 		= stats;
	}

	public void Show() {
		gameObject.SetActive ( true );
	}

	public void Hide() {
		craft.OnPress ( false );
		recycle.OnPress( false );
		gameObject.SetActive ( false );
	}

	public void Close() {
        // Unlike Hide, also hides both subsystems.
        craftSystem.Hide();
        recycleSystem.Hide();
		Hide ();
	}

	public void OnClose() {
		uiManager.Close ();
	}

    public void OnCraftClick() {
        // Fields never set by Init are passed as null.
        craftSystem.Init ( container );
        craftSystem.Init ( inventory );
        craftSystem.Init ( stats );
        craftSystem.Show ();

        Hide ();
    }

    public void OnRecycleClick() {
        recycleSystem.Show();

        Hide ();
    }
}
