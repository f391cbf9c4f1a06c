// Stand-in for Pixel Crushers Dialogue System's SequencerCommand (the library is not available here): the
// base of custom commands, with their parameters, subjects by name, and Stop.
using System;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public class SequencerCommand : MonoBehaviour
	{
		[SerializeField] Sequencer sequencer;
		[SerializeField] string[] parameters = new string[0];

		// Stand-in-only: Sequencer.PlayCommand calls it before the command's Start.
		public void Initialize(Sequencer sequencer, string[] parameters)
		{
			this.sequencer = sequencer;
			this.parameters = parameters ?? new string[0];
		}

		public string GetParameter(int i, string defaultValue = null)
		{
			return i >= 0 && i < parameters.Length ? parameters[i] : defaultValue;
		}

		// "speaker" and "listener" name the sequence's participants; any other name finds a GameObject.
		public Transform GetSubject(string specifier, Transform defaultSubject = null)
		{
			if (string.IsNullOrEmpty(specifier)) return defaultSubject;
			Transform subject = null;
			if (string.Equals(specifier, "speaker", StringComparison.OrdinalIgnoreCase)) subject = sequencer != null ? sequencer.Speaker : null;
			else if (string.Equals(specifier, "listener", StringComparison.OrdinalIgnoreCase)) subject = sequencer != null ? sequencer.Listener : null;
			else
			{
				GameObject go = GameObject.Find(specifier);
				if (go != null) subject = go.transform;
			}
			return subject != null ? subject : defaultSubject;
		}

		// Ends the command: the component is destroyed.
		protected void Stop() { Destroy(this); }
	}
}
