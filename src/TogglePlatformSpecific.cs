/*
 * Runs on Awake, also in edit mode. It deactivates this GameObject when disableForStandalone is
 * set and the platform is neither Android nor iPhone (the editor counts as standalone), or when
 * disableForMobile is set and it is one of them.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class TogglePlatformSpecific : MonoBehaviour {

    public bool disableForStandalone = false;   
    public bool disableForMobile = false;

    void Awake () {

        bool mobile = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        if (disableForStandalone && !mobile) {
            gameObject.SetActive (false);   
        }
        
        if (disableForMobile && mobile)
        {
            gameObject.SetActive(false);
        }
    }
}
