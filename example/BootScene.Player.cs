// The player's parts beyond the controller: the project's layers, the body collider, the turning
// sprite that carries the body sprites, the aim and the throw point, the bare hands, the
// animation clips with their event relays and the throwable.
using System.Collections.Generic;
using System.Linq;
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
		fist.shotInterval = 0.2f;
		fist.range = 0.6f;
		fist.angle = 60f;
		fist.ammoPrefab = Resources.Load<GameObject>("Prefabs/Weapon/Shot")?.transform;
		fist.hitLayers = LayerMask.GetMask("Solid", "SolidNoNav", "Funiture");
		fist.targetLayers = LayerMask.GetMask("Door", "Biomass");
		fist.damageList = new List<Damage> { new Damage { damageMinValue = 2f, damageMaxValue = 5f } };
		fist.fireSound = "Player_Punch";

		// The clips' animation events call the relay beside each animation: a swing (on layer 1, over the pose) lands
		// its blow and ends, each step of a walk is heard.
		foreach (Animation animation in new[] { Player.UpperBodyAnimation, Player.LowerBodyAnimation })
			animation.gameObject.AddComponent<Sylelix_AnimationHandler>().movement = Player;
		foreach (string swing in new[] { "Fist_Attack01", "Fist_Attack02", "OneHand_Attack01", "OneHand_Attack02" })
			Clip(Player.UpperBodyAnimation, "Upper_Melee_" + swing, 0.3f, WrapMode.Once, (0.15f, "Handle_Attack"), (0.3f, "Handle_AttackComplete")).layer = 1;
		foreach (string way in new[] { "Forward", "Backward", "Left", "Right" })
			Clip(Player.LowerBodyAnimation, "Lower_Walk_" + way + "_Normal", 0.8f, WrapMode.Loop, (0f, "Handle_FootStep"), (0.4f, "Handle_FootStep"));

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

	static AnimationState Clip(Animation animation, string name, float length, WrapMode wrapMode, params (float time, string function)[] events)
	{
		var clip = new AnimationClip { name = name, length = length, wrapMode = wrapMode,
			events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.function }).ToArray() };
		animation.AddClip(clip, name);
		return animation[name];
	}
}
