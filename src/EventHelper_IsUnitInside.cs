/*
 * Each physics step FixedUpdate sets isClear true, and it drops to false while any collider on a
 * unitLayer layer stays inside this trigger.
 */
using UnityEngine;

public class EventHelper_IsUnitInside : MonoBehaviour
{
    public bool isClear;
    public LayerMask unitLayer;

    void OnTriggerStay (Collider other)
    {
        if ((unitLayer & (1 << other.gameObject.layer)) != 0)
        {
            isClear = false;
        }
    }

    void FixedUpdate () 
    {
        isClear = true;
    }
}
