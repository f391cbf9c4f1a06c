using TechTree;
using TechTree.Model;
using UnityEngine;
using Xunit;

public class TechTreeTests : EngineTest
{
	[Fact]
	public void ResourceIsTakenOnlyWhileInStockGivenAndReplenishedOverTime()
	{
		var ore = ScriptableObject.CreateInstance<Resource>();
		ore.autoReplenishRate = 2f;
		var stock = new ResourceController(ore);
		stock.Give(5f);
		Assert.False(stock.Take(6f));
		Assert.Equal(5f, stock.qty);
		Assert.True(stock.Take(5f));
		Assert.Equal(0f, stock.qty);

		Engine.Step(0.5f);
		stock.Update();
		Assert.Equal(0f, stock.qty);
		ore.autoReplenish = true;
		stock.Update();
		Assert.Equal(1f, stock.qty, 4);
	}
}
