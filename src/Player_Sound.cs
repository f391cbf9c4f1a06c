/*
 * Plays the player's damage, footstep and stamina sounds through MasterAudio, and every frame sets
 * the stamina group's volume from staminaVolumeCurve.
 */
using UnityEngine;

public class Player_Sound : MonoBehaviour
{
    public AnimationCurve staminaVolumeCurve;
    private GameStats playerStats;

    public Player_Sound()
    {
    }

    public void Init(GameStats playerStatsToInit)
    {
        playerStats = playerStatsToInit;
    }

    public void Play_Damage()
    {
        MasterAudio.PlaySound("Player_Damaged_0");
    }

    public void Play_Walk()
    {
        MasterAudio.PlaySound("Player_walk_Foot step");
    }

    public void Play_Stamina()
    {
        MasterAudio.PlaySound("Player_stamina_short");
        // The sound starts silent; the next Update sets its real volume from the curve.
        MasterAudio.SetGroupVolume("Player_stamina_short", 0f);
    }

    public void Update_Stamina_Volume()
    {
        // Stamina is scaled by 0.01, so 100 evaluates the curve at 1 and 50 at 0.5. Init must have
        // supplied the stats before this runs.
        float volume = staminaVolumeCurve.Evaluate(playerStats.stamina * 0.01f);
        MasterAudio.SetGroupVolume("Player_stamina_short", volume);
    }

    private void Update()
    {
        Update_Stamina_Volume();
    }
}
