/*
 * Turns keyboard and mouse, InControl device, and on-screen EasyJoystick and button input into
 * game queries: an aim point in screen pixels, a normalized movement axis, and boolean actions.
 * Each query tests the runtime platform on every call. Windows player or editor reads InControl's
 * active device and Unity Input, while Android or simulateMobile reads the accelerometer, the
 * joystick and the flags set by the EasyButton callbacks. Init must run first to toggle the
 * joystick and to turn off useController when no joystick is connected. Attack and use are the
 * only actions with a mobile source.
 */
using UnityEngine;
using InControl;

public class VelvelinInputManager : MonoBehaviour 
{
    public EasyJoystick easyJoystic;

    public bool useController;
    public bool simulateMobile;

    InputDevice device;
    InputControl control;

    bool isEasyButtonA_Down;
    bool isEasyButtonA_Press;
    bool isEasyButtonA_Up;

    bool isEasyButtonB_Down;
    bool isEasyButtonB_Press;
    bool isEasyButtonB_Up;

    public void Init ()
    {
        // Init takes the active device so queries work before the first Update; Update then
        // replaces it every frame with whatever device InControl reports as active.
        device = InputManager.ActiveDevice;

        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            easyJoystic.gameObject.SetActive(true);
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            easyJoystic.gameObject.SetActive(false);

            // With no joystick connected, controller mode is switched off, so aiming falls back to
            // the mouse.
            if (Input.GetJoystickNames().Length > 0)
            {
                Debug.Log("Controller detected : " + Input.GetJoystickNames()[0]);
            }
            else
            {
                if (useController) 
                {
                    useController = false;
                }
            }
        }
        else return;
    }

    public Vector3 GetTargetPosition ()
    {
        if (!useController)
        {
            if (Application.platform == RuntimePlatform.Android || simulateMobile)
            {
                // Screen.width / 2 is integer division, so a width of 1025 gives 512.
                float widthRange = Screen.width / 2;
                float heightRange = Screen.height / 2;
                Vector3 offset = Vector3.zero;
                // Tilt becomes an offset: x is the sideways acceleration, and y maps an absolute
                // acceleration.y of 0 to 1, 0.5 to 0 and 1 to -1.
                offset.x = Input.acceleration.x;
                offset.y = -(Mathf.Clamp(Mathf.Abs(Input.acceleration.y), 0, 1) - 0.5f) * 2;

                // Offsets longer than 1 are scaled back to length 1, which keeps the point on
                // screen.
                if (offset.sqrMagnitude > 1) offset.Normalize();

                // Maps -1..1 onto 0..width and 0..height; on 1920x1080 an offset of (0.5, -1)
                // gives (1440, 0).
                return new Vector3(offset.x * widthRange + widthRange, offset.y * heightRange + heightRange, 0);
            }
            else return Input.mousePosition;
        }
        else 
        {
            float horizontalAxis = device.RightStickX.Value;
            float verticalAxis = device.RightStickY.Value;

            // A stick at rest returns Vector3.zero, which TouchCameraControl treats as no new aim
            // sample.
            if (horizontalAxis != 0 || verticalAxis != 0)
            {
                // Normalized, so any deflection aims at the full-radius point in that direction,
                // on an ellipse touching the screen edges.
                Vector2 offset = new Vector2(horizontalAxis, verticalAxis).normalized;
                float widthRange = Screen.width / 2;
                float heightRange = Screen.height / 2;
                Debug.Log(offset);
                return new Vector3 (offset.x * widthRange + widthRange, offset.y * heightRange + heightRange, 0);
            }
            else 
            {
                return Vector3.zero;
            }
        }
    }

    public Vector3 GetMovementAxis ()
    {
        Vector3 movementAxis = Vector3.zero;

        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // The Windows left stick fills X and Z; with simulateMobile on Windows the joystick
            // axis is added to it.
            movementAxis += new Vector3(device.LeftStickX.Value, 0, 0);
            movementAxis += new Vector3(0, 0, device.LeftStickY.Value);
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            movementAxis += new Vector3(easyJoystic.JoystickAxis.x, 0, easyJoystic.JoystickAxis.y);
        }

        // Any nonzero input becomes length 1, so partial deflection gives full magnitude; zero
        // input stays zero.
        movementAxis = movementAxis.normalized;

        return movementAxis;
    }

    public bool GetAttack ()
    {
        // Held-state check: the Attack input when not using a controller, the right trigger when
        // using one.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (!useController)
            {
                if (Input.GetButton("Attack")) return true;
            }
            else
            {
                if (device.RightTrigger.IsPressed) return true;
            }
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            // Mobile attack is true while button A's last reported phase was Press; the Down and
            // Up phases read false.
            if (isEasyButtonA_Press) return true;
        }

        return false;
    }

    public bool GetDrag ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (device.Action3.IsPressed) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetUse ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // WasPressed is true only on the frame the button went down, unlike the IsPressed held
            // check used for drag.
            if (device.Action1.WasPressed) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            // Mobile use reads B's Down flag, which stays true until a Press or Up callback clears
            // it.
            if (isEasyButtonB_Down) return true;
        }

        return false;
    }

    public bool GetConfirm_Yes ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (device.Action1.WasPressed || Input.GetKeyDown(KeyCode.Y)) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetConfirm_No ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // No accepts the device's Action2, the N key or Escape.
            if (device.Action2.WasPressed || Input.GetKeyDown(KeyCode.N) || Input.GetKeyDown(KeyCode.Escape)) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetPauseMenu ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (device.MenuWasPressed) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetEscape ()
    {
        // No platform check is made, so this reads the active device on any platform.
        if (device.Action2.WasPressed)
        {
            return true;
        }

        return false;
    }

    public bool GetInventory ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (device.Action4.WasPressed) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetInfo ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.Q)) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetLight ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (device.RightStickButton.WasPressed) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetQuick ()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (!useController)
            {
                // Same held-state pattern as GetAttack, using the Quick input and the left
                // trigger.
                if (Input.GetButton("Quick")) return true;
            }
            else
            {
                if (device.LeftTrigger.IsPressed) return true;
            }
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    public bool GetSlot (string index)
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Slots 1 to 4 map to the d-pad left, up, right and down; 5 and 6 come from the number
            // keys, and any other string returns false.
            if (index == "1" && device.DPadLeft.WasPressed)   return true;
            if (index == "2" && device.DPadUp.WasPressed)     return true;
            if (index == "3" && device.DPadRight.WasPressed)  return true;
            if (index == "4" && device.DPadDown.WasPressed)   return true;

            if (index == "5" && Input.GetKeyDown(KeyCode.Alpha5)) return true;
            if (index == "6" && Input.GetKeyDown(KeyCode.Alpha6)) return true;
        }
        if (Application.platform == RuntimePlatform.Android || simulateMobile)
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Each EasyButton callback sets one of its button's three phase flags and clears the other
    /// two, so the flags keep the last reported phase until the next callback.
    /// </summary>
    public void EasyButtonA_Down ()
    {
        isEasyButtonA_Down = true;
        isEasyButtonA_Press = false;
        isEasyButtonA_Up = false;
    }

    public void EasyButtonA_Press ()
    {
        isEasyButtonA_Down = false;
        isEasyButtonA_Press = true;
        isEasyButtonA_Up = false;
    }

    public void EasyButtonA_Up ()
    {
        isEasyButtonA_Down = false;
        isEasyButtonA_Press = false;
        isEasyButtonA_Up = true;
    }

    public void EasyButtonB_Down ()
    {
        isEasyButtonB_Down = true;
        isEasyButtonB_Press = false;
        isEasyButtonB_Up = false;
    }

    public void EasyButtonB_Press ()
    {
        isEasyButtonB_Down = false;
        isEasyButtonB_Press = true;
        isEasyButtonB_Up = false;
    }

    public void EasyButtonB_Up ()
    {
        isEasyButtonB_Down = false;
        isEasyButtonB_Press = false;
        isEasyButtonB_Up = true;
    }

    void Update ()
    {
        device = InputManager.ActiveDevice;
    }
}
