/*
 * Pairs one resource with the quantity of it that is spent.
 */
using UnityEngine;

namespace TechTree.Model
{
    public class ResourceCost : BlueprintModelAsset
    {
        public Resource resource;
        public float qty;
    }
}
