/*
 * Keeps a grid of key card labels in step with PlayerInventory_Key. Init clears the grid,
 * UpdateKeyCards adds a card for each key not yet shown, and the Show, Hide and Toggle methods
 * switch the base panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_KeyCardInventory : MonoBehaviour {
	
	public GameObject keyCardTemplet;
	
	public UIWidget keyCard_Base;
	public UIGrid keyCard_Panel;
	public UILabel keyCard_Number;
	
	PlayerInventory_Key playerInventory_Key;
	
	void Start () {

	}

	void OnEnable()
	{

	}

	public void Init(PlayerInventory_Key playerInventoryToInit)
	{
		playerInventory_Key = playerInventoryToInit;
		
		Radical.DestroyChildren(keyCard_Panel.transform);
	}
	
	public void UpdateKeyCards()
	{
		
		bool cacheActive = keyCard_Base.gameObject.activeInHierarchy;
		
		keyCard_Base.gameObject.SetActive(true);
		
		List<Transform> keyItems = keyCard_Panel.GetChildList();
		
		// Cards are matched by label text, so a key already on screen is skipped and each key
		// string gets one card; cards for keys no longer held are not removed here.
		foreach(string key in playerInventory_Key._keys)
		{
			//Check current keys first
			bool exist = false;
			
			foreach(Transform t in keyItems)
			{
				UILabel label = t.GetComponent<UILabel>();
				
				if(label.text == key)
				{
					exist = true;
					break;
				}
			}
			
			//Add new key if it doesnt exist
			if(!exist)
			{
				GameObject keyCard = (GameObject) Instantiate(keyCardTemplet);
				
				UILabel label = keyCard.GetComponent<UILabel>();
				label.text = key;
				
				keyCard_Panel.AddChild(keyCard.transform);
				keyCard.transform.localScale = Vector3.one;
			}
		}

		keyCard_Base.gameObject.SetActive(cacheActive);
	}
	
	public void ShowKeyCards()
	{
		keyCard_Base.gameObject.SetActive(true);
	}
	
	public void HideKeyCards()
	{
		keyCard_Base.gameObject.SetActive(false);
	}
	
	public void ToggleKeyCards()
	{
		// Uses activeInHierarchy, so a base hidden by an inactive parent counts as hidden and gets
		// switched on.
		if(keyCard_Base.gameObject.activeInHierarchy)
			HideKeyCards();
		else
			ShowKeyCards();
	}
	
	void Update () {

	}
}
