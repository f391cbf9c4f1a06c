/*
 * Runs a short reveal pulse around the player. ResetTips is ignored while scanTween is still
 * playing; otherwise it restarts the WaitTillTweenFinish coroutine. That coroutine waits one fixed
 * update, shows and replays the tween, then overlaps spheres of growing radius and activates each
 * ObjectTip that passes its ViewCheck. It hides the tween once the tween stops. RemoveTip drops a
 * tip from objectTips. Awake creates both lists, so no other method may run before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player_ObjectTip : MonoBehaviour
{
    public dfTweenGroup scanTween;

    public List<ObjectTip> objectTips;

    private List<Collider> bufferCollider;

    public Player_ObjectTip()
    {
    }

    private void Awake()
    {
        objectTips = new List<ObjectTip>();
        bufferCollider = new List<Collider>();
    }

    public void ResetTips()
    {    
        if (scanTween.IsPlaying)
        {
            return;
        }

        // Stopping by name matches the name-based start below, so a second call restarts the scan
        // instead of running two at once.
        StopCoroutine("WaitTillTweenFinish");
        StartCoroutine("WaitTillTweenFinish");
    }

    private System.Collections.IEnumerator WaitTillTweenFinish()
    {
        yield return new WaitForFixedUpdate();
        
        scanTween.GetComponent<PointLight2D>().colorVolumetric = new Color(0f, 0f, 0f, 0f);
        scanTween.gameObject.SetActive(true);
        scanTween.Stop();
        scanTween.Play();
 
        objectTips.Clear();
        bufferCollider.Clear();

        float dist = 1;

        // Radii 1 and 2 are checked 0.3 seconds apart, and at 3 the loop ends. bufferCollider
        // keeps a collider found at radius 1 from being processed again at radius 2.
        while (dist < 3)
        {
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, dist);

            foreach (Collider col in hitColliders)
            {
                if (!bufferCollider.Contains(col))
                {
                    bufferCollider.Add(col);
                    ObjectTip tip = col.GetComponentInChildren<ObjectTip>();

                    if (tip != null && tip.ViewCheck(tip))
                    {
                        if (!objectTips.Contains(tip))
                        {
                            objectTips.Add(tip);
                        }

                        // A tip found again in a later pulse gets its coolTimeTick reset to 2.
                        tip.isActive = true;
                        tip.coolTimeTick = 2f;
                    }
                }
            }

            dist += 1f;

            yield return new WaitForSeconds(0.3f);
        }

        while (scanTween.IsPlaying)
        {
            yield return null;
        }

        scanTween.gameObject.SetActive(false);
    }

    public void RemoveTip(ObjectTip tip)
    {
        if (objectTips.Contains(tip))
        {
            objectTips.Remove(tip);
        }
    }

    private void Update()
    {
    }
}
