/*
 * Builds the notice dialog from bare objects, then checks that NoticeCtrl.Show fills its title and
 * text, plays the open sound, and hands the answer to the callback when Yes or No is clicked. The
 * forced answers are checked too: the button is pressed at once and the answer only comes about a
 * tenth of a second later. Each button's click calls Ok or Cancel on the same NoticeCtrl.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NoticeTests : EngineTest
{
	UILabel title, context;
	GameObject yes, no;

	static GameObject Child(GameObject parent, string name, params System.Type[] types)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (System.Type t in types) go.AddComponent(t);
		return go;
	}

	// The notice dialog as the UI scene holds it: title bar, text, and Yes/No buttons that call Ok/Cancel.
	public NoticeTests()
	{
		// Cleared so playedSounds holds only the sounds this test makes.
		MasterAudio.ClearRecords();
		var root = new GameObject("Notice", typeof(UIWidget));
		// The root stays inactive until every child exists, so NoticeCtrl finds its labels and
		// buttons when it wakes.
		root.SetActive(false);
		var notice = root.AddComponent<NoticeCtrl>();
		title = Child(Child(root, "UpperBar"), "Name", typeof(UILabel)).GetComponent<UILabel>();
		context = Child(Child(root, "Bg"), "Context", typeof(UILabel)).GetComponent<UILabel>();
		yes = Button(root, "Yes", notice, "Ok");
		no = Button(root, "No", notice, "Cancel");
		root.SetActive(true);
		// One step lets the new components start before a test calls Show.
		Engine.Step();
	}

	static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
	{
		var go = Child(parent, name, typeof(BoxCollider), typeof(UIButton));
		// The label starts at size 20 so the forced press can be seen in it: 19 while pressed.
		Child(go, "Label", typeof(UILabel)).GetComponent<UILabel>().fontSize = 20;
		go.AddComponent<BtnCtrl>();
		// The click calls the named method on the notice, so Yes gives Ok and No gives Cancel.
		go.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return go;
	}

	[Fact]
	public void NoticeShowsItsMessageAndAnswersYesOrNo()
	{
		Assert.False(NoticeCtrl.IsNotice());
		var answers = new List<bool>();
		NoticeCtrl.Show("Game paused", "Exit to main menu ?", 20, r => answers.Add(r));
		Assert.True(NoticeCtrl.IsNotice());
		Assert.Equal("Game paused", title.text);
		Assert.Equal("Exit to main menu ?", context.text);
		Assert.Equal(20, context.fontSize);
		Assert.Equal(new[] { "UI_NoticeBox_Open" }, MasterAudio.playedSounds);
		Assert.True(UICamera.Click(yes));
		Assert.False(NoticeCtrl.IsNotice());
		Assert.Equal(new[] { true }, answers);
		// A handler may open the next notice at once: it stays open.
		NoticeCtrl.Show("Move ?", r => { answers.Add(r); NoticeCtrl.Show("Saved", r2 => { }); });
		Assert.Equal("Move ?", context.text);
		Assert.True(UICamera.Click(no));
		Assert.Equal(new[] { true, false }, answers);
		Assert.True(NoticeCtrl.IsNotice());
		Assert.Equal("Saved", context.text);
	}

	[Fact]
	public void ForcedAnswerPressesTheButtonAndClicksItATenthOfASecondLater()
	{
		var answers = new List<bool>();
		NoticeCtrl.Show("Exit ?", r => answers.Add(r));
		NoticeCtrl.ForceOk();
		Assert.Equal(19, yes.transform.Find("Label").GetComponent<UILabel>().fontSize);
		// At 0.05 s the button is shown pressed but not yet clicked.
		Engine.Step(0.05f);
		Assert.Empty(answers);
		// Two more steps of 0.05 s pass the tenth of a second, and the answer arrives.
		Engine.Run(0.1f, 0.05f);
		Assert.Equal(new[] { true }, answers);
		Assert.False(NoticeCtrl.IsNotice());
		NoticeCtrl.Show("Exit ?", r => answers.Add(r));
		NoticeCtrl.ForceCancel();
		// Three steps of 0.05 s cover the same delay for Cancel.
		Engine.Run(0.15f, 0.05f);
		Assert.Equal(new[] { true, false }, answers);
	}
}
