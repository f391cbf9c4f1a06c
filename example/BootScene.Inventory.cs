// The boot scene's inventory part: the slot prefabs the gear, container and condition panels hold
// in their inspector fields, and the colliders NGUI needs on the gear slots and inventory tabs to click and drop on.
using UnityEngine;

public partial class BootScene
{
	void BuildInventory()
	{
		UI.contCtrl.itemPrefab = Prefab("ContainerItem", "ContainerItem:ContainerItemCtrl+UISprite+BoxCollider Icon:UISprite " +
			"{Qty,Name,Weight}:UILabel {lbIcon,Effect}:UISprite Parts:UIWidget Parts/Part{A-C}:UISprite Parts/Part{A-C}/Effect:UISprite");
		UI.tactInvCtrl.itemPrefab = Prefab("TacticalItem", "TacticalItem:TacticalItemCtrl+UISprite+BoxCollider Icon:UISprite {Qty,Key}:UILabel");
		UI.weaponInvLCtrl.itemPrefab = Prefab("WeaponItemL", "WeaponItemL:WeaponItemLCtrl+UISprite+BoxCollider Icon:UISprite");
		foreach (GameObject slot in new[] { UI.weaponInvCtrl.itemPrefab, UI.flashInvCtrl.itemPrefab, UI.wearInvCtrl.itemPrefab })
			AddCollider(slot);
		foreach (TabCtrl tab in UI.invCtrl.GetComponentsInChildren<TabCtrl>(true)) AddCollider(tab.gameObject);
		// A condition gauge: the fill sprite first, then its icon.
		UI.conditionGaugeCtrl.effectPrefab = Prefab("ConditionGauge", "ConditionGauge:UISprite Icon:UISprite");
	}
}
