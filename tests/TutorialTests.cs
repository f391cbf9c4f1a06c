/*
 * Tests the help window. The constructor starts a new game in slot 0, clicks the help button and
 * steps one frame, so each test begins with the window open. The helpers find the pages, the tabs,
 * each tab's Select sprite and its Title label by their paths under Tutorial.
 */
using UnityEngine;
using Xunit;

// The help window of the boot scene, opened in a new game by the help button.
public class TutorialTests : EngineTest
{
	readonly BootScene boot;
	readonly Transform tutorial;

	public TutorialTests()
	{
		boot = BootTests.StartSlot(0);
		tutorial = boot.UI.transform.Find("Tutorial");
		UICamera.Click(boot.UI.helpCtrl.gameObject);
		Engine.Step();
	}

	bool Shown(int i) { return tutorial.Find("TabView/Page" + i).gameObject.activeSelf; }
	GameObject Tab(int i) { return tutorial.Find("TabStrip/Tab" + i).gameObject; }
	bool Highlighted(int i) { return Tab(i).transform.Find("Select").GetComponent<UISprite>().enabled; }
	UILabel Title(int i) { return Tab(i).transform.Find("Title").GetComponent<UILabel>(); }

	[Fact]
	public void ClickedTabShowsItsPageAndIsTheOnlyOneHighlighted()
	{
		// The colour of an unselected tab's title is kept so it can be checked later that a
		// deselected tab gets it back.
		Color titleColor = Title(1).color;
		Assert.True(Shown(0) && !Shown(1) && !Shown(2));
		Assert.True(Highlighted(0) && !Highlighted(1) && !Highlighted(2));
		Assert.Equal(Color.black, Title(0).color);
		Assert.True(UICamera.Click(Tab(2), 1)); // right click: ignored
		Assert.True(Shown(0));
		Assert.True(UICamera.Click(Tab(2)));
		// Exactly one page is shown at a time: showing page 2 hides page 0.
		Assert.True(!Shown(0) && !Shown(1) && Shown(2));
		Assert.True(!Highlighted(0) && Highlighted(2));
		Assert.Equal(Color.black, Title(2).color);
		Assert.Equal(titleColor, Title(0).color);
	}

	[Fact]
	public void CloseButtonHidesTheHelpAndTheHelpButtonWorksAgain()
	{
		UIButton help = boot.UI.helpCtrl.GetComponent<UIButton>();
		Assert.True(TutorialCtrl.IsShow());
		// The help button is disabled while the window is shown and is enabled again when Close
		// hides it.
		Assert.False(help.isEnabled);
		Assert.True(UICamera.Click(tutorial.Find("Close").gameObject));
		Assert.False(TutorialCtrl.IsShow());
		Assert.True(help.isEnabled);
	}
}
