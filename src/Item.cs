using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The item object class. Basic use of a item childed from ScriptableObject.
/// </summary>
[Serializable]
public class Item : ScriptableObject
{
    public string itemName;

    public Category category;

    public InstallType installEffectType;

    public string spriteNameSmall;

    public string spriteNameLarge;

    public string spriteNameEffectType;

    public string iconPathSmall;

    public string iconPathLarge;
    
    public string iconPathEffectType;

    public string description;

    public string effectDescriiption;

    public int maxStackable;

    public int minGenerated;

    public int maxGenerated;

	// weight in kg
    public float weight;

	// durability in %
    public float durability;
	
	public float general;

    public AnimationCurve levelCurve;
	
	/// <summary>
	/// Matched to Effect_Value by index, so both lists have to be added to and removed from
	/// together.
	/// </summary>
	public List<Effect> Effect_Type;
	
	public List<float> Effect_Value;

    public bool initialized = false;
	
	//Creation Resource (what it takes to make that item)
	public List<string> CR_Key;
	/// <summary>
	/// Parallel to CR_Key, so the amount for CR_Key[i] is CR_Value[i].
	/// </summary>
	public List<int> CR_Value;

	//Recycle Resource (what you get when that item is recycled)
	public List<string> RC_Key;
	/// <summary>
	/// Parallel to RC_Key, so the amount for RC_Key[i] is RC_Value[i].
	/// </summary>
	public List<int> RC_Value;
	
	public List<string> Tags;

    /**
        * This enumuration hold different types of category is the game
        * The first value (0) is always the Default value, this is used to tell the system that this object is have not been initialize.
        */
    public enum Category
    {
        /// <summary>
        /// Default means the category was never set; new entries should go at the end so saved
        /// numeric values keep their meaning.
        /// </summary>
        Default = 0,
        Wearable = 1,
        Weapon = 2,
        Medic = 3,
        Food = 4,
        Drink = 5,
        Usable  = 6,
        Misc = 7,
        Key = 8,
        Ammo = 9,
        FlashLight = 10,
        Basic_material = 11,
        Parts = 12,
        UsableInstant = 13,
        Log = 14,
        ANY = 15
    }

    /**
    * This enumuration supports some income affect to the character have when this item equip
    */
    public enum Effect
    {
        //Use Consumable
        Thirst,
        Hunger,
        Bleed,
        Stamina,
        HP,
        //Use Unusing
        Energy,
        StunDuration,
        Range,
        ExtraDamage,
        Accuracy,
        RateOfFire,
        EnergyEfficiency,
        EnergyCapacity,
        NumberOfShots,
        AngleOfShots,
        Duration,
        Temperature,
        Shield_Physical,
        Shield_Infection,
        DelayInfection,
        CureInfection,
        CureFracture,
        InfectionImmunization,
        NightVision,
		Adrenalin,
		Perception
    }

    /// <summary>
    /// This enumuration support all install type that is our supported
    /// </summary>
    public enum InstallType
    {
        None,
        StunGun_A,
        StunGun_B,
        StunGun_C,
        LazerRifle_A,
        LazerRifle_B,
        LazerRifle_C,
        PlasmaShotGun_A,
        PlasmaShotGun_B,
        PlasmaShotGun_C,
    }
    
    public void OnEnable()
    {
        
    }

    /// <summary>
    /// This method is used to create a new instance for this lootable item when the object is getting created.
    /// </summary>
    public virtual void Init()
    {
        // The body lives in a private method so that FixData can run the same defaults even when a
        // subclass overrides Init.
        DoInit();
    }

    private void DoInit()
    {
        if(!initialized)
        {
            itemName = "Empty";

            spriteNameSmall = string.Empty;
            spriteNameLarge = string.Empty;

            iconPathSmall = string.Empty;
            iconPathLarge = string.Empty;

            description = "Empty item";

            effectDescriiption = string.Empty;

            maxStackable = 1;

            weight = 1f;

            durability = 100f;
            
            // Set from maxStackable just above, so a new item generates at most one full stack;
            // minGenerated is not touched here and stays as it was.
            maxGenerated = maxStackable;

            // Set before the lists are created, so a later FixData call on this item goes through
            // the null checks rather than starting over.
            initialized = true;
            
            Effect_Type = new List<Effect>();
            Effect_Value = new List<float>();
            Reset_CreationResource();
            Reset_RecycleResource();
            Tags = new List<string>();
        }
    }

