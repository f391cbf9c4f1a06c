/*
 * Holds one timed item effect on the player and applies it to the shared stats in
 * GameManager.playerInfo_Cache. Handle_Effect_Init rescales effectValue for thirst, hunger and HP,
 * or sets the immunity flag and perception. Handle_Effect_Update works from Time.deltaTime, so it
 * adds effectValue / effectDuration per second to the matching stat. Handle_Effect_Exit undoes the
 * infection rate, perception and immunity. The expected order is Init once, Update repeatedly,
 * then Exit.
 */
using UnityEngine;
using Velvelin;

[System.Serializable]
public class Player_Stats_Effect
{
    public string effectName;
    public float effectDuration;
    public float effectValue;
    public float currentTimeTick;
    public Item.Effect effectType;
    [DoNotSerialize]
    public UISprite gaugeSprite;

    public Player_Stats_Effect()
    {
    }

    public void Handle_Effect_Init()
    {
        if (effectType == Item.Effect.Thirst)
        {
            // Restores a share of what is missing: thirst 40 of max 100 with effectValue 50 gives
            // (1 - 0.4) * 50 * 100 * 0.01 = 30. effectValue is overwritten, so a second call would
            // rescale the already scaled amount.
            this.effectValue = (1f - (GameManager.playerInfo_Cache.stats.thirst / GameManager.playerInfo_Cache.stats.thirst_max)) * this.effectValue * GameManager.playerInfo_Cache.stats.thirst_max * 0.01f;
        }

        if (this.effectType == Item.Effect.Hunger)
        {
            this.effectValue = (1f - (GameManager.playerInfo_Cache.stats.hunger / GameManager.playerInfo_Cache.stats.hunger_max)) * this.effectValue * GameManager.playerInfo_Cache.stats.hunger_max * 0.01f;
        }

        if (this.effectType == Item.Effect.HP)
        {
            // HP is taken as out of 100: hp 60 with effectValue 50 gives (1 - 0.6) * 50 = 20.
            this.effectValue = (1f - (GameManager.playerInfo_Cache.stats.hp) * 0.01f) * this.effectValue;
        }

        if (this.effectType == Item.Effect.InfectionImmunization)
        {
            GameManager.playerInfo_Cache.stats.isInfectionImmune = true;
        }

        if (this.effectType == Item.Effect.Perception)
        {
            GameManager.playerMovement_Cache.player_Perception.SetPerceptionRange(this.effectValue);
            GameManager.playerMovement_Cache.player_Perception.Enable_Perception();
        }
    }

    public void Handle_Effect_Update()
    {
        if (this.effectType == Item.Effect.Thirst)
        {
            // With the scaled value 30 and a 10 second duration, this adds 3 thirst per second,
            // clamped to thirst_max.
            GameManager.playerInfo_Cache.stats.thirst += Time.deltaTime * (this.effectValue / this.effectDuration);
            GameManager.playerInfo_Cache.stats.thirst = Mathf.Clamp(GameManager.playerInfo_Cache.stats.thirst, 0f, GameManager.playerInfo_Cache.stats.thirst_max);
        }

        if (this.effectType == Item.Effect.Hunger)
        {
            GameManager.playerInfo_Cache.stats.hunger += Time.deltaTime * (this.effectValue / this.effectDuration);
            GameManager.playerInfo_Cache.stats.hunger = Mathf.Clamp(GameManager.playerInfo_Cache.stats.hunger, 0f, GameManager.playerInfo_Cache.stats.hunger_max);
        }

        if (this.effectType == Item.Effect.DelayInfection)
        {
            // Set every frame, so the rate stays at zero while the effect lasts; Exit puts it back
            // to 0.4.
            GameManager.playerInfo_Cache.stats.infectionRate = 0f;
        }

        if (this.effectType == Item.Effect.HP)
        {
            GameManager.playerInfo_Cache.stats.hp += Time.deltaTime * (this.effectValue / this.effectDuration);
            GameManager.playerInfo_Cache.stats.hp = Mathf.Clamp(GameManager.playerInfo_Cache.stats.hp, 0f, 100f);
        }

        if (this.effectType == Item.Effect.Adrenalin)
        {
            // Unlike the other stats, this ignores effectDuration: effectValue 20 adds 2 stamina
            // per second.
            GameManager.playerInfo_Cache.stats.stamina += Time.deltaTime * (this.effectValue * 0.1f);
            GameManager.playerInfo_Cache.stats.stamina = Mathf.Clamp(GameManager.playerInfo_Cache.stats.stamina, 0f, 100f);
        }
    }

    public void Handle_Effect_Exit()
    {
        if (this.effectType == Item.Effect.DelayInfection)
        {
            GameManager.playerInfo_Cache.stats.infectionRate = 0.4f;
        }

        if (this.effectType == Item.Effect.Perception)
        {
            GameManager.playerMovement_Cache.player_Perception.Disable_Perception();
        }

        if (this.effectType == Item.Effect.InfectionImmunization)
        {
            GameManager.playerInfo_Cache.stats.isInfectionImmune = false;
        }
    }
}
