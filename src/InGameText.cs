/*
 * Shows a floating text that fades to transparent, then removes itself after a delay. RunText
 * stops and resets the tween group before playing it, so a reused instance starts its fade over.
 * Pooled instances go back to the Pickup pool and the others are destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
public class InGameText : MonoBehaviour
{
	tk2dTextMesh textMesh;
	dfTweenGroup tweenGroup;
	dfTweenColor tweenCol;
	
	private void Awake()
	{
		// All three cached components must sit on this same GameObject.
		textMesh  = GetComponent<tk2dTextMesh>();
		tweenGroup = GetComponent<dfTweenGroup>();
		tweenCol =  GetComponent<dfTweenColor>();

	}

	public void RunText(string text, float size, float waitTime, Color col, bool isPooled)
	{
		textMesh.text = text;
		textMesh.color = col;
		textMesh.scale = new Vector3(size, size, 1);
		tweenGroup.Stop();
		tweenGroup.Reset();
		tweenCol.StartValue = col;
		tweenCol.EndValue = new Color(col.r,col.g,col.b,0);
		
		tweenGroup.Play();
		
		if(isPooled)
		{
			StartCoroutine(WaitAndDeSpawn(waitTime));
		}
		else
		{
			StartCoroutine(WaitAndDestroy(waitTime));
		}
	}

	IEnumerator WaitAndDestroy(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		Destroy(gameObject);
	}
	IEnumerator WaitAndDeSpawn(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		PoolManager.Pools["Pickup"].Despawn(this.transform);
	}

}
