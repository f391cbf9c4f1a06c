/*
 * Data for one buildable item, stored as an asset: its costs, its prerequisite blueprints, build
 * time and placement flags.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TechTree.Model
{
    public class Blueprint : BlueprintModelAsset
    {
        public string ID;
        public float constructTime;

        public List<Blueprint> prerequisites = new List<Blueprint>();
        public List<ResourceCost> costs = new List<ResourceCost>();
        public bool isFactory;
        public GameObject gameObject;
        public Sprite sprite;
        public Factory factory;
        public bool allowMultiple;
        public bool prebuilt;
        public bool mutex;
        public Rect rect;
        public BlueprintGroup group;
        public int rank = 0;

        /// <summary>
        /// Contains compares by reference, so adding the same blueprint twice leaves a single entry
        /// in prerequisites.
        /// </summary>
        public void AddPrerequisite(Blueprint pre)
        {
            if(!prerequisites.Contains(pre))
            {
                prerequisites.Add(pre);
            }
        }
    }
}
