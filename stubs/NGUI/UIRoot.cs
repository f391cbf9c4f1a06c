// Stand-in for NGUI's UIRoot (NGUI is not available here): marks the root of a UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour { }
