/*
 * Tests NGUI controls built in code: a label button's hover and press feedback, its disabled look
 * and forced click, a two-button check box, a tab header, a repeating timer and a paged scroll
 * bar. Owner is the notify target, recording each timer count and each check. Child, Button and
 * the small builders assemble the objects, wiring each button's onClick to a method on the control
 * by name. Clicks, hovers and presses go through UICamera, whose Click returns whether the click
 * was taken.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiControlsTests : EngineTest
{
	/// <summary>
	/// Stands in for the screen that owns a control: ticks keeps every OnTimer count in order, and
	/// checks counts OnCheck calls.
	/// </summary>
	class Owner : ITimerNotify, ICheckBoxNotify
	{
		public readonly List<int> ticks = new List<int>();
		public int checks;
		public void OnTimer(int count) { ticks.Add(count); }
		public void OnCheck() { checks++; }
	}

	/// <summary>
	/// Adds the given components, in order, to a new child of parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params System.Type[] types)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (System.Type t in types) go.AddComponent(t);
		return go;
	}

	// A clickable NGUI button whose onClick calls target.method, as set in the inspector.
	static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
	{
		// The BoxCollider gives UICamera something to hit, and the EventDelegate calls the named
		// method on target when the button is clicked.
		var go = Child(parent, name, typeof(BoxCollider), typeof(UIButton));
		go.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return go;
	}

	static BtnCtrl LabelButton(out UILabel label)
	{
		var go = new GameObject("Craft", typeof(BoxCollider), typeof(UIButton));
		label = Child(go, "Label", typeof(UILabel)).GetComponent<UILabel>();
		// These starting values, the colour, the outline and size 20, are what the button has to
		// restore after hover and press.
		label.color = new Color(0.8f, 0.6f, 0.4f);
		label.effectStyle = UILabel.Effect.Outline;
		label.fontSize = 20;
		return go.AddComponent<BtnCtrl>();
	}

	[Fact]
	public void ButtonLabelTurnsBlackWhileHoveredAndShrinksWhilePressed()
	{
		var btn = LabelButton(out UILabel label);
		// Hovering turns the label black and drops its outline; ending the hover restores both.
		Assert.True(UICamera.Hover(btn.gameObject, true));
		Assert.Equal(Color.black, label.color);
		Assert.Equal(UILabel.Effect.None, label.effectStyle);
		UICamera.Hover(btn.gameObject, false);
		Assert.Equal(new Color(0.8f, 0.6f, 0.4f), label.color);
		Assert.Equal(UILabel.Effect.Outline, label.effectStyle);
		UICamera.Press(btn.gameObject, true);
		Assert.Equal(Color.black, label.color);
		// Pressing shrinks the font by one point, 20 to 19, and releasing brings back the colour,
		// the outline and size 20.
		Assert.Equal(19, label.fontSize);
		UICamera.Press(btn.gameObject, false);
		Assert.Equal(new Color(0.8f, 0.6f, 0.4f), label.color);
		Assert.Equal(UILabel.Effect.Outline, label.effectStyle);
		Assert.Equal(20, label.fontSize);
	}

	[Fact]
	public void DisabledButtonStaysGrayUntilEnabled()
	{
		var btn = LabelButton(out UILabel label);
		btn.Disable();
		UICamera.Hover(btn.gameObject, true);
		UICamera.Press(btn.gameObject, true);
		// A disabled label shows half its normal colour, (0.8, 0.6, 0.4) to (0.4, 0.3, 0.2), and
		// neither hover nor press changes it or shrinks the font.
		Assert.Equal(new Color(0.4f, 0.3f, 0.2f), label.color);
		Assert.Equal(20, label.fontSize);
		btn.Enable();
		Assert.Equal(new Color(0.8f, 0.6f, 0.4f), label.color);
		Assert.Equal(UILabel.Effect.Outline, label.effectStyle);
	}

	[Fact]
	public void ForcedClickShowsThePressAndCallsBackHalfASecondLater()
	{
		var btn = LabelButton(out UILabel label);
		bool clicked = false;
		// ForceClick puts the button in its pressed state at once and calls back half a second
		// later: not after 0.4 s, but by 0.6 s.
		btn.ForceClick(() => clicked = true);
		Assert.Equal(UIButtonColor.State.Pressed, btn.GetComponent<UIButton>().state);
		Assert.Equal(19, label.fontSize);
		Engine.Run(0.4f, 0.1f);
		Assert.False(clicked);
		Engine.Run(0.2f, 0.1f);
		Assert.True(clicked);
	}

	CheckBoxCtrl CheckBox(out GameObject check, out GameObject uncheck)
	{
		var go = new GameObject("CheckBox");
		// The object stays inactive while the box and its two buttons are added and is activated
		// last, so its activation happens with both buttons in place.
		go.SetActive(false);
		var box = go.AddComponent<CheckBoxCtrl>();
		// Both buttons call the same OnCheck; the box's current state decides which way it flips.
		check = Button(go, "Check", box, "OnCheck");
		uncheck = Button(go, "Uncheck", box, "OnCheck");
		go.SetActive(true);
		return box;
	}

	[Fact]
	public void CheckBoxFlipsOnEachClickAndTellsItsOwner()
	{
		var box = CheckBox(out GameObject check, out GameObject uncheck);
		var owner = new Owner();
		box.Init(owner);
		// After Init the box is unchecked, so only the Uncheck button is shown.
		Assert.False(check.activeSelf);
		// Each click flips the state, swaps which button is shown and tells the owner once: 1 call
		// after the first click, 2 after the second.
		Assert.True(UICamera.Click(uncheck));
		Assert.True(box.isCheck);
		Assert.True(check.activeSelf);
		Assert.False(uncheck.activeSelf);
		Assert.Equal(1, owner.checks);
		Assert.True(UICamera.Click(check));
		Assert.False(box.isCheck);
		Assert.True(uncheck.activeSelf);
		Assert.Equal(2, owner.checks);
	}

	[Fact]
	public void DisabledCheckBoxKeepsItsStateAndIgnoresClicks()
	{
		var box = CheckBox(out GameObject check, out GameObject uncheck);
		box.Init(new Owner());
		box.Disable();
		// A disabled box does not take clicks, yet Check() still sets its state, and enabling it
		// makes clicks work again.
		Assert.False(UICamera.Click(uncheck));
		box.Check();
		Assert.False(UICamera.Click(check));
		Assert.True(box.isCheck);
		box.Enable();
		Assert.True(UICamera.Click(check));
		Assert.False(box.isCheck);
	}

	[Fact]
	public void FmTabShowsHidesAndTitlesItsHeader()
	{
		var tab = new GameObject("Specific");
		var title = Child(tab, "Title", typeof(UILabel)).GetComponent<UILabel>();
		var ctrl = tab.AddComponent<FmTabCtrl>();
		// SetTitle writes the Title child's label; Hide and Show switch the tab object's own
		// active state.
		ctrl.SetTitle("Weapons");
		Assert.Equal("Weapons", title.text);
		ctrl.Hide();
		Assert.False(tab.activeSelf);
		ctrl.Show();
		Assert.True(tab.activeSelf);
	}

	[Fact]
	public void TimerCountsEachIntervalAndStartsAgainFromOne()
	{
		var timer = Add<TimerCtrl>("Timer");
		var owner = new Owner();
		timer.Init(owner, 1f);
		timer.StartTimer();
		// With a 1 s interval in 0.25 s steps, 2.5 s gives ticks 1 and 2; while stopped, 2 s give
		// none, and after a restart the count begins again at 1.
		Engine.Run(2.5f, 0.25f);
		Assert.Equal(new[] { 1, 2 }, owner.ticks);
		timer.StopTimer();
		Engine.Run(2f, 0.25f);
		Assert.Equal(new[] { 1, 2 }, owner.ticks);
		timer.StartTimer();
		Engine.Run(1.25f, 0.25f);
		Assert.Equal(new[] { 1, 2, 1 }, owner.ticks);
	}

	// A list page: the scroll view and the scroll bar with its Up and Down buttons side by side.
	ScrollBarCtrl ScrollBar(out UIScrollBar bar, out UIScrollView view, out GameObject up, out GameObject down)
	{
		var page = new GameObject("Page");
		view = Child(page, "ScrollView", typeof(UIScrollView)).GetComponent<UIScrollView>();
		var go = Child(page, "ScrollBar", typeof(UIScrollBar));
		bar = go.GetComponent<UIScrollBar>();
		// As with the check box, the scroll bar object stays inactive until the control and its Up
		// and Down buttons are all in place.
		go.SetActive(false);
		var ctrl = go.AddComponent<ScrollBarCtrl>();
		up = Button(go, "Up", ctrl, "Up");
		down = Button(go, "Down", ctrl, "Down");
		go.SetActive(true);
		return ctrl;
	}

	[Fact]
	public void ScrollBarStepsOneRowPerClickOrWheelNotchBetweenTheEnds()
	{
		var ctrl = ScrollBar(out UIScrollBar bar, out UIScrollView view, out GameObject up, out GameObject down);
		// Adjust sets the item count before Init.
		ctrl.Adjust(10);
		ctrl.Init();
		Assert.Equal(0.25f, view.scrollWheelFactor); // 10 items, 6 to a page: 4 rows to scroll
		Assert.Equal(0f, bar.value);
		// At the top the Up click is not taken, just as the Down click is not taken at the bottom.
		Assert.False(UICamera.Click(up));
		Assert.True(UICamera.Click(down));
		Assert.Equal(0.25f, bar.value);
		Assert.True(UICamera.Click(up));
		Assert.Equal(0f, bar.value);
		Assert.False(UICamera.Click(up));
		// Four clicks of 0.25 each take the bar from 0 to 1.
		for (int i = 0; i < 4; i++) Assert.True(UICamera.Click(down));
		Assert.Equal(1f, bar.value);
		Assert.False(UICamera.Click(down));
		ctrl.Up(); // a wheel notch, as the list page forwards it
		Assert.Equal(0.75f, bar.value);
		// From 0.75 the Down click is taken again.
		Assert.True(UICamera.Click(down));
	}

	[Fact]
	public void ScrollBarFollowsTheItemCount()
	{
		var ctrl = ScrollBar(out UIScrollBar bar, out _, out GameObject up, out GameObject down);
		ctrl.Adjust(10);
		ctrl.Init();
		// Three steps of 0.25 put the bar at 0.75.
		ctrl.Down(); ctrl.Down(); ctrl.Down();
		ctrl.Adjust(8); // fewer items: snaps down to a whole step of 0.5
		Assert.Equal(0.5f, bar.value);
		ctrl.Adjust(14); // more items: jumps to the end
		Assert.Equal(1f, bar.value);
		// At the end Up stays enabled and Down is disabled.
		Assert.True(up.GetComponent<UIButton>().isEnabled);
		Assert.False(down.GetComponent<UIButton>().isEnabled);
		ctrl.Adjust(13); // at the end it stays, though 1 / (1/7f) snaps a step short
		Assert.Equal(1f, bar.value);
		ctrl.Adjust(4); // one page: no buttons, no stepping
		Assert.False(up.activeSelf);
		Assert.False(down.activeSelf);
		// With the buttons hidden, a wheel notch upward leaves the value at 1.
		ctrl.Up();
		Assert.Equal(1f, bar.value);
	}
}
