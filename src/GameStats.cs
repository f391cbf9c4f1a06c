/*
 * Simulates the player's survival stats every frame once isStarted is set. Hunger and thirst drain
 * over time, and when they run low they wear down max stamina and then HP. Bleeding, flu,
 * infection and cold body temperature each take HP as well. Update runs the handlers in an order
 * that matters: Handle_Hunger_Thirst_Decrease recomputes staminaIncreaseRate,
 * Handle_Infection_Increase then adds to it, and Handle_Stamina_Increase applies the result. Timed
 * item effects are kept in the effects list, ticked and expired by UpdateEffects, and shown as
 * gauges in the stage UI.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameStats : MonoBehaviour
{
    //=====================
    // HP, Infection
    //=====================
    public float hp;
    /// <summary>
    /// Thirst and hunger each drain by one unit per second. Below a quarter of their maximum, max
    /// stamina drains at the matching _StaminaDecreaseRate.
    /// </summary>
    public float thirst;
    public float thirst_max;
    public float thirst_StaminaDecreaseRate;
    public float hunger;
    public float hunger_max;
    public float hunger_StaminaDecreaseRate;
    public float flu;
    public float flu_max;
    /// <summary>
    /// Grows by infectionRate per second while isInfection is set, and is capped at the current hp.
    /// </summary>
    public float infection;
    public float infectionRate;
    public float bleeding;
    public float temperature;
    /// <summary>
    /// When the area temperature level is 0 or this equals 1, this value scales warming; otherwise
    /// (1 - this) scales cooling. ResetStats sets it to 5.
    /// </summary>
    public float temperature_helper;
    public float shield_Physical;
    public float shield_Infection;
    public float nightVision;
    public float perception;

    //
    public bool isFlu;
    public bool isInfection;
    public bool isFracture;
    public bool isInfectionImmune;

    public float restTimeScale;
    public float timeMultiplier;
    //=====================
    // STAMINA AND BATTERY
    //=====================
    public float stamina;
    public float maxStamina;
    /// <summary>
    /// Rebuilt every frame from hunger and thirst into a range of 2 to 3 per second, then raised
    /// further by infection.
    /// </summary>
    public float staminaIncreaseRate = 2;
    public float battery;      // Flashlight
    //=====================
    // CURRENCY
    //=====================
    public int credit;         // Credits / money
    //=====================
    // INVENTORY WEIGHT
    //=====================
    public float weight;
    public float weight_max;

    /// <summary>
    /// effectsToRemove is scratch space reused by UpdateEffects.
    /// </summary>
    public List<Player_Stats_Effect> effects;
    public List<Player_Stats_Effect> effectsToRemove;

    //=====================
    // SERIALIZE VARIABLES
    //=====================
    [SerializeField]
    public GameDateTime dateTime;
    public Vector3        playerTransform_position;
    public Quaternion     playerTransform_rotation;
    public bool           isFlashLightOn;

    //=====================
    // STAT RESET HANDLER
    //=====================
    public void ResetStats()
    {
        // hunger_max and thirst_max are not set here, so they must already hold their configured
        // values. Flu, infection, bleeding, credit and weight keep whatever values they had.
        hp = 100;
        hunger = hunger_max;
        thirst = thirst_max;
        stamina = 100;
        maxStamina = 100;
        temperature = 36.5f;
        temperature_helper = 5;
        dateTime = new GameDateTime();
        effects = new List<Player_Stats_Effect>();
        effectsToRemove = new List<Player_Stats_Effect>();
        //==========================
        // SERIALIZABLE VARIABLES
        //==========================
        playerTransform_position = Vector3.zero;
        playerTransform_rotation = Quaternion.Euler(Vector3.zero);
    }

    //=====================
    // REFERENCE
    //=====================
    [DoNotSerialize]
    public bool isStarted;
    [DoNotSerialize]
    public GameManager GM;

    void Start()
    {

    }
	void Update ()
    {
        if (isStarted == true)
        {
            Handle_Hunger_Thirst_Decrease();
            Handle_Bleeding();
            Handle_Fracture();
            Handle_Flu_Decrease();
            Handle_Infection_Increase();
            Handle_MaxStamina_Increase();
            Handle_Stamina_Increase();
            Handle_Temperature();
            UpdateEffects();
        }
	}
    //============================
    // Handle hunger and thirst
    //============================
    public void Handle_Hunger_Thirst_Decrease()
    {
        // Example: with thirst_max 100, max stamina starts draining once thirst reaches 25, which
        // takes 75 seconds from full.
        thirst -= Time.deltaTime;
        if (thirst <= (thirst_max * 0.25f))
            Handle_MaxStamina_Decrease(thirst_StaminaDecreaseRate);

        hunger -= Time.deltaTime;
        if (hunger <= (hunger_max * 0.25f))
            Handle_MaxStamina_Decrease(hunger_StaminaDecreaseRate);

        thirst = Mathf.Clamp(thirst, 0, thirst_max);
        hunger = Mathf.Clamp(hunger, 0, hunger_max);

        // Each term maps a ratio of 1/3..1 onto 0..weight. Both full gives 0.5 + 0.4 = 0.9, so
        // the rate is 3 - 0 = 3; both at or below a third gives 3 - 1 = 2.
        float thirstEffect = ((Mathf.Clamp(thirst / thirst_max, 0.3333f, 1) - 0.3333f) / 0.6667f) * 0.5f;
        float hungerEffect = ((Mathf.Clamp(hunger/hunger_max, 0.3333f, 1) - 0.3333f) / 0.6667f) * 0.4f;
        staminaIncreaseRate = 3f - (((1 - (hungerEffect + thirstEffect) - 0.1f) / 0.9f));
    }
    public void Handle_Thirst_Decrease(float Amount)
    {
        thirst -= Amount;
        thirst = Mathf.Clamp(thirst, 0, thirst_max);
    }

    //============================
    // Handle Stamina
    //============================
    public void Handle_MaxStamina_Decrease(float rate)
    {
        // Once max stamina would go negative it is held at 0 and HP drains by 0.125 per second for
        // each call. Low hunger and low thirst together therefore cost 0.25 per second.
        maxStamina -= Time.deltaTime * rate;
        if(maxStamina < 0)
        {
            maxStamina = 0;
            Handle_HP_Decrease();
        }
        stamina = Mathf.Clamp(stamina, 0, maxStamina);
        
    }
    public void Handle_MaxStamina_Increase()
    {
        // Max stamina regrows by 0.25 per second, up to 100, only while both values are above a
        // third of their maximum. Between a quarter and a third, max stamina neither regrows nor
        // drains.
        if (thirst > (thirst_max * 0.333f) && hunger > (hunger_max * 0.333f))
        {
            maxStamina += Time.deltaTime * 0.25f;
            maxStamina = Mathf.Clamp(maxStamina, 0, 100);
        }
    }
    public void Handle_Stamina_Decrease(float amount)
    {
        // The amount is not scaled by time, so callers pass the full cost of an action.
        stamina -= amount;
        stamina = Mathf.Clamp(stamina, 0, maxStamina);
    }
    public void Handle_Stamina_Increase()
    {
        stamina += Time.deltaTime * staminaIncreaseRate;
        stamina = Mathf.Clamp(stamina, 0, maxStamina);
    }

    //============================
    // Flu infoection
    //============================
    public void Handle_Flu_Decrease()
    {
        if (isFlu == true)
        {
            // Flu counts down one unit per second, and effect rises from 0 at flu_max to 1 at
            // zero. HP loss per second therefore goes from 2/180 ≈ 0.0111 to 2.04/180 ≈ 0.0113.
            flu -= Time.deltaTime;
            flu = Mathf.Clamp(flu, 0, flu_max);
            float effect = (1 - (flu / flu_max));

            hp -= Time.deltaTime * ((effect * 0.04f) + 2) / 180;
        }
    }

    public void Handle_Infection_Increase()
    {
        if(isInfection == true)
        {
            infection += Time.deltaTime * infectionRate;
            infection = Mathf.Clamp(infection, 0, hp);

            // When infection has reached hp, HP also drains by 2 per second.
            if (infection == hp)
                hp -= Time.deltaTime * 2;

            // The infected share of hp adds up to 3 to this frame's regen rate. For example,
            // infection 25 of hp 50 adds 1.5.
            float effect = infection / hp;
            staminaIncreaseRate += 3 * effect;
        }
    }

    public void Handle_Bleeding()
    {
        if (bleeding > 0)
            hp -= Time.deltaTime * bleeding;
    }

    public void Handle_Temperature()
    {
        // Warming runs at temperature_helper * 0.5 degrees per second, which is 2.5 with the reset
        // value of 5.
        if(GameManager.currentTemperatureLevel == 0 || temperature_helper == 1)
        {
            temperature += Time.deltaTime *  temperature_helper  * 0.5f;
        }
        else
        {
            // Example: level 2 with helper 0 cools by 0.3 degrees per second. A helper above 1
            // makes this term warm instead.
            temperature -= (GameManager.currentTemperatureLevel * (1 - temperature_helper)* Time.deltaTime) * 0.15f;
        }
        
        temperature = Mathf.Clamp(temperature, 24f, 36.5f);

        // Below 34 degrees, HP drains by (34 - temperature) / 34 per second, reaching 10/34 ≈ 0.29
        // at the 24-degree floor.
        if(temperature < 34f)
        {
            hp -= Time.deltaTime * (34 - Mathf.Clamp(temperature, 24f, 34f)) / 34f;
        }
    }


    public void Handle_Fracture()
    {
        if(isFracture == true)
        {
            // Caps max stamina at 50 each frame; values below 50 are left alone.
            maxStamina = Mathf.Clamp(maxStamina, 0, 50);
        }
    }
    public void Handle_HP_Decrease()
    {
       hp -= Time.deltaTime * 0.125f;
    }

    public Player_Stats_Effect GetEffect(Item.Effect effect)
    {
        // Returns the first effect of that type, or null when none is active.
        foreach (Player_Stats_Effect eff in effects)
            if (eff.effectType == effect)
            {
                return eff;
            }

        return null;
    }

    public void AddEffect(Item item, Item.Effect effectType)
    {
        Player_Stats_Effect newPlayerEffect = new Player_Stats_Effect();
        newPlayerEffect.effectName = item.itemName;
        // Value and duration both come from Effect_Value through GetEffectIndex, so the item needs
        // the requested effect and a Duration entry. An effect of a type that is already active is
        // added alongside the existing one.
        newPlayerEffect.effectValue = item.Effect_Value[item.GetEffectIndex(effectType)];
        newPlayerEffect.effectDuration = item.Effect_Value[item.GetEffectIndex(Item.Effect.Duration)];
        newPlayerEffect.currentTimeTick = 0f;
        newPlayerEffect.effectType = effectType;
        effects.Add(newPlayerEffect);
        newPlayerEffect.Handle_Effect_Init();
        StageManager.UI_control.conditionGaugeCtrl.AddGauge(newPlayerEffect);
    }

    public void UpdateEffects()
    {
        // Expired effects are collected first, because removing from effects inside its own
        // foreach would throw. Each effect updates before its tick advances, so a duration of 0
        // still gets one update before removal.
        effectsToRemove.Clear();
        foreach (Player_Stats_Effect playerEffect in effects)
        {
            playerEffect.Handle_Effect_Update();
            playerEffect.currentTimeTick += Time.deltaTime;
            if (playerEffect.currentTimeTick >= playerEffect.effectDuration)
                effectsToRemove.Add(playerEffect);
        }
        foreach (Player_Stats_Effect playerEffect in effectsToRemove)
        {
            // The gauge goes first, then Handle_Effect_Exit, then the list entry.
            StageManager.UI_control.conditionGaugeCtrl.RemoveGauge(playerEffect.gaugeSprite.transform);
            playerEffect.Handle_Effect_Exit();
            effects.Remove(playerEffect);
        }
    }

    public void OnDeserialized()
    {
        // GM is excluded from serialization, so it must already be assigned when this runs.
        GM.isSaveGameStatsLoaded = true;
    }
}
