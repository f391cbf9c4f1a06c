/*
 * Links a scene object to its blueprint controller and counts live instances: Init increments
 * buildCount, and disabling the object decrements it.
 */
using UnityEngine;
using TechTree;
using TechTree.Model;

public class TechTreeUnit : MonoBehaviour
{
    public BlueprintController bpc;
    public BlueprintModelController model;
    
    public void Init(BlueprintModelController model, BlueprintController bpc)
    {
        this.model = model;
        this.bpc = bpc;

        if(this.bpc.blueprint.isFactory)
        {
            gameObject.AddComponent<TechTreeFactory>();
        }

        this.bpc.buildCount++;
    }

    void OnDisable()
    {
        bpc.buildCount--;
    }
}
