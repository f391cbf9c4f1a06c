/*
 * Drives one hub button on the level map: the name label, the active and current indicators that
 * play a tween when shown, a hover highlight, and a collider that makes the hub clickable. A click
 * pauses the game, locks map interaction and asks for confirmation. DialogCallBack then advances
 * the state machine and either sends the Tube to the chosen hub or unlocks the map again.
 */
using UnityEngine;

[System.Serializable]
public class HubBaseUI : MonoBehaviour 
{
    public GameObject hubBaseParent;
    public UISprite activeHubIndicator;
    public UISprite currentHubIndicator;
    public UISprite cover;
    public UILabel hubName;

    GameManager GM;
    HubBase hubBase;

    public void Set_Name (string name)
    {
        hubName.text = name;
    }

    public void Show_ActiveHubIndicator()
    {
        activeHubIndicator.gameObject.SetActive(true);
        activeHubIndicator.GetComponent<dfTweenVector3>().Play();
        // Showing the active indicator also makes the hub clickable; Reset_HubUI and
        // DisableInteraction turn clicking off again.
        collider.enabled = true;
    }

    public void Show_CurrentHubIndicator()
    {
        currentHubIndicator.gameObject.SetActive(true);
        currentHubIndicator.GetComponent<dfTweenVector3>().Play();
    }

    public void Reset_HubUI()
    {
        activeHubIndicator.gameObject.SetActive(false);
        currentHubIndicator.gameObject.SetActive(false);
        collider.enabled = false;

        //Handling Color
        hubName.color = new Color32(37, 255, 192, 255);
    }

    public void Handle_Click ()
    {
        // GM and hubBase are stored in fields here because DialogCallBack reads them later, so a
        // callback can only follow a click.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        GM.SM.PauseGame();
        GM.ui_Control.ui_Cursor.DisableIcons();

        hubBase = hubBaseParent.GetComponent<HubBase>();

        GM.ui_Control.ui_LevelMap.DisableInteraction();

        NoticeCtrl.Show("Transit to other station", "Move to : \n" + hubBase.hubName + " ?\n(Game will be saved)", 16, DialogCallBack);
    }

    void DialogCallBack (bool feedback)
    {
        // The NEXT event is sent for both answers, before the answer is checked.
        GM.SM.FSM.Fsm.Event("NEXT");

        if (feedback)
        {
            if (GameManager.playerInfo_Cache.playerStatus.currentWeapon.isReloading)
            {
                GameManager.playerMovement_Cache.player_Weapon.Cancel_Reload();
            }

            // The Tube is found by name and given this hub before Depart, so an object named Tube
            // must exist in the scene.
            Tube tube = GameObject.Find("Tube").GetComponent<Tube>();
            tube.hubBase = hubBase;
            tube.Depart();
        }
        else
        {
            GM.ui_Control.ui_LevelMap.EnableInteraction();
        }
    }

    public void OnHover (bool hover)
    {
        if (hover)
        {
            cover.gameObject.SetActive(true);
            hubName.color = Color.white;
        }
        else
        {
            cover.gameObject.SetActive(false);
            hubName.color = new Color32(37, 255, 192, 255);
        }
    }

    public void EnableInteraction ()
    {
        collider.enabled = true;
    }

    public void DisableInteraction ()
    {
        collider.enabled = false;
    }

    void Update ()
    {
        
    }
}
