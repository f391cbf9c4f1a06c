/*
 * Slides two doors apart and back along local Y using DOTween sequences built in Awake, and
 * mirrors the open state to the Tube component found by name. Each sequence plays both door tweens
 * together from time zero, with door2 moving to the negated target of door1. OpenDoor and
 * CloseDoor do nothing while the opposite sequence is still playing, so a reversal requested
 * mid-animation is ignored rather than interrupting it.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class TubeGate : MonoBehaviour {

    [DoNotSerialize]
    public GameObject door1;
    [DoNotSerialize]
    public GameObject door2;
    [DoNotSerialize]
    public Sequence sequenceOpen;
    [DoNotSerialize]
    public Sequence sequenceClose;

    private Tween tweenOpen0;
    private Tween tweenOpen1;
    private Tween tweenClose0;
    private Tween tweenClose1;

    [DoNotSerialize]
    public float doorTweenStart;
    [DoNotSerialize]
    public float doorTweenEnd;

    private Tube tube;

    public bool isOpen;

    void Awake() {

        // Targets are read only here, so doorTweenStart and doorTweenEnd must be set before Awake;
        // later changes do not affect these tweens.
        tweenOpen0 = door1.gameObject.transform.DOLocalMoveY(doorTweenEnd, 4f);
        tweenOpen1 = door2.gameObject.transform.DOLocalMoveY(-doorTweenEnd, 4f);

        tweenClose0 = door1.gameObject.transform.DOLocalMoveY(doorTweenStart, 4f);
        tweenClose1 = door2.gameObject.transform.DOLocalMoveY(-doorTweenStart, 4f);

        sequenceOpen = DOTween.Sequence();
            
        sequenceOpen.Insert(0, tweenOpen0);
        sequenceOpen.Insert(0, tweenOpen1);

        sequenceClose = DOTween.Sequence();

        sequenceClose.Insert(0, tweenClose0);
        sequenceClose.Insert(0, tweenClose1);

        tube = GameObject.Find("Tube").GetComponent<Tube>();
        
    }

    public void SetIndependentOfTimeTween() {
        
        sequenceOpen.SetUpdate(true);
        sequenceClose.SetUpdate(true);
        
    }

    public void OpenDoor() {

        if (!sequenceClose.IsPlaying()) {

            MasterAudio.PlaySoundAndForget("Env_Tube_Gate_Open");
            sequenceOpen.Restart();
            isOpen = true;
            tube.SetSignal(true);

        }

    }

    public void CloseDoor() {

        if (!sequenceOpen.IsPlaying()) {

            MasterAudio.PlaySoundAndForget("Env_Tube_Gate_Open");
            sequenceClose.Restart();
            isOpen = false;
            tube.SetSignal(false);

        }

    }

}
