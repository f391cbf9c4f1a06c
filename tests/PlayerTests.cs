using UnityEngine;
using Xunit;
using Hand = Velvelin.Weapon.HandType;

public class PlayerTests : EngineTest
{
	[Fact]
	public void UpperBodyTakesTheDragTheWeaponOrTheWalkPose()
	{
		var player = Add<UnitMovement_Player>("Player");
		player.playerStatus = player.gameObject.AddComponent<PlayerStatus>();
		var weapon = player.playerStatus.currentWeapon = player.gameObject.AddComponent<Velvelin.Weapon>();
		var upper = player.UpperBodyAnimation = player.gameObject.AddComponent<Animation>();
		string Pose(Hand hand, Vector3 move)
		{
			weapon.handType = hand;
			player.HandleAnimationUpper(move, 0.5f);
			return upper.playing;
		}
		Assert.Equal("Upper_Idle_Normal", Pose(Hand.Fist, Vector3.zero));
		Assert.Equal("Upper_Idle_Walk", Pose(Hand.Fist, Vector3.forward));
		Assert.Equal(0.5f, upper["Upper_Idle_Walk"].speed);
		Assert.Equal("Upper_Handgun_Normal", Pose(Hand.Handgun, Vector3.forward));
		Assert.Equal("Upper_Rifle_Normal", Pose(Hand.Biggun, Vector3.zero));
		Assert.Equal("Upper_Melee_OneHand_Normal", Pose(Hand.Melee_TwoHand, Vector3.zero));
		Assert.Equal(1f, upper["Upper_Melee_OneHand_Normal"].speed);
		player.playerStatus.currentDragObject = new GameObject("Crate");
		Assert.Equal("Upper_Drag", Pose(Hand.Handgun, Vector3.forward));
	}
}
