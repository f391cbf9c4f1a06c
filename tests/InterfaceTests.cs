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
}
