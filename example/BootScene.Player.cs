// The player's parts beyond the controller: the project's layers, the body collider, the turning
// sprite that carries the body sprites, the aim and the throw point, the bare hands, the
// animation-event relays and the throwable.
using System.Collections.Generic;
using UnityEngine;
using Velvelin;

public partial class BootScene
{
	// The project's user layers (its tag manager), by number as level files and masks use them.
	static readonly string[] layers = { "Player", "Solid", "SolidNoNav", "Funiture", "Door", "Event", "Container", "Biomass" };

	void BuildPlayerParts(GameObject go)
	{
		for (int i = 0; i < layers.Length; i++) LayerMask.SetLayerName(10 + i, layers[i]);
		go.layer = LayerMask.NameToLayer("Player");
		go.AddComponent<SphereCollider>().radius = 0.3f;

		// The body sprites (with the hand that holds the weapon), the aim and the throw point turn
		// with the sprite toward the mouse.
		Player.spriteSmoothLookAt.speed = 10f;
		foreach (Component part in new Component[] { Player.player_Wear.spriteManager, Player.TC, Player.player_Throw })
			part.transform.SetParent(Player.spriteSmoothLookAt.transform, false);

		// The bare hands: a short punch at what is straight ahead.
		Weapon fist = PlayerInfo.playerStatus.defaultWeapon;
		fist.damageType = Weapon.DamageType.Melee;
		fist.shotsPerFire = 1;
		fist.shotInterval = 0.5f;
		fist.range = 0.6f;
		fist.angle = 60f;
		fist.ammoPrefab = Resources.Load<GameObject>("Prefabs/Weapon/Shot")?.transform;
		fist.hitLayers = LayerMask.GetMask("Solid", "SolidNoNav", "Funiture");
		fist.targetLayers = LayerMask.GetMask("Door", "Biomass");
		fist.damageList = new List<Damage> { new Damage { damageMinValue = 2f, damageMaxValue = 5f } };
		fist.fireSound = "Player_Punch";

		// The clips' animation events call the relay beside each animation.
		foreach (Animation animation in new[] { Player.UpperBodyAnimation, Player.LowerBodyAnimation })
			animation.gameObject.AddComponent<Sylelix_AnimationHandler>().movement = Player;

		// The scan light that Q plays while it looks for object tips: its group raises the light's
		// colour and lets it fade again, over about the scan's length.
		GameObject scan = Player.player_ObjectTip.scanTween.gameObject;
		scan.AddComponent<MeshFilter>();
		scan.AddComponent<MeshRenderer>();
		PointLight2D light = scan.AddComponent<PointLight2D>();
		Color dark = new Color(0f, 0f, 0f, 0f), lit = new Color(0.6f, 0.8f, 1f, 1f);
		Player.player_ObjectTip.scanTween.Mode = dfTweenGroup.TweenGroupMode.Sequence;
		Player.player_ObjectTip.scanTween.Tweens.AddRange(new[] { ColorTween(light, "colorVolumetric", dark, lit, 0.3f),
			ColorTween(light, "colorVolumetric", lit, dark, 0.6f) });
		scan.SetActive(false);

		// The main camera follows the player (StageManager sets the target), leaning toward the aim.
		GM.touchCameraControl = GM.Main_Camera.gameObject.AddComponent<TouchCameraControl>();
		GM.touchCameraControl.cameras = new[] { GM.Main_Camera, GM.Light_Camera };

		Player.player_Throw.objPrefab = Resources.Load<GameObject>("Prefabs/Weapon/Bottle");
		Player.player_Throw.strength = 150f;
	}
}
