/*
 * Sets GameManager's static level-loaded flag once this object is deserialized.
 */
using UnityEngine;

public class NotifyDeserialize : MonoBehaviour {
    
    public void OnDeserialized()
    {
        GameManager.isLevelLoaded = true;
    }
}
