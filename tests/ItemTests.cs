using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ItemTests : EngineTest
{
	public override void Dispose()
	{
		Application.dataPath = null;
		base.Dispose();
	}

	[Fact]
	public void UsingFoodAddsItsEffectsForItsDurationAndUsesOneUp()
	{
		// Empty slots load the empty item asset.
		string assets = Path.Combine(persistent, "Assets");
		Directory.CreateDirectory(Path.Combine(assets, "Resources/Unity_Asset_Files/Default"));
		File.WriteAllText(Path.Combine(assets, "Resources/Unity_Asset_Files/Default/Empty.asset"), "{\"type\": \"Item\", \"fields\": {\"itemName\": \"Empty\"}}");
		Application.dataPath = assets;

		var stats = Add<GameStats>("Player");
		stats.ResetStats();
		stats.hp = 50f;
		GameManager.playerInfo_Cache = stats.gameObject.AddComponent<PlayerInfo>();
		GameManager.playerInfo_Cache.stats = stats;
		// The effect gauges of the interface.
		var ui = new GameObject("UI");
		ui.SetActive(false);
		StageManager.UI_control = ui.AddComponent<UI_Control>();
		var gauges = StageManager.UI_control.conditionGaugeCtrl = new GameObject("Gauges", typeof(UIGrid)).AddComponent<ConditionGaugeCtrl>();
		gauges.dropPointTransform = gauges.transform;
		var gauge = new GameObject("Gauge", typeof(UISprite));
		new GameObject("Icon", typeof(UISprite)).transform.parent = gauge.transform;
		gauges.effectPrefab = Engine.MakePrefab(gauge);
		Engine.Step();

		ItemCtrl Slot(Item.Category category)
		{
			var item = ScriptableObject.CreateInstance<Item>();
			item.itemName = "Soup";
			item.category = category;
			item.Effect_Type = new List<Item.Effect> { Item.Effect.HP, Item.Effect.Duration };
			item.Effect_Value = new List<float> { 50f, 30f };
			var container = new ItemContainer { item = item, count = 2 };
			container.InitEmptySub();
			var ctrl = Add<ItemCtrl>("Slot");
			ctrl.AddItem(container);
			ctrl.UseItem();
			return ctrl;
		}
		Assert.Equal(2, Slot(Item.Category.Misc).itemInfo.count);
		Assert.Empty(stats.effects);
		Assert.Equal(1, Slot(Item.Category.Food).itemInfo.count);
		var effect = Assert.Single(stats.effects);
		Assert.Equal((Item.Effect.HP, 25f, 30f), (effect.effectType, effect.effectValue, effect.effectDuration));
		Assert.Equal("Gauge(Clone)", Assert.Single(gauges.GetComponent<UIGrid>().GetChildList()).name);
		StageManager.UI_control = null;
	}

	[Fact]
	public void ItemTagsFindATagByNameOrMinusOne()
	{
		var tags = ScriptableObject.CreateInstance<ItemTags>();
		tags.Tags.Add(new ItemTags.Tag { Name = "Food" });
		tags.Tags.Add(new ItemTags.Tag { Name = "Tools" });
		Assert.Equal(1, tags.FindTag("Tools"));
		Assert.Equal(-1, tags.FindTag("Weapons"));
	}
}
