/*
 * Coordinates the formula-list and combine panels of one screen. The Init overloads forward data
 * to the panels. Back and Close calls from the panels either switch between the panels or hand
 * control to bioLabSystem. Item queries and moves go to the UIMgr found on UI_Contents.
 */
using UnityEngine;

public class CombineSystemCtrl : MonoBehaviour
{
	public BioLabSystemCtrl bioLabSystem;

	private FormularCtrl formular;
	private CombineCtrl combine;
	private UIMgr uiManager;

	private void Awake()
	{
		formular = transform.Find("FormularBase").GetComponent<FormularCtrl>();
		combine = transform.Find("CombineBase").GetComponent<CombineCtrl>();
		uiManager = GameObject.Find("UI_Contents").GetComponent<UIMgr>();
	}

	public void Init(PlayerResearchInventory inventory)
	{
		// Activating first lets Unity run any pending Awake calls on this object and its children,
		// so their looked-up fields exist before Init uses them; the screen is hidden again
		// afterwards.
		gameObject.SetActive(true);
		formular.Init(inventory);
		formular.Init();
		combine.Init(inventory);
		gameObject.SetActive(false);
	}

	public void Init(ResearchContainer container)
	{
		gameObject.SetActive(true);
		formular.Init(container);
		gameObject.SetActive(false);
	}

	public void Init(ResearchItemCtrl item)
	{
		gameObject.SetActive(true);
		formular.Init(item);
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		formular.Show();
		combine.Hide();
	}

	public void Hide()
	{
		formular.Hide();
		combine.Hide();
		gameObject.SetActive(false);
	}

	public void Close(FormularCtrl control)
	{
		bioLabSystem.OnClose();
	}

	public void Back(FormularCtrl control)
	{
		bioLabSystem.Show();
		Hide();
	}

	public void Close(CombineCtrl control)
	{
		bioLabSystem.OnClose();
	}

	public void Back(CombineCtrl control)
	{
		combine.Hide();
		formular.Show();
	}

	public int QueryItem(ItemContainer item)
	{
		return uiManager.QueryItem(item);
	}

	public void MoveToInventory(ItemCtrl item)
	{
		uiManager.MoveToInventory(item);
	}

	public void UpdateQty(CombineItemCtrl item)
	{
		uiManager.UpdateQty(item.title, item.count);
	}

	/// <summary>
	/// Hides the formula list before the combine panel is set up for the chosen item and shown.
	/// </summary>
	public void ShowCombine(ItemContainer item)
	{
		formular.Hide();
		combine.Init(item);
		combine.Show();
	}
}
