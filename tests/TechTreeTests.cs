/*
 * Tests a small tech-tree model. It covers a resource stock that is taken from, given to and
 * replenished over engine time, a blueprint model that looks blueprints up by ID and lists the
 * ones depending directly on a given blueprint, and units that count themselves on their
 * blueprint's controller. Each test builds its ScriptableObjects with CreateInstance and advances
 * time with Engine.Step before calling Update or checking counts.
 */
using System.Collections.Generic;
using System.Linq;
using TechTree;
using TechTree.Model;
using UnityEngine;
using Xunit;

public class TechTreeTests : EngineTest
{
	[Fact]
	public void ResourceIsTakenOnlyWhileInStockGivenAndReplenishedOverTimeUpToItsCapacity()
	{
		var ore = ScriptableObject.CreateInstance<Resource>();
		ore.autoReplenishRate = 2f;
		var stock = new ResourceController(ore);
		stock.Give(5f);
		// Take fails and leaves the stock as it was when asked for more than is held: 6 from 5
		// fails and qty stays 5, while 5 from 5 succeeds and leaves 0.
		Assert.False(stock.Take(6f));
		Assert.Equal(5f, stock.qty);
		Assert.True(stock.Take(5f));
		Assert.Equal(0f, stock.qty);

		// autoReplenish is still off, so half a second of engine time adds nothing.
		Engine.Step(0.5f);
		stock.Update();
		Assert.Equal(0f, stock.qty);
		ore.autoReplenish = true;
		// This Update runs with no new step and still adds rate times the last step's length, 2 ×
		// 0.5 = 1, so replenishment follows the engine's frame time.
		stock.Update();
		Assert.Equal(1f, stock.qty, 4);

		ore.hasMaximumCapacity = true;
		ore.maximumCapacity = 1.5f;
		// Two more Updates would add 2, but with the cap on, qty stops at 1.5.
		stock.Update();
		stock.Update();
		Assert.Equal(1.5f, stock.qty, 4);
		// Give is not held to the capacity: 1.5 + 1 = 2.5, and the next Update does not clip it
		// back.
		stock.Give(1f);
		stock.Update();
		Assert.Equal(2.5f, stock.qty, 4);
	}

	/// <summary>
	/// Builds a bare blueprint with the given ID, marked as a factory only when asked.
	/// </summary>
	static Blueprint Print(string id, bool factory = false)
	{
		var bp = ScriptableObject.CreateInstance<Blueprint>();
		bp.ID = id;
		bp.isFactory = factory;
		return bp;
	}

	[Fact]
	public void ModelFindsBlueprintsAndTheirDirectDependants()
	{
		Blueprint camp = Print("Camp"), workshop = Print("Workshop"), turret = Print("Turret"), lab = Print("Lab");
		workshop.AddPrerequisite(camp);
		// The same prerequisite is added twice on purpose; the model keeps one entry, as the
		// Single check below shows.
		workshop.AddPrerequisite(camp);
		turret.AddPrerequisite(workshop);
		lab.AddPrerequisite(camp);
		var model = ScriptableObject.CreateInstance<BlueprintModel>();
		model.blueprints = new List<Blueprint> { camp, workshop, turret, lab };

		Assert.Same(turret, model.FindBlueprint("Turret"));
		Assert.Null(model.FindBlueprint("Reactor"));
		Assert.Single(workshop.prerequisites);
		// Only direct dependants come back, in the model list's order: turret depends on workshop,
		// not on camp, so it is left out.
		Assert.Equal(new[] { workshop, lab }, model.GetDependentBlueprints(camp).ToArray());
	}

	[Fact]
	public void UnitCountsItselfOnItsBlueprintWhileAlive()
	{
		var hangar = new BlueprintController { blueprint = Print("Hangar", factory: true) };
		var scout = new BlueprintController { blueprint = Print("Scout") };
		var model = new BlueprintModelController();
		var first = Add<TechTreeUnit>("Hangar");
		var second = Add<TechTreeUnit>("Hangar");
		var plane = Add<TechTreeUnit>("Scout");
		// Each Init adds one to its controller's buildCount and gives a TechTreeFactory component
		// only to units of a factory blueprint.
		first.Init(model, hangar);
		second.Init(model, hangar);
		plane.Init(model, scout);
		Assert.Equal(2, hangar.buildCount);
		Assert.NotNull(first.GetComponent<TechTreeFactory>());
		Assert.Null(plane.GetComponent<TechTreeFactory>());

		Object.Destroy(first.gameObject);
		// The destroy takes effect only after a step, and only then does the hangar count fall
		// from 2 to 1.
		Engine.Step();
		Assert.Equal(1, hangar.buildCount);
		Assert.Equal(1, scout.buildCount);
	}
}
