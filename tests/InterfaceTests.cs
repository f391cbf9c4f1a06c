using InControl;
using UnityEngine;
using Xunit;

public class InterfaceTests : EngineTest
{
	[Fact]
	public void HelpButtonOpensTheTutorialAndWorksAgainOnceItCloses()
	{
		var tutorial = new GameObject("Tutorial", typeof(UIWidget));
		var view = new GameObject("TabView");
		view.transform.parent = tutorial.transform;
		new GameObject("Page", typeof(TutorialPageCtrl)).transform.parent = view.transform;
		view.AddComponent<TutorialViewCtrl>();
		var close = tutorial.AddComponent<TutorialCtrl>();
		var help = new GameObject("Help", typeof(BoxCollider), typeof(UIButton), typeof(HelpCtrl));
		Engine.Step();
		UICamera.Click(help);
		Assert.True(TutorialCtrl.IsShow());
		Assert.False(help.GetComponent<UIButton>().isEnabled);
		close.Close();
		Assert.False(TutorialCtrl.IsShow());
		Assert.True(help.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void EscapeClosesTheHelpInGame()
	{
		BootScene boot = BootTests.StartSlot(0);
		UICamera.Click(boot.UI.helpCtrl.gameObject);
		Assert.True(TutorialCtrl.IsShow());
		InputControl escape = InputManager.ActiveDevice.GetControl(InputControlType.Action2);
		escape.SetPressed(true);
		Engine.Step();
		escape.SetPressed(false);
		Assert.False(TutorialCtrl.IsShow());
		Assert.True(boot.UI.helpCtrl.GetComponent<UIButton>().isEnabled);
	}
}
