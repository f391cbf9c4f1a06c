using System.Linq;
using UnityEngine;
using Xunit;
public class Scratch : EngineTest
{
	[Fact]
	public void Seeds()
	{
		for (int seed = 1; seed <= 12; seed++)
		{
			Random.InitState(seed);
			BootScene boot = BootTests.StartSlot(0);
			string L(string n) => string.Join(",", GameObject.Find(n).GetComponent<Container>().itemContainer.Where(c => c.count > 0).Select(c => c.item.itemName + c.count));
			System.Console.WriteLine("SEED " + seed + " CRATE " + L("Crate") + " | CAB " + L("Cabinet"));
			Engine.Reset();
		}
	}
}
