/*
 * Tests how the input manager reads quick slots, attack and aim. Manager makes the test pad
 * InControl's active device, adds the manager with an on-screen joystick and calls Init. Dispose
 * clears the active device again, so the pad does not carry over into later tests.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class VelvelinInputManagerTests : EngineTest
{
	readonly InputDevice pad = new InputDevice();

	VelvelinInputManager Manager()
	{
		InputManager.SetActiveDevice(pad);
		var input = Add<VelvelinInputManager>("GameManager");
		input.easyJoystic = Add<EasyJoystick>("Joystick");
		input.Init();
		return input;
	}

	public override void Dispose()
	{
		InputManager.SetActiveDevice(null);
		base.Dispose();
	}

	[Fact]
	public void QuickSlotsOneToFourAreTheDPadAndFiveAndSixTheNumberKeys()
	{
		var input = Manager();
		// Slots lists the digits 1 to 6 whose GetSlot is true, in order.
		string Slots() { return string.Concat("123456".Where(i => input.GetSlot(i.ToString()))); }
		InputControl[] dpad = { pad.DPadLeft, pad.DPadUp, pad.DPadRight, pad.DPadDown };
		for (int i = 0; i < 4; i++)
		{
			// A D-pad direction reports its slot only on the frame it goes down (left 1, up 2,
			// right 3, down 4); on the next step nothing is reported, although the direction is
			// still held.
			dpad[i].SetPressed(true);
			Engine.Step();
			Assert.Equal((i + 1).ToString(), Slots());
			Engine.Step();
			Assert.Equal("", Slots());
			dpad[i].SetPressed(false);
		}
		// Slots 5 and 6 come from the number keys and are read without a step.
		Input.SetKey(KeyCode.Alpha5, true);
		Assert.Equal("5", Slots());
		Engine.Step();
		Input.SetKey(KeyCode.Alpha6, true);
		Assert.Equal("6", Slots());
		// Init leaves the on-screen joystick hidden.
		Assert.False(input.easyJoystic.gameObject.activeSelf);
	}

	[Fact]
	public void WithoutAPadAttackAndAimFollowTheMouseElseTheTriggerAndRightStick()
	{
		var input = Manager();
		input.useController = true;
		// A second Init sets useController back to false.
		input.Init();
		Assert.False(input.useController);
		// With the controller off, the pad's trigger and right stick are ignored: only the Attack
		// button fires, and aim is the mouse position.
		pad.RightTrigger.SetPressed(true);
		pad.RightStickX.SetValue(1f);
		Assert.False(input.GetAttack());
		Input.SetButton("Attack", true);
		Input.mousePosition = new Vector3(100f, 200f, 0f);
		Assert.True(input.GetAttack());
		Assert.Equal(Input.mousePosition, input.GetTargetPosition());

		input.useController = true;
		Input.SetButton("Attack", false);
		// With the controller on, the held trigger alone counts as attack, and the right stick at
		// full X aims at the right screen edge, half-way up.
		Assert.True(input.GetAttack());
		Assert.Equal(new Vector3(Screen.width, Screen.height / 2, 0f), input.GetTargetPosition());
	}
}
