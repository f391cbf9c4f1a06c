/*
 * Shows or hides the perception object and sizes it from a range.
 */
using UnityEngine;

public class Player_Perception : MonoBehaviour
{
    public Player_Perception()
    {
    }

    public void Enable_Perception()
    {
        gameObject.SetActive(true);
    }

    public void Disable_Perception()
    {
        gameObject.SetActive(false);
    }

    public void SetPerceptionRange(float range)
    {
        // A range of 50 gives a uniform scale of 50 * 0.1 + 15 = 20; a range of zero gives 15.
        transform.localScale = Vector3.one * (range * 0.1f + 15f);
    }
}
