// Stand-in for Pixel Crushers Dialogue System's DialogueSystemController (the library is not available here):
// records the active conversation and, when it ends, sends OnConversationEnd(actor) as the library does.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	public class DialogueSystemController : MonoBehaviour
	{
		[SerializeField] bool isConversationActive;
		[SerializeField] string lastConversationStarted;
		[SerializeField] Transform currentActor;
		[SerializeField] Transform currentConversant;

		public bool IsConversationActive { get { return isConversationActive; } }

		public void StartConversation(string title) { StartConversation(title, null, null); }

		public void StartConversation(string title, Transform actor, Transform conversant)
		{
			if (isConversationActive)
			{
				Debug.LogWarning("Dialogue System: Another conversation is already active. Not starting '" + title + "'.");
				return;
			}
			isConversationActive = true;
			lastConversationStarted = title;
			currentActor = actor;
			currentConversant = conversant;
		}

		// Stand-in-only use: the host calls it where the conversation's last line would end it. Sends
		// OnConversationEnd(actor) to the actor, the conversant and this Dialogue Manager object.
		public void StopConversation()
		{
			if (!isConversationActive) return;
			isConversationActive = false;
			Transform actor = currentActor;
			var receivers = new List<GameObject>();
			foreach (Transform t in new[] { currentActor, currentConversant, transform })
				if (t != null && !receivers.Contains(t.gameObject)) receivers.Add(t.gameObject);
			currentActor = currentConversant = null;
			foreach (GameObject go in receivers)
				if (go != null) go.SendMessage("OnConversationEnd", actor, SendMessageOptions.DontRequireReceiver);
		}
	}
}
