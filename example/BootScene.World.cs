// The world part of the boot scene: the project's physics layers, the pooled effects and viruses
// the enemies and spawn points take by name, and the HUD's key-card panel. Enemies, doors and
// pickups are prefab files under Assets/Resources/Prefabs (the save files make them again from
// there); a level scene places them.
using PathologicalGames;
using UnityEngine;

public partial class BootScene
{
	// The numbers of the project's user layers (the table is set with the player's parts).
	public const int PlayerLayer = 10, SolidLayer = 11, DoorLayer = 14, BiomassLayer = 17;

	void BuildWorld()
	{
		// The pools' prefab lists (set in the inspector): the effects the enemies spawn by name and
		// the spawn points' virus.
		SpawnPool fx = Managers.transform.Find("Pools/Fx").GetComponent<SpawnPool>();
		fx.CreatePrefabPool(new PrefabPool(Prefab("StunEffect", "StunEffect:ParticleSystem+FX_Manager").transform));
		fx.CreatePrefabPool(new PrefabPool(Prefab("CriticalHit_FX", "CriticalHit_FX:ParticleSystem").transform));
		fx.CreatePrefabPool(new PrefabPool(Prefab("FX_Particle_BurnAsh", "FX_Particle_BurnAsh:ParticleSystem").transform));
		SpawnPool virus = Managers.transform.Find("Pools/Virus").GetComponent<SpawnPool>();
		virus.CreatePrefabPool(new PrefabPool(Prefab("VirusSmall", "VirusSmall:SphereCollider").transform));

		// The key cards held, one label each, on the HUD.
		UI.ui_KeyCardInventory = Parts(UI.transform, "KeyCards:UI_KeyCardInventory KeyCards/Base:UIWidget KeyCards/Base/Panel:UIGrid").GetComponent<UI_KeyCardInventory>();
		UI_KeyCardInventory keys = UI.ui_KeyCardInventory;
		keys.keyCard_Base = keys.transform.Find("Base").GetComponent<UIWidget>();
		keys.keyCard_Panel = keys.transform.Find("Base/Panel").GetComponent<UIGrid>();
		keys.keyCardTemplet = Prefab("KeyCard", "KeyCard:UILabel");
		keys.keyCard_Base.gameObject.SetActive(false);
		// The HUD's key-card button shows and hides the panel.
		OnClick(Parts(keys.transform, "Button:UIButton"), keys.ToggleKeyCards);
	}
}
