using UnityEngine;
using Xunit;

public class TutorialTests : EngineTest
{
	readonly GameObject[] pages = new GameObject[3];
	readonly GameObject[] tabs = new GameObject[3];
	readonly GameObject close;
	static readonly Color titleColor = new Color(0.5f, 0.8f, 1f);

	static GameObject Child(GameObject parent, string name, params System.Type[] types)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (System.Type t in types) go.AddComponent(t);
		return go;
	}

	// The help window: a tab strip over a view of pages, in the same order, and a close button.
	public TutorialTests()
	{
		var root = new GameObject("Tutorial", typeof(UIWidget));
		root.SetActive(false);
		var tutorial = root.AddComponent<TutorialCtrl>();
		var view = Child(root, "TabView", typeof(TutorialViewCtrl));
		var strip = Child(root, "TabStrip", typeof(TutorialTabStripCtrl));
		for (int i = 0; i < 3; i++)
		{
			pages[i] = Child(view, "Page" + i, typeof(TutorialPageCtrl));
			tabs[i] = Child(strip, "Tab" + i, typeof(BoxCollider));
			Child(tabs[i], "Select", typeof(UISprite));
			var label = Child(tabs[i], "Title", typeof(UILabel)).GetComponent<UILabel>();
			label.color = titleColor;
			label.effectStyle = UILabel.Effect.Shadow;
			tabs[i].AddComponent<TutorialTabCtrl>();
		}
		close = Child(root, "Close", typeof(BoxCollider), typeof(UIButton));
		close.GetComponent<UIButton>().onClick.Add(new EventDelegate(tutorial, "Close"));
		root.SetActive(true);
		Engine.Step();
	}

	bool Highlighted(int i) { return tabs[i].transform.Find("Select").GetComponent<UISprite>().enabled; }
	UILabel Title(int i) { return tabs[i].transform.Find("Title").GetComponent<UILabel>(); }

	[Fact]
	public void ClickedTabShowsItsPageAndIsTheOnlyOneHighlighted()
	{
		Assert.False(TutorialCtrl.IsShow());
		TutorialCtrl.Show(() => { });
		Engine.Step();
		Assert.True(pages[0].activeSelf && !pages[1].activeSelf && !pages[2].activeSelf);
		Assert.True(Highlighted(0) && !Highlighted(1) && !Highlighted(2));
		Assert.Equal(Color.black, Title(0).color);
		Assert.True(UICamera.Click(tabs[2], 1)); // right click: ignored
		Assert.True(pages[0].activeSelf);
		Assert.True(UICamera.Click(tabs[2]));
		Assert.True(!pages[0].activeSelf && !pages[1].activeSelf && pages[2].activeSelf);
		Assert.True(!Highlighted(0) && Highlighted(2));
		Assert.Equal(Color.black, Title(2).color);
		Assert.Equal(UILabel.Effect.None, Title(2).effectStyle);
		Assert.Equal(titleColor, Title(0).color);
		Assert.Equal(UILabel.Effect.Shadow, Title(0).effectStyle);
	}

	[Fact]
	public void ClosingHidesTheTutorialAndCallsBack()
	{
		int closed = 0;
		TutorialCtrl.Show(() => closed++);
		Assert.True(TutorialCtrl.IsShow());
		Assert.True(UICamera.Click(close));
		Assert.False(TutorialCtrl.IsShow());
		Assert.Equal(1, closed);
	}
}
