/*
 * Empty behaviour whose Awake and Start contain only placeholder comments.
 */
using UnityEngine;

public class Templet : MonoBehaviour
{
    void Awake()
    {
        //=== Initialize section
    }

	void Start ()
    {
        //=== Functions


    }


}
