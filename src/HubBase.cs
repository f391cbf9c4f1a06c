/*
 * Holds one hub's names, its SubBase list and random-level flag, which are marked SerializeThis to
 * be saved, plus area number, difficulty and link transforms as plain fields. OnDeserialized logs
 * the hub name and sets LevelManager.isDeserialized after a load.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
[DoNotSerializePublic]
public class HubBase : MonoBehaviour 
{
    [SerializeThis]public string hubName;
    [SerializeThis]public string hubSceneName;
    [SerializeThis]public string hubDataName;
    [SerializeThis]public List<SubBase> subs;
    [SerializeThis]public bool isRandomLevel = true;

    public int areaNumber;
    public float difficulityLevel;

    public List<Transform> hubLinkTransform; 

    public GameObject hubUI;

    /// <summary>
    /// Strings start empty and null lists are replaced with empty ones, so code reading subs or
    /// hubLinkTransform right after construction does not meet null.
    /// </summary>
    public HubBase ()
    {
        hubName         = string.Empty;
        hubSceneName    = string.Empty;
        hubDataName     = string.Empty;

        if(hubLinkTransform == null)
        {
            hubLinkTransform    = new List<Transform>();
        }

        if (subs == null)
        {
            subs = new List<SubBase>();
        }
    }

    public void OnDeserialized () 
    {
        Debug.Log("Hub deserialized : " + transform.name);
        LevelManager.isDeserialized = true;
    }
}
