/*
 * Lists the blueprints a factory can produce, along with its queue type; AddBlueprint skips any
 * blueprint already in the list by reference.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TechTree.Model
{
    public class Factory : BlueprintModelAsset
    {
        public FactoryQueueType type;
        public List<Blueprint> blueprints = new List<Blueprint>();

        public void AddBlueprint(Blueprint b)
        {
            if(!blueprints.Contains(b))
            {
                blueprints.Add(b);
            }
        }
    }
}
