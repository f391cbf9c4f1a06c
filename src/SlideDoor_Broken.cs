/*
 * Moves two door leaves in a loop to show a broken door, ignoring interaction. Each frame, an
 * animation curve is sampled at a growing time. The sample is added to one leaf's starting Y and
 * subtracted from the other's, so the leaves move in mirror image.
 */
using UnityEngine;
using DG;
using DG.Tweening;

[System.SerializableAttribute()]
public class SlideDoor_Broken : Door
{
    public AnimationCurve animationCurve;

    [DoNotSerialize]
    public GameObject door1;
    [DoNotSerialize]
    public GameObject door2;
    
    [DoNotSerialize]
    public float doorTweenStart;
    [DoNotSerialize]
    public float doorTweenEnd;

    float tick;
    float offset;
    float door1Y;
    float door2Y;
    
    void Awake()
    {
        // The integer overload of Random.Range excludes its max, so tick starts at 0 or 1. This
        // shifts the curve's phase between doors.
        tick = UnityEngine.Random.Range(0, 2);

        door1Y = door1.transform.localPosition.y;
        door2Y = door2.transform.localPosition.y;

    }
    
    public override void lockDoor()
    {
        base.lockDoor();
    }

    public override void HandleInteraction()
    {

    }

    void Update()
    {
        tick += Time.deltaTime;
        offset = animationCurve.Evaluate(tick);

        // The leaves' starting Y positions are saved in Awake, so offsets do not build up from
        // frame to frame.
        door1.transform.localPosition = new Vector3(door1.transform.localPosition.x, door1Y + offset, door1.transform.localPosition.z);
        door2.transform.localPosition = new Vector3(door2.transform.localPosition.x, door2Y - offset, door2.transform.localPosition.z);
    }

}
