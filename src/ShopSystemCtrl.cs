/*
 * Switches a shop panel between a login view and a shop view, and hands control back to the craft
 * system when the panel is closed or backed out of. Inventory and stats come in through the two
 * Init overloads and are held until ShowShop passes them to the shop view, so both should be set
 * before ShowShop. Show always starts at the login view with the shop hidden.
 */
using UnityEngine;

public class ShopSystemCtrl : MonoBehaviour
{
  public CraftSystemCtrl craftSystem;

  private LoginCtrl login;
  private ShopCtrl shop;
  private PlayerShopInventory inventory;
  private GameStats stats;

  private UIMgr uiManager;

  private void Awake()
  {
    login = transform.Find("LoginBase").GetComponent<LoginCtrl>();
    shop = transform.Find("ShopBase").GetComponent<ShopCtrl>();
    uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
  }

  public void Init(PlayerShopInventory inventory)
  {
    this.inventory = inventory;
  }
  
  public void Init(GameStats stats)
  {
    this.stats = stats;
  }
    
  public void Show()
  {
    gameObject.SetActive(true);
    login.Show();
    shop.Hide();
  }
  
  public void Hide()
  {
    login.Hide();
    shop.Hide();
    gameObject.SetActive(false);
  }
  
  /// <summary>
  /// Close hides this panel and then closes the craft system. Back instead re-shows the craft
  /// system before hiding this panel.
  /// </summary>
  public void Close(LoginCtrl control)
  {
    Hide();
    craftSystem.Close();
  }
  
  public void Back(LoginCtrl control)
  {
    craftSystem.Show();
    Hide();
  }
  
  public void Close(ShopCtrl control)
  {
    Hide();
    craftSystem.Close();
  }
  
  public void Back(ShopCtrl control)
  {
    craftSystem.Show();
    Hide();
  }
  
  public void ShowShop()
  {
    login.Hide();
    // The shop view's own setup runs first, then it receives the stored inventory and stats, and
    // only then is it shown.
    shop.Init();
    shop.Init(inventory);
    shop.Init(stats);
    shop.Show();
  }
  
  public void UpdateCredit()
  {
    uiManager.UpdateCredit();
  }
}
