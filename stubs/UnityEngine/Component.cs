// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity is not available here):
// the component side of the object model, enabling and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it."); return owner; } }
		/// <summary>
		/// Unlike gameObject above, and unlike Unity, which throws, this still returns the
		/// transform after the component is destroyed.
		/// </summary>
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		/// <summary>
		/// Unity logs an error for a tag that is not defined; here any string is simply compared.
		/// </summary>
		public bool CompareTag(string t) { return owner.tag == t; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, null, options); }

		internal override void DestroyNow() { Engine.DestroyComponent(this); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && owner != null && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			IEnumerator routine = (IEnumerator)Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0).Invoke(this, args);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.root == routine) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
	}
}
