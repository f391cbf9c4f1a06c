/*
 * Destroys its GameObject timeTillDestroy seconds after Start; a zero or negative value leaves it
 * alive.
 */
using UnityEngine;
using System.Collections;

public class ThrowBase : MonoBehaviour {
	
	public float timeTillDestroy = 5f;
	
	void Start () {
		if(timeTillDestroy>0)
			StartCoroutine(WaitTillDestroy());
	}
	
	IEnumerator WaitTillDestroy()
	{
		yield return new WaitForSeconds(timeTillDestroy);
		GameObject.Destroy(gameObject);
	}

}
