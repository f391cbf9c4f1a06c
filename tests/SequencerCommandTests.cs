using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class SequencerCommandTests : EngineTest
{
	[Fact]
	public void ResetPlayerPositionWarpsThePlayerToTheSpeaker()
	{
		var player = new GameObject("Player", typeof(NavMeshAgent)) { tag = "Player" };
		var speaker = new GameObject("Guide");
		speaker.transform.position = new Vector3(4f, 0f, 7f);
		var command = Add<Sequencer>("Dialogue Manager").PlayCommand("ResetPlayerPosition", speaker.transform, player.transform);
		Engine.Step();
		Assert.Equal(speaker.transform.position, player.transform.position);
		Assert.True(command == null);
	}

	[Fact]
	public void SendFsmEventSendsItsEventToTheSpeakersFsm()
	{
		var door = new GameObject("Door");
		var fsm = door.AddComponent<PlayMakerFSM>();
		var command = Add<Sequencer>("Dialogue Manager").PlayCommand("SendFSMEvent", door.transform, null, "Open");
		Engine.Step();
		Assert.Equal(new[] { "Open" }, fsm.Fsm.sentEvents);
		Assert.True(command == null);
	}
}
