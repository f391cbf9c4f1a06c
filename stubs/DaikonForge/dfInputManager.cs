// Stand-in for Daikon Forge's dfInputManager (Daikon Forge is not available here): the component the
// dialogue UI enables and disables; it routes no input.
using UnityEngine;

public class dfInputManager : MonoBehaviour { }
