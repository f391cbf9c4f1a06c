/*
 * Runs a subway car that slides in along its local x axis, opens its doors, and slides out again
 * once no biomass objects are inside its trigger. Arrive and Depart both check isTransit, so
 * neither sequence starts while one is running. Trigger callbacks keep a list of biomass parents
 * that blocks departure, and they parent the player to the car so the player rides along.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Metro : MonoBehaviour
{
    /// <summary>
    /// Parents of biomass colliders inside the trigger. Remove drops one entry per exit, so a
    /// parent entered by two colliders is listed twice and needs two exits.
    /// </summary>
    List<Transform> objectParents;
    public bool isMetroCanDepart;
    private Tweener DO_ArriveTween;
    private Tweener DO_DepartTween;
    public MetroDoor[] doors;
    public GameObject navObsBase;
    public EventHandler_Metro eventHandler;
    public bool isTransit = false;
    bool isArrived;
    NavMeshObstacle[] navmeshObs;
    GameManager GM;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Biomass"))
        {
            objectParents.Add(other.transform.parent);
            isMetroCanDepart = false;
        }

        // While parented to the car, the player moves with the tween. The exit handler hands the
        // player back to the Managers object.
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) GameManager.playerMovement_Cache.transform.parent = transform;
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Biomass"))
        {
            objectParents.Remove(other.transform.parent);
            if (objectParents.Count == 0)
            {
                isMetroCanDepart = true;
            }
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("Player")) GameManager.playerMovement_Cache.transform.parent = GameObject.Find("Managers").transform;
    }

    public void Arrive()
    {
        // isArrived makes the arrival happen once per scene load. isTransit rejects a call made
        // while a sequence is still playing.
        if (!isTransit && !isArrived)
        {
            StageManager.UI_control.EnableHelpMenu();
            StageManager.UI_control.EnableJournal();
            isTransit = true;
            StartCoroutine(PerformArrive());
            MasterAudio.PlaySound("Env_Subway_Arrive");
        }
    }

    IEnumerator PerformArrive()
    {
        eventHandler.controlSprite.SetSprite("Metro_Control machine_on");
        eventHandler.env_Switch_TweenOn.Play();
        eventHandler.collider.enabled = false;
        // With SetRelative, the target is an offset: the car moves 67 units along local x from
        // where it stands, over 22 seconds.
        DO_ArriveTween = transform.DOLocalMove(new Vector3(67, 0, 0), 22).SetRelative().SetEase(Ease.InCubic);
        DO_ArriveTween.Play();
        yield return DO_ArriveTween.WaitForCompletion();
        isArrived = true;
        yield return new WaitForSeconds(2f);

        //Open door
        foreach (var door in doors)
        {
            // Doors are unlocked before they open, because Awake locks all of them.
            door.unlockDoor();
            door.OpenDoor();
        }
        navObsBase.SetActive(true);
        yield return new WaitForSeconds(1f);
        eventHandler.controlSprite.SetSprite("Metro_Control machine_off");
        eventHandler.env_Switch_TweenOff.Play();
        eventHandler.collider.enabled = true;
        // isTransit is cleared last, so Depart is refused until the doors are open and the control
        // collider is back on.
        isTransit = false;
    }


    public void Depart()
    {
        if (isMetroCanDepart && !DO_ArriveTween.IsPlaying() && !isTransit)
        {
            StageManager.UI_control.CloseHelpMenu();
            StageManager.UI_control.CloseJournal();
            StageManager.UI_control.DisableHelpMenu();
            StageManager.UI_control.DisableJournal();
            isTransit = true;
            StartCoroutine(PerformDepart());
            eventHandler.collider.enabled = false;
        }
        else
        {
            // A refused departure resets the control to off and re-enables its collider, so the
            // player can try again.
            GM.ui_Control.Hide_LevelMap();
            GM.ui_Control.playerChat.AddChat("Unauthorized passenger detected", Color.red);
            eventHandler.controlSprite.SetSprite("Metro_Control machine_off");
            eventHandler.env_Switch_TweenOff.Play();
            eventHandler.collider.enabled = true;
        }
    }

    IEnumerator PerformDepart()
    {
        GM.ui_Control.Hide_LevelMap();
        navObsBase.SetActive(false);

        foreach (var door in doors)
        {
            door.CloseDoor();
            door.isLocked = true;
        }

        yield return new WaitForSeconds(1f);
        MasterAudio.PlaySound("Env_Subway_Depart");
        // The car moves another 50 units along local x over 10 seconds, and nothing waits on this
        // tween.
        DO_DepartTween = transform.DOLocalMove(new Vector3(50, 0, 0), 10).SetRelative().SetEase(Ease.InOutQuad);
        DO_DepartTween.Play();
    }

    private void Awake() 
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Collects every MetroDoor in the scene and replaces any doors assigned in the inspector.
        doors = FindObjectsOfType(typeof(MetroDoor)) as MetroDoor[];
        foreach (var door in doors)
        {
            door.lockDoor();
            door.navMeshObs.enabled = true;
        }
        navObsBase.SetActive(false);
        isMetroCanDepart = true;
        isArrived = false;
    }

    void Start()
    {
        objectParents = new List<Transform>();
    }
}
