/*
 * Holds the complete lists of resources, groups and blueprints, and answers lookups over the
 * blueprint list either by ID or by prerequisite link.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TechTree.Model
{
    public class BlueprintModel : BlueprintModelAsset
    {
        public List<Resource> resources;
        public List<BlueprintGroup> groups;
        public List<Blueprint> blueprints;

        /// <summary>
        /// Linear scan that returns the first exact ID match, or null when there is none; with
        /// duplicate IDs, later blueprints are never returned.
        /// </summary>
        public Blueprint FindBlueprint(string bpID)
        {
            foreach(var bp in blueprints)
            {
                if(bp.ID == bpID)
                {
                    return bp;
                }
            }

            return null;
        }


        /// <summary>
        /// Lazy and shallow: the scan runs only as the caller enumerates, and it yields direct
        /// dependents only.
        /// </summary>
        public IEnumerable<Blueprint> GetDependentBlueprints(Blueprint parent)
        {
            foreach(var child in blueprints)
            {
                if(child.prerequisites.Contains(parent))
                {
                    yield return child;
                }
            }
        }
    }
}
