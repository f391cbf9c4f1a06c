/*
 * Keeps cameras[0] over the static target at height CamYPos, shifted toward where the pointer sits
 * on screen, and zooms cameras[0] and cameras[1] on pinch gestures. While the component is
 * enabled, a coroutine samples the aim point every fixed step into a 30-slot ring buffer and
 * averages it into resultOffset, which Update adds to the target's position. SetFloor switches the
 * camera height between two values.
 */
using UnityEngine;
using System.Collections;

public class TouchCameraControl : MonoBehaviour {

    Vector3 camPosStart;

    // prime target
    public static Transform target;

    public Camera[] cameras;

    public Material postProcessMat;

    UnitMovement Sylelix;
    Vector3 camPos;

    Vector3 offsetTarget;

    Vector3[] offsets;
    Vector3 resultOffset;
    int offsetIndex;

    Rect reserveRect;

    PlayerInfo playerInfo;
    float CamYPos = 3;

    void Awake ()
    {
        StartCoroutine("Initialize");
    }

    IEnumerator Initialize ()
    {
        // Waits while GameManager.isMainGameLoaded is true, then one more frame, before setting
        // the default floor height.
        while(GameManager.isMainGameLoaded){yield return new WaitForEndOfFrame();}

        yield return new WaitForEndOfFrame();

        init();
    }
    
    void Start() { }

    void init ()
    {
        SetFloor(0);
    }

    void Update () {

        if (target != null)
        {
            camPos = target.position + new Vector3(resultOffset.x, 0, resultOffset.z);

            // Only X and Z follow the target; the height always comes from CamYPos.
            cameras[0].transform.position = new Vector3(camPos.x, CamYPos, camPos.z);
        }
    }

    void AddOffset (Vector3 vectorToAdd)
    {
        // Ring buffer: the index wraps to 0 after slot 29, so each new sample overwrites the
        // oldest one.
        offsets[offsetIndex] = vectorToAdd;
        offsetIndex ++;

        if (offsetIndex >= 30) offsetIndex = 0;
    }

    IEnumerator CalculateAverage ()
    {
        while (true)
        {
            if (target != null && !playerInfo.playerStatus.isInventory && !playerInfo.playerStatus.isViewFixed && !playerInfo.playerStatus.isPaused && !playerInfo.playerStatus.isGameOver)
            {
                Vector3 mousePos = StageManager.GM.IM.GetTargetPosition();
                // Vector3.zero means no aim input, for example a controller stick at rest, so no
                // sample is added and the last average is kept.
                if (mousePos != Vector3.zero)
                {
                    mousePos = new Vector3 (Mathf.Clamp(mousePos.x, 0, Screen.width), Mathf.Clamp(mousePos.y, 0, Screen.height));
                    // Maps the pointer to -0.5..0.5 across the screen, with the vertical part
                    // stretched to -0.75..0.75; the top-right corner gives (0.5, 0, 0.75).
                    offsetTarget = new Vector3 (mousePos.x / Screen.width - 0.5f, 0, (mousePos.y / Screen.height - 0.5f) * 1.5f);

                    AddOffset (offsetTarget);
                    Vector3 Total = Vector3.zero;

                    for (int i = 0; i < 30; i ++)
                    {
                        Total += offsets[i];
                    }

                    // All 30 slots are averaged, including ones still zero after enabling, so the
                    // offset grows in gradually over the first samples.
                    resultOffset = Total / 30;
                }
            }

            yield return new WaitForFixedUpdate();
        }
    }

    void OnEnable()
    {
        // Reserves a 1500x1500 area from the screen origin with EasyTouch; the pinch handlers
        // ignore gestures whose isHoverReservedArea is set.
        reserveRect = new Rect (0, 0, 1500, 1500);
        EasyTouch.AddReservedGuiArea (reserveRect);

        playerInfo = GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo;


        // The buffer is allocated anew on each enable, which resets the average.
        offsets = new Vector3[30];
        StartCoroutine("CalculateAverage");
    }

    void OnDisable()
    {
        StopCoroutine("CalculateAverage");
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.RemoveReservedGuiArea (reserveRect);
    }

    public void On_PinchIn(Gesture gesture)
    {
        if (gesture.isHoverReservedArea) return;

        // Both cameras are clamped to 4..8; the check on cameras[0] skips the change once it has
        // already reached that end of the range.
        if (cameras[0].orthographicSize < 8f)
        {
            for (int i = 0; i < 2; i ++)
            {
                cameras[i].orthographicSize += gesture.deltaPinch * 0.05f;

                cameras[i].orthographicSize = Mathf.Clamp(cameras[i].orthographicSize, 4f, 8f);
            }
        }
        
    }
    public void On_PinchOut(Gesture gesture)
    {
        if (gesture.isHoverReservedArea) return;

        if (cameras[0].orthographicSize > 4f)
        {
            for (int i = 0; i < 2; i ++)
            {
                cameras[i].orthographicSize -= gesture.deltaPinch * 0.05f;

                cameras[i].orthographicSize = Mathf.Clamp(cameras[i].orthographicSize, 4f, 8f);
            }
        }
    }

    public void SetFloor (int floor)
    {
        // Floor -1 puts the camera at height -1; any other floor uses 3.
        if (floor == -1)
        {
            CamYPos = -1;
        }
        else
        {
            CamYPos = 3;
        }
    }
}   
