using UnityEngine;

[ExecuteInEditMode()]
public class TogglePlatformSpecific : MonoBehaviour {

    public bool disableForStandalone = false;   
    public bool disableForMobile = false;

    /// <summary>
    /// Runs in edit mode too, so deactivation also happens in the editor.
    /// </summary>
    void Awake () {

        if (disableForStandalone) {
            gameObject.SetActive (false);   
        }
        
        if (disableForMobile)
        {
            gameObject.SetActive(true);
        }
    }
}
