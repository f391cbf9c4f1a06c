/*
 * Spawns objPrefab at the player_Throw transform cached from GameManager.playerMovement_Cache and
 * pushes it along that transform's forward by strength.
 */
using UnityEngine;

public class Player_Throw : MonoBehaviour
{
    public GameObject objPrefab;
    private Sylelix_Normal_Movement playerMovement;
    private Player_Throw player_Throw;
    [Range(100f, 200f)]
    public float strength = 100f;

    public Player_Throw()
    {
    }

    private void Start()
    {
        // References are resolved in Start, so Throw must not be called before Start has run.
        this.playerMovement = GameManager.playerMovement_Cache;
        this.player_Throw = playerMovement.player_Throw;
    }

    public void Throw()
    {
        GameObject bottle = (GameObject)Instantiate(objPrefab, player_Throw.transform.position, Quaternion.Euler(Vector3.zero));
        bottle.rigidbody.AddForce(player_Throw.transform.forward * strength);
    }
}
