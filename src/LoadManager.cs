using UnityEngine;

public class LoadManager : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // The static flag stays set after this scene is unloaded.
        GameManager.isMainGameLoaded = true;
	}
}
