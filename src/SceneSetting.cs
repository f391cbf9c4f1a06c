/*
 * Sets up a scene once. In a Hub scene it gives one randomly picked security walker a drop of the
 * tube security pass, and it warns when none exist.
 */
using UnityEngine;

[DoNotSerializePublic]
public class SceneSetting : MonoBehaviour {

    public enum SceneType { Start, End, Hub, Sub };
    public SceneType sceneType = SceneType.Sub;

    [SerializeThis]
    public bool initialzed = false;

    public virtual void SetupScene()
    {
        // initialzed is serialized via SerializeThis, so a scene restored from a save skips setup
        // again.
        if (initialzed)
            return;

        initialzed = true;

        if(sceneType == SceneType.Hub)
        {
            BitingWalker_TubeSecurity_AI[] units = FindObjectsOfType(typeof(BitingWalker_TubeSecurity_AI)) as BitingWalker_TubeSecurity_AI[];
            if (units.Length > 0)
            {
                // Random.Range with ints excludes the upper bound, so the index always falls
                // inside units.
                int randomIterator = Random.Range(0, units.Length);
                DropItem item = new DropItem(DropItem.DropType.Material, 1, 1, 100, "Key/Tube security pass");
                item.prefab = (GameObject)Resources.Load("Prefabs/Pickups/Tube security pass", typeof(GameObject));
                units[randomIterator].unit_Status.AddItem(item);
            }
            else
                Debug.LogWarning("Can not assign tube security key pass item : Security biting walker unit count is zero");
                
            
        }
    }
}
