/*
 * Per-resource settings; ResourceController reads the auto-replenish switch, the per-second rate
 * and the optional capacity cap.
 */
using UnityEngine;

namespace TechTree.Model
{
    public class Resource : BlueprintModelAsset
    {
        public string ID;
        public Color color;
        public float qty;
        public GameObject gameObject;
        public Sprite sprite;
        public bool autoReplenish;
        public float autoReplenishRate = 1;
        public bool hasMaximumCapacity;
        public float maximumCapacity = 1;
        public float maxPossibleCost = 100f;
    }
}
