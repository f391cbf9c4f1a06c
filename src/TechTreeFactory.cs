using UnityEngine;

/// <summary>
/// Marks a unit built from a factory blueprint; TechTreeUnit adds it.
/// </summary>
public class TechTreeFactory : MonoBehaviour
{
}
