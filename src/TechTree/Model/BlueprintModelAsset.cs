/*
 * Empty ScriptableObject base shared by every model asset type.
 */
using UnityEngine;

namespace TechTree.Model
{
    public class BlueprintModelAsset : ScriptableObject
    {
    }
}
