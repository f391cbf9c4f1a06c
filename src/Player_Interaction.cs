/*
 * Finds what the player is facing and records it in the shared PlayerStatus on each scan.
 * ScanForObjects first copies the aim position into screenMousePos unless the view is fixed. It
 * then casts a chest-height ray to set isCloseToWall. Next it clears the current interacting
 * object and casts a lower, shorter ray, whose nearest hit decides the new target.
 * HandleInteraction acts on that stored target, so it only sees what the latest scan left. Init
 * must supply the movement and status objects before either method runs.
 */
using UnityEngine;

public class Player_Interaction
{
    private PlayerStatus playerStatus;
    public Vector3 worldMousePos;
    public Vector3 screenMousePos;
    private Sylelix_Normal_Movement playerMovement;
    /// <summary>
    /// Snapshot of the previous target, taken before the target is cleared, so a scan can tell
    /// whether the target changed.
    /// </summary>
    private bool wasObjectNull;
    private GameObject oldObject;

    public Player_Interaction()
    {
    }

    public void Init(Sylelix_Normal_Movement playerMovementToInit, PlayerStatus playerStatusToInit)
    {
        this.playerStatus = playerStatusToInit;
        this.playerMovement = playerMovementToInit;
    }

    public void ScanForObjects()
    {
        RaycastHit raycastHit;

        if (!this.playerStatus.isViewFixed)
        {
            Vector3 targetPosition = this.playerMovement.GM.IM.GetTargetPosition();

            // A zero vector is treated as no reading, so screenMousePos keeps its last value
            // instead of jumping to the origin.
            if (targetPosition != Vector3.zero)
            {
                this.screenMousePos = this.playerMovement.GM.IM.GetTargetPosition();
            }
        }

        Vector3 position = this.playerMovement.transform.position + new Vector3(0f, 1f, 0f);
        Vector3 forward = this.playerMovement.TC.transform.forward;
        bool hasHit = Physics.Raycast(position, forward, out raycastHit, 0.8f, LayerMask.GetMask(new string[]
        {
            "Solid",
            "SolidNoNav",
            "Funiture"
        }));

        // A hit counts as close only under 0.7. A hit at 0.75 still lies inside the 0.8 ray but
        // sets the flag to false.
        if (hasHit)
        {
            if (raycastHit.distance < 0.7f)
            {
                this.playerStatus.isCloseToWall = true;
            }
            else
            {
                this.playerStatus.isCloseToWall = false;
            }
        }
        else
        {
            this.playerStatus.isCloseToWall = false;
        }

        if (this.playerStatus.currentInteractingObject.go == null)
        {
            oldObject = null;
            wasObjectNull = true;
        }
        else
        {
            oldObject = this.playerStatus.currentInteractingObject.go;
            wasObjectNull = false;
        }

        // Clearing here means a miss or a blocking hit leaves no target. distanceToPlayer and
        // canInteract keep their old values.
        this.playerStatus.currentInteractingObject.go = null;
        this.playerStatus.currentInteractingObject.tip = null;
        position = this.playerMovement.transform.position + new Vector3(0f, 0.25f, 0f);
        hasHit = Physics.Raycast(position, forward, out raycastHit, 0.6f, LayerMask.GetMask(new string[]
		{
			"Door",
			"Solid",
			"SolidNoNav",
			"Event",
			"Container",
			"Funiture"
		}));
        Debug.DrawLine(position, position + forward * 0.6f, Color.yellow);

        if (hasHit)
        {
            // The ray returns only the nearest hit, so a Solid or SolidNoNav collider in front
            // hides anything behind it, and the method ends with no target.
            if ((LayerMask.GetMask(new string[]
            {
                "Solid",
                "SolidNoNav"
            }) & 1 << raycastHit.collider.gameObject.layer) != 0)
            {
                return;
            }

            if ((LayerMask.GetMask(new string[]
            {
                "Door",
                "Event",
                "Container",
                "Funiture"
            }) & 1 << raycastHit.collider.gameObject.layer) != 0)
            {
                // The tip may sit on the collider's object or on a child; an object without one
                // still becomes the target, with a null tip.
                ObjectTip tip = raycastHit.collider.transform.GetComponentInChildren<ObjectTip>();

                if (tip != null)
                {
                    tip.ForceHighLight();
                }

                this.playerStatus.currentInteractingObject.go = raycastHit.collider.gameObject;
                this.playerStatus.currentInteractingObject.tip = tip;
                this.playerStatus.currentInteractingObject.distanceToPlayer = raycastHit.distance;
                this.playerStatus.currentInteractingObject.canInteract = true;

                // The cursor icon fade restarts only when a target appears or changes, not on
                // every scan of the same object.
                if (wasObjectNull || this.playerStatus.currentInteractingObject.go != oldObject)
                {
                    StageManager.UI_control.ui_Cursor.ResetIconFadeTick(2f);
                }
            }
        }
    }

    /// <summary>
    /// Only a Door component on the target is acted on; other targets found by the scan do nothing
    /// here.
    /// </summary>
    public void HandleInteraction()
    {
        if (this.playerStatus.currentInteractingObject.go != null)
        {
            Door door = this.playerStatus.currentInteractingObject.go.GetComponent<Door>();

            if (door != null)
            {
                door.HandleInteraction();
            }
        }
    }
}
