/*
 * Holds one inventory slot: an Item asset loaded by path from Resources under Unity_Asset_Files, a
 * stack count, flags, and three SubItemContainer entries for weapon parts. Init, InitEmpty and
 * Empty reset the fields, set up the part entries, then call Load and item.Init. Because Load also
 * loads the part entries, the sub list must already hold three entries first. Copy mirrors another
 * container, including its three part entries, into this one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ItemContainer links the data of <see cref="ItemContainer.item"/> to
/// <see cref="ItemContainer.worldPrefab"/> and holds a stack of that item, counted by <see cref="ItemContainer.count"/>.
/// </summary>
/// <see cref="Item"/>

[Serializable]
public class ItemContainer {

    /// <summary>
    /// Load restores this from assetPath.
    /// </summary>
    [DoNotSerialize]
    public Item item;

    public int count;       // if count = 1, item is single. if count > 1, item is stacked.

    public float value;

    public bool isEquiped;  // true if the item is equiped.

    public bool isLocked;   // true if item won't be moved/transferred/dropped. Just locked.

    public string additionalName;   // custom named item

    /// <summary>
    /// Path relative to Unity_Asset_Files in Resources; "Default/Empty" is the path used for an
    /// empty slot.
    /// </summary>
    public string assetPath;     // Finds asset by this path.

    [DoNotSerialize]
    public GameObject worldPrefab;

    /// <summary>
    /// Expected to hold exactly three entries: LoadSub, EmptySub and Copy index 0 to 2 without
    /// checking the count.
    /// </summary>
    public List<SubItemContainer>   itemContainerSub;  // Item containers for weapon parts



    public ItemContainer() {

    }

    public void Load() {
        // The item is null if the asset is missing or is not an Item; in that case the path is
        // logged.
        item = Resources.Load("Unity_Asset_Files/" + assetPath) as Item;
        if( item == null ) {
            Debug.LogError(assetPath);
        }

        LoadSub();
    }

    public void LoadSub() {
        for( int i = 0; i < 3; ++i ) {
            itemContainerSub[i].Load();
        }
    }

    public void Init(string assetPath, int count) {
        this.assetPath = assetPath;
        this.count = count;

        this.isEquiped = false;
        this.isLocked = false;

        this.worldPrefab = null;
        this.additionalName = string.Empty;

        // Replaces the part list with three fresh empty entries before Load runs, because LoadSub
        // indexes them.
        InitEmptySub();

        Load();
        item.Init();
    }

    public void InitEmpty() {
        assetPath = "Default/Empty";
        count = 0;
        this.isEquiped = false;
        this.isLocked = false;

        this.worldPrefab = null;
        additionalName = string.Empty;

        InitEmptySub();

        Load();
        item.Init();
    }


    /// <summary>
    /// Unlike InitEmpty, this keeps the existing part list and clears its entries in place, so the
    /// list must already hold three entries.
    /// </summary>
    public void Empty() {
        assetPath = "Default/Empty";
        count = 0;
        this.isEquiped = false;
        this.isLocked = false;

        this.worldPrefab = null;
        additionalName = string.Empty;

        EmptySub();

        Load();
        item.Init();
    }

    
    public void InitEmptySub() {
        itemContainerSub = new List<SubItemContainer>();
        for( int i = 0; i < 3; ++i ) {
            itemContainerSub.Add(new SubItemContainer());
        }
        EmptySub();
    }


    public void EmptySub() {
        for( int i = 0; i < 3; ++i ) {
            itemContainerSub[i].InitEmpty();
        }
    }


    /// <summary>
    /// Copies item, count, value, path, prefab and name but not isEquiped or isLocked. Part entries
    /// are copied field by field, so each container keeps its own entry objects.
    /// </summary>
    public void Copy(ItemContainer source) {
        this.item = source.item;
        this.count = source.count;
        this.value = source.value;
        this.assetPath = source.assetPath;
        this.worldPrefab = source.worldPrefab;
        this.additionalName = source.additionalName;
        
        if( itemContainerSub == null ) {
            Debug.LogError("Item sub container is null ! " + assetPath);
        }

        for( int i = 0; i < 3; ++i ) {
            this.itemContainerSub[i].Copy(source.itemContainerSub[i]);
        }
    }

    /// <summary>
    /// Takes only item, path and count from a part entry, leaving flags and this container's own
    /// part list unchanged.
    /// </summary>
    public void Copy(SubItemContainer source) {
        this.item = source.item;
        this.assetPath = source.assetPath;
        this.count = source.count;
    }


    public void InitWorldDrop() {
    }


    public void SetItem(Item i) {
        item = i;
    }

    public void SetCount(int c) {
        count = c;
    }
}
