/*
 * Checks small scene components one at a time on the test engine. Each test adds a component,
 * steps or runs the engine and reads back the transform, active flag or field that the component
 * drives. Where a component reads its settings on waking, the object is kept inactive while those
 * settings are made.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BasicObjectsTests : EngineTest
{
	[Fact]
	public void RotatorsTurnTheirObjectEveryFrame()
	{
		var spin = new GameObject("Prop");
		// The object is inactive while the speed range is set, so the rotation sees the final
		// values when it wakes.
		spin.SetActive(false);
		var rotation = spin.AddComponent<SimpleRotation>();
		// The minimum and maximum are equal, so any speed picked from the range is exactly 90
		// degrees per second on z.
		rotation.rotationSpeedMin = rotation.rotationSpeedMax = new Vector3(0f, 0f, 90f);
		spin.SetActive(true);
		var ui = Add<UI_SimpleRotate>("Icon");
		ui.speed = 45f;
		// One second in four steps of 0.25: 90 × 1 gives 90 degrees, and 45 × 1 gives 45.
		Engine.Run(1f, 0.25f);
		Assert.Equal(90f, spin.transform.localEulerAngles.z, 2);
		Assert.Equal(45f, ui.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void HeadRotationIsHeldWithinSixtyDegreesEachWay()
	{
		var head = Add<ConstraintHeadRotation>("Head");
		float Turn(float z) { head.transform.localRotation = Quaternion.Euler(0f, 0f, z); Engine.Step(); return head.transform.localEulerAngles.z; }
		// 80 is clamped down to 60.
		Assert.Equal(60f, Turn(80f), 3);
		// 250 is read as -110 and clamped to -60, which localEulerAngles reports as 300.
		Assert.Equal(300f, Turn(250f), 3);
		Assert.Equal(30f, Turn(30f), 3);
	}

	[Fact]
	public void PlatformToggleHidesItsObjectOnlyOnItsPlatform()
	{
		GameObject Toggle(bool standalone, bool mobile)
		{
			var go = new GameObject("Toggle");
			go.SetActive(false);
			var t = go.AddComponent<TogglePlatformSpecific>();
			t.disableForStandalone = standalone;
			t.disableForMobile = mobile;
			go.SetActive(true);
			return go;
		}
		// The default platform counts as standalone, so only the standalone flag hides the object.
		Assert.False(Toggle(true, false).activeSelf);
		Assert.True(Toggle(false, true).activeSelf);
		Application.platform = RuntimePlatform.Android;
		// On Android the mobile flag hides the object and the standalone flag does not.
		Assert.True(Toggle(true, false).activeSelf);
		Assert.False(Toggle(false, true).activeSelf);
	}

	[Fact]
	public void DontDestroyKeepsItsObjectAcrossALevelLoad()
	{
		var kept = Add<DontDestroy>("Kept");
		var other = new GameObject("Other");
		Application.LoadLevel("Next");
		Assert.True(kept != null);
		// Destroyed objects compare equal to null through Unity's overloaded ==.
		Assert.True(other == null);
	}

	[Fact]
	public void MeshColliderIsMadeConvexWhenItWakes()
	{
		var go = new GameObject("Crate", typeof(MeshCollider));
		go.AddComponent<ForceConvexMeshCollider>();
		// The collider is already convex right after AddComponent, without any step.
		Assert.True(go.GetComponent<MeshCollider>().convex);
	}

	[Fact]
	public void LevelPoolHandsOutEachLevelOnceThenWarns()
	{
		var db = ScriptableObject.CreateInstance<LevelDatabase>();
		db.Init();
		db.Add_RandomHub("A", 2);
		db.Add_RandomHub("B", 2);
		var copy = ScriptableObject.CreateInstance<LevelDatabase>();
		copy.Init();
		// The test draws from the copy, so the original's list can be checked afterwards.
		db.Copy_LevelData(copy);
		string first = copy.GetRandomLevel(2), second = copy.GetRandomLevel(2);
		// The draw order is random, so both names are sorted before comparing.
		Assert.Equal(new[] { "A", "B" }, new[] { first, second }.OrderBy(s => s));
		// With both levels handed out, a third draw gives an empty string.
		Assert.Equal(string.Empty, copy.GetRandomLevel(2));
		// Drawing from the copy left the original's two levels in place.
		Assert.Equal(2, db.levelCollection[2].randomLevels.Count);
	}

	[Fact]
	public void UnitInsideHelperIsClearOnlyWhileNoUnitStandsInIt()
	{
		// Layer 9 is named Unit so that GetMask can build the zone's mask from that name.
		LayerMask.SetLayerName(9, "Unit");
		var zone = Add<EventHelper_IsUnitInside>("Zone");
		zone.unitLayer = LayerMask.GetMask("Unit");
		zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		var unit = new GameObject("Unit", typeof(BoxCollider), typeof(Rigidbody));
		unit.layer = 9;
		// A kinematic rigidbody lets the unit's collider report trigger contact with the zone
		// without being moved by physics.
		unit.GetComponent<Rigidbody>().isKinematic = true;
		Engine.Step();
		Engine.Step();
		Assert.False(zone.isClear);
		// At x 5 the unit is outside the zone's collider.
		unit.transform.position = new Vector3(5f, 0f, 0f);
		Engine.Step();
		Assert.True(zone.isClear);
	}

	[Fact]
	public void GaugesAndRangesFollowTheirValues()
	{
		var gauge = Add<OxygenGauge>("Gauge");
		gauge.startAngle = 90f; gauge.endAngle = -90f; gauge.maxValue = 100f; gauge.currentValue = 50f;
		Engine.Step();
		// 50 of 100 is halfway from 90 to -90, which is 0.
		Assert.Equal(0f, gauge.transform.localEulerAngles.z, 2);

		var perception = Add<Player_Perception>("Perception");
		perception.SetPerceptionRange(50f);
		Assert.Equal(20f, perception.transform.localScale.x, 3);
		perception.Disable_Perception();
		Assert.False(perception.gameObject.activeSelf);
	}

	[Fact]
	public void LoggerWritesEachLogLineToTheDaysFile()
	{
		string dir = Directory.GetCurrentDirectory();
		// The logger writes to a relative Logs folder, so the working directory is moved into the
		// test's persistent folder and restored in finally.
		Directory.SetCurrentDirectory(persistent);
		try
		{
			var logger = Add<Logger>("Logger");
			Debug.LogWarning("door jammed");
			// The logger is destroyed before its file is read.
			Object.DestroyImmediate(logger.gameObject);
			// The file is read as UTF-16 (Encoding.Unicode).
			string text = File.ReadAllText(Directory.GetFiles("Logs")[0], System.Text.Encoding.Unicode);
			Assert.Contains("=== APPLICATION STARTED ===", text);
			Assert.Contains("Warning", text);
			Assert.Contains("door jammed", text);
			Assert.Equal(1, logger.NumWarnings);
		}
		finally { Directory.SetCurrentDirectory(dir); }
	}
}