    /// <summary>
    /// This method is used to fix item with lack of attributes or habe been changed without update this files.
    /// </summary>
    public void FixData()
    {
        // Check if this item is initialized or not
        // If not the do the DoInit method.
        // Otherwise do the data correction.
        if (!initialized)
        {
            // An item that was never initialized gets every default, which overwrites any name,
            // weight or icon it already holds.
            DoInit();
            return;
        }
		
		// Saved items can load with these lists null; filling them in keeps GetEffectIndex, AddTag
		// and RemoveTag from throwing.
		if(Effect_Type == null)
			Effect_Type = new List<Effect>();
			
		if(Effect_Value == null)
			Effect_Value = new List<float>();
			
		
		if(Tags == null)
			Tags = new List<string>();
			
		if(levelCurve == null)
			levelCurve = new AnimationCurve();
    }
	
	/// <summary>
    /// This method is used to reset the item's Creation Resource
    /// </summary>
	public void Reset_CreationResource()
	{
		CR_Key = new List<string>();
		CR_Value = new List<int>();
	}
	
	/// <summary>
    /// This method is used to clear the item's Recycle Resource
    /// </summary>
	public void Reset_RecycleResource()
	{
		RC_Key = new List<string>();
		RC_Value = new List<int>();
	}

    /// <summary>
    /// This method is used to clear the items' effect
    /// </summary>
	public void Reset_Effects()
	{
		Effect_Type = new List<Effect>();
		Effect_Value = new List<float>();
	}


    /// <summary>
    /// This method is used to handle any result when the item get double clicked
    /// </summary>
    /// <param name="control">The item control the item is attach on</param>
    public virtual void HandleDoubleClick(ItemCtrl control)
    {
        // Food, drink and medicine are consumed: each listed effect runs over the item's Duration.
        if (category != Category.Food && category != Category.Drink && category != Category.Medic)
            return;

        foreach (Effect e in Effect_Type)
        {
            if (e != Effect.Duration)
                GameManager.playerInfo_Cache.stats.AddEffect(this, e);
        }

        control.itemInfo.count--;
    }
	public virtual void LeftPlayerInventory(ItemContainer container) {}
	
	//This method is there to override whenever the item is getting equiped
	public virtual void HandleEquip(ItemContainer container)
	{
		
	}
	
	//This method is there to override whenever the item is getting UNequiped
	public virtual void HandleUnEquip(ItemContainer container)
	{
		
	}
	
	/// <summary>
    /// This method help item seek an effect in it.
    /// </summary>
    /// <param name="e">The effect we need to get the index</param>
    public int GetEffectIndex(Effect e)
    {
        // Gives the first match only, so if one effect is listed twice the later value is never
        // found.
        for (int i = 0; i < Effect_Type.Count; i++)
        {
            if (e == Effect_Type[i])
                return i;
        }

        // -1 means the effect is absent; check for it before indexing Effect_Value.
        return -1;
    }
	
	/// <summary>
	/// Add a tag to this item. Only add the target tag once.
	/// </summary>
	/// <param name="tag">Target tag.</param>
	public void AddTag(string tag)
	{
		// The check keeps each tag in the list at most once, so a repeated add leaves it
		// unchanged.
		if(!Tags.Contains(tag))
			Tags.Add(tag);
	}
	
	/// <summary>
	/// Remove a tag for this item. Remove the target tag once.
	/// </summary>
	/// <param name="tag">Target tag.</param>
	public void RemoveTag(string tag)
	{
		// Remove takes only the first match, which is enough because AddTag never stores a
		// duplicate.
		if(Tags.Contains(tag))
			Tags.Remove(tag);
	}
}
