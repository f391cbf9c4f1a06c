using PathologicalGames;
using UnityEngine;
using Xunit;

public class WindowTests : EngineTest
{
	[Fact]
	public void HitWindowBreaksAndOpensItsPassage()
	{
		var go = new GameObject("Window", typeof(BoxCollider), typeof(Targetable), typeof(OffMeshLink), typeof(MeshRenderer), typeof(tk2dSprite));
		var link = go.GetComponent<OffMeshLink>();
		link.activated = false;
		go.AddComponent<Window>();
		Engine.Step();
		Assert.True(go.GetComponent<Renderer>().enabled);

		go.GetComponent<Targetable>().OnHit(new HitEffectList(), new Target());
		Assert.False(go.GetComponent<Collider>().enabled);
		Assert.True(link.activated);
		Assert.False(go.GetComponent<Renderer>().enabled);
	}
}
