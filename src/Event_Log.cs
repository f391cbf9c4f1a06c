/*
 * When a collider on the Player layer stays inside this trigger, takes the log item from the first
 * slot of the attached Inventory, adds it to the player's journal and refreshes the journal
 * indicator. It can also require a clear line of sight and open the journal. The event fires once:
 * eventUsed is set and the object deactivated or destroyed, and OnDeserialized hides it again
 * after a load.
 */
using UnityEngine;

public class Event_Log : MonoBehaviour
{
    public bool checkVision;
    public bool destoryAfterEvent;
    public bool autoPopUp;
    public bool eventUsed;
    Inventory inventory;

    void Awake ()
    {
        inventory = GetComponent<Inventory>();
    }

    public void OnTriggerStay (Collider other)
    {
        if (eventUsed) return;
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (checkVision)
            {
                Vector3 origin = GameManager.playerMovement_Cache.transform.position;
                Vector3 dest = transform.position;

                // A Solid or SolidNoNav collider between the player and this object blocks the
                // pickup for this call only; a later stay with a clear line still fires it.
                bool hit = Physics.Linecast(origin, dest, LayerMask.GetMask("Solid", "SolidNoNav"));
                if (hit) return;
            }

            GameManager.playerInfo_Cache.playerJournal.AddLog((Item_Log)inventory.itemContainer[0].item);
            StageManager.UI_control.ui_Journal.RefreshIndicator();

            if (autoPopUp)
            {
                GameManager.playerInfo_Cache.playerJournal.currentJournalIndex = GameManager.playerInfo_Cache.playerJournal.logs.Count - 1;
                StageManager.UI_control.ui_Journal.ShowJournal();
            }

            eventUsed = true;
            gameObject.SetActive(false);

            if (destoryAfterEvent)
            {
                Destroy(gameObject);
            }
        }
    }

    public void OnDeserialized ()
    {
        if (eventUsed)
        {
            gameObject.SetActive(false);
        }
    }
}
