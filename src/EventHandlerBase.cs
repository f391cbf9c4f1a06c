/*
 * Component base with switch and repeat flags and empty virtual event and highlight hooks.
 */
using System;
using UnityEngine;

[Serializable]
public class EventHandlerBase : MonoBehaviour
{
	[SerializeThis]
	public bool isSwitchOn = false;

	public bool isRepeatable = false;

	public virtual void Handle_Event()
	{
	}

	public virtual void ToggleHighLight(bool toggle)
	{
	}
}
