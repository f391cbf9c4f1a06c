/*
 * Tests the analytics example components: a ball moving at a set speed, a paddle steered by the
 * horizontal axis, a follower and a floor that ends the game. The constructor clears GA.SentEvents
 * so each test counts only its own events.
 */
using UnityEngine;
using Xunit;

public class GameAnalyticsExampleTests : EngineTest
{
	public GameAnalyticsExampleTests() { GA.SentEvents.Clear(); }

	static Rigidbody Ball(Vector3 at, float speed)
	{
		var go = new GameObject("Ball", typeof(SphereCollider), typeof(Rigidbody));
		go.transform.position = at;
		go.AddComponent<GA_ExampleBall>().Speed = speed;
		return go.GetComponent<Rigidbody>();
	}

	[Fact]
	public void BallFallsAtItsSpeed()
	{
		Rigidbody ball = Ball(Vector3.zero, 2f);
		Engine.Run(0.5f, 0.05f);
		// The speed is 2 and nearly all of it points down, so after 0.5 s the ball is below y
		// -0.9.
		Assert.Equal(2f, ball.velocity.magnitude, 3);
		Assert.True(ball.velocity.y < -1.9f);
		Assert.True(ball.transform.position.y < -0.9f);
	}

	[Fact]
	public void PaddleFollowsTheHorizontalAxisChangingSpeedByAtMostItsLimitPerFrame()
	{
		var paddle = new GameObject("Paddle", typeof(Rigidbody)).GetComponent<Rigidbody>();
		paddle.useGravity = false;
		paddle.velocity = new Vector3(0f, -3f, 0f);
		var controller = paddle.gameObject.AddComponent<GA_ExampleController>();
		controller.Speed = 5f;
		controller.MaxVelocityChange = 2f;

		Input.SetAxis("Horizontal", 1f);
		Engine.Step();
		// The target x velocity is 5, but one step may add only MaxVelocityChange 2.
		Assert.Equal(2f, paddle.velocity.x, 3);
		Engine.Run(0.1f);
		// Within 0.1 s more it reaches 5, and the y velocity of -3 is left alone.
		Assert.Equal(new Vector3(5f, -3f, 0f), paddle.velocity);
		Input.SetAxis("Horizontal", -0.5f);
		Engine.Run(0.1f);
		// An axis of -0.5 times speed 5 gives -2.5.
		Assert.Equal(-2.5f, paddle.velocity.x, 3);
	}

	[Fact]
	public void ScoreTextFollowsHalfAUnitAboveThePlayer()
	{
		var player = new GameObject("Paddle");
		var follower = Add<GA_ExampleMoveWithPlayer>("Score");
		follower.Player = player;
		player.transform.position = new Vector3(3f, 1f, 0f);
		Engine.Step();
		Assert.Equal(new Vector3(3f, 1.5f, 0f), follower.transform.position);
	}

	[Fact]
	public void BallReachingTheFloorEndsTheGameOtherObjectsDoNot()
	{
		var floor = new GameObject("Floor", typeof(MeshRenderer));
		floor.transform.position = new Vector3(0f, -3f, 0f);
		floor.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
		floor.AddComponent<GA_ExampleFloor>();
		Rigidbody ball = Ball(Vector3.zero, 5f);
		var crate = new GameObject("Crate", typeof(BoxCollider), typeof(Rigidbody));
		crate.transform.position = new Vector3(5f, 0f, 0f);

		Engine.Run(1f, 0.05f);
		// Only the ball is destroyed, and exactly one GameOver event is sent, tracked between y -3
		// and -2.
		Assert.True(ball == null);
		Assert.True(crate != null);
		GA_DesignEvent end = Assert.Single(GA.SentEvents);
		Assert.Equal("GameOver", end.eventName);
		Assert.InRange(end.trackPosition.Value.y, -3f, -2f);
	}
}
