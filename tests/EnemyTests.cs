using AIBehavior;
using UnityEngine;
using Xunit;

public class EnemyTests : EngineTest
{
	[Fact]
	public void StateMachineMoveWalksTheUnitThereFacingItsWayThenStops()
	{
		var unit = new GameObject("Walker", typeof(AIBehaviors), typeof(AIPathSimple), typeof(AstarCharacterController));
		unit.transform.rotation = Quaternion.Euler(0, 90, 0);
		unit.GetComponent<AstarCharacterController>().attackMovementBoost = 0.5f;
		var path = unit.GetComponent<AIPathSimple>();
		unit.GetComponent<AIBehaviors>().MoveAgent(new Vector3(0, 0, 4), 2f, 450f);
		// It turns from facing +x toward +z the short way.
		Engine.Run(0.2f, 0.1f);
		Assert.True(unit.transform.forward.x > -0.01f && unit.transform.forward.z > -0.01f);
		Engine.Run(0.8f, 0.1f);
		float z = unit.transform.position.z;
		Engine.Run(1f, 0.1f);
		Assert.Equal(1f, unit.transform.position.z - z, 2);
		Assert.Equal(1f, path.currentDirection.z, 2);
		Assert.Equal(1f, unit.transform.forward.z, 2);
		Engine.Run(3f, 0.1f);
		Assert.Equal(4f, unit.transform.position.z, 2);
		Assert.Equal(Vector3.zero, path.currentDirection);
	}
}
