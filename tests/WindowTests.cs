/*
 * Checks that a punch breaks the window in Norvik's hub. The player stands 0.6 units south of it,
 * faces it and attacks for one frame. After 0.3 s the window's collider and renderer are off and
 * its OffMeshLink is activated, opening the passage for navigation.
 */
using UnityEngine;
using Xunit;

public class WindowTests : EngineTest
{
	const float Frame = 1f / 30f;

	[Fact]
	public void APunchBreaksTheHubsWindowAndOpensItsPassage()
	{
		BootScene boot = TravelTests.AtStation(0, 2);
		Window window = Object.FindObjectOfType<Window>();
		var link = window.GetComponent<OffMeshLink>();
		Assert.False(link.activated);

		// The player stands just south of it, faces it and punches.
		boot.Player.transform.position = window.transform.position - new Vector3(0f, 0f, 0.6f);
		Input.mousePosition = new Vector3(Screen.width * 0.5f, Screen.height, 0f);
		Engine.Run(1f, Frame);
		// The attack button is held for one frame only, then released.
		Input.SetButton("Attack", true);
		Engine.Step(Frame);
		Input.SetButton("Attack", false);
		Engine.Run(0.3f, Frame);
		Assert.False(window.GetComponent<Collider>().enabled);
		Assert.True(link.activated);
		Assert.False(window.GetComponent<Renderer>().enabled);
	}
}
