// Stand-in for Pixel Crushers Dialogue System's Sequencer (the library is not available here): plays a
// sequencer command by name, adding the SequencerCommand<Name> component with its parameters.
using System;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public class Sequencer : MonoBehaviour
	{
		[SerializeField] Transform speaker;
		[SerializeField] Transform listener;

		public Transform Speaker { get { return speaker; } }
		public Transform Listener { get { return listener; } }

		// Stand-in-only: the host plays one command as a sequence line "Name(param, ...)" would.
		public SequencerCommand PlayCommand(string commandName, Transform speaker, Transform listener, params string[] parameters)
		{
			this.speaker = speaker;
			this.listener = listener;
			string typeName = "PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand" + commandName;
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			if (type == null)
			{
				Debug.LogWarning("Dialogue System: Can't find any built-in sequencer command named " + commandName + "()");
				return null;
			}
			var command = (SequencerCommand)gameObject.AddComponent(type);
			command.Initialize(this, parameters);
			return command;
		}
	}
}
