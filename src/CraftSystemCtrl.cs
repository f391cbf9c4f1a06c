/*
 * Coordinates the crafting screen: a blueprint list, a single-recipe craft view and a shop, with a
 * print system that it returns to. Show, ShowCraft, ShowShop and the Back methods switch which
 * sub-panel is visible. Inventory queries and moves are passed on to the UIMgr found on
 * UI_Contents.
 */
using UnityEngine;

public class CraftSystemCtrl : MonoBehaviour
{
    public PrintSystemCtrl printSystem;
    public ShopSystemCtrl shopSystem;
    BlueprintCtrl blueprint;
    CraftCtrl craft;
    UIMgr uiManager;

    void Awake()
    {
        blueprint = transform.Find("BlueprintBase").GetComponent<BlueprintCtrl>();
        craft = transform.Find("CraftBase").GetComponent<CraftCtrl>();
        uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
    }

    public void Init(CraftContainer container)
    {
        // The object is briefly activated so that Unity runs Awake here and on the children before
        // Init is called, then deactivated again; otherwise the fields set in Awake could still be
        // null.
        gameObject.SetActive(true);

        blueprint.Init(container);

        gameObject.SetActive(false);
    }

    public void Init(PlayerShopInventory inventory)
    {
        gameObject.SetActive(true);

        shopSystem.Init(inventory);
        blueprint.Init(inventory);
        // Both Init overloads of the blueprint are called, the inventory one first.
        blueprint.Init();

        gameObject.SetActive(false);
    }
    public void Init(GameStats stats)
    {
        gameObject.SetActive(true);

        shopSystem.Init(stats);

        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        blueprint.Show();
        craft.Hide();
    }

    public void Hide()
    {
        shopSystem.Hide();

        blueprint.Hide();
        craft.Hide();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// The Close overloads for blueprint and craft panels and the parameterless Close all hand
    /// closing to the print system.
    /// </summary>
    public void Close(BlueprintCtrl control)
    {
        printSystem.OnClose();
    }

    public void Back(BlueprintCtrl control)
    {
        printSystem.Show();
        Hide();
    }

    public void Close(CraftCtrl control)
    {
        printSystem.OnClose();
    }

    /// <summary>
    /// Going back from the craft view returns to the blueprint list; going back from the blueprint
    /// list returns to the print system and hides this whole screen.
    /// </summary>
    public void Back(CraftCtrl control)
    {
        craft.Hide();
        blueprint.Show();
    }

    public void ShowCraft(ItemContainer item)
    {
        blueprint.Hide();
        craft.Init(item);
        craft.Show();
    }

    public int QueryItem(ItemContainer item)
    {
        return uiManager.QueryItem(item);
    }

    public void MoveToInventory(ItemCtrl item)
    {
        uiManager.MoveToInventory(item);
    }

    public void UpdateQty(CraftItemCtrl item)
    {
        // Passes the slot's title and required count, not its held amount, to the UI manager.
        uiManager.UpdateQty(item.title, item.count);
    }

    public void ShowShop()
    {
        blueprint.Hide();
        shopSystem.Show();
    }
    
    public void Close()
    {
        printSystem.OnClose();
    }
}
