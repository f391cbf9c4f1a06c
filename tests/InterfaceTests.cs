/*
 * Checks that the pad's Action2 control closes the in-game help opened by its button, and that the
 * button is enabled again.
 */
using InControl;
using UnityEngine;
using Xunit;

public class InterfaceTests : EngineTest
{
	[Fact]
	public void EscapeClosesTheHelpInGame()
	{
		BootScene boot = BootTests.StartSlot(0);
		UICamera.Click(boot.UI.helpCtrl.gameObject);
		Assert.True(TutorialCtrl.IsShow());
		InputControl escape = InputManager.ActiveDevice.GetControl(InputControlType.Action2);
		escape.SetPressed(true);
		// One step lets the pressed state be read before it is released.
		Engine.Step();
		escape.SetPressed(false);
		Assert.False(TutorialCtrl.IsShow());
		Assert.True(boot.UI.helpCtrl.GetComponent<UIButton>().isEnabled);
	}
}
