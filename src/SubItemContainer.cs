/*
 * Holds one weapon-part slot of an ItemContainer: a path under Unity_Asset_Files, a count, and the
 * Item loaded from that path. Load and InitEmpty fetch the asset from Resources and call
 * item.Init. ToItemContainer builds a standalone ItemContainer with empty parts that carries this
 * entry's item, path and count.
 */
using UnityEngine;
using System;


[Serializable]
public class SubItemContainer {

    [DoNotSerialize]
    public Item item;


    public string assetPath;

    public int count;

    public SubItemContainer() {
        
    }

    public void Load() {
        item = Resources.Load("Unity_Asset_Files/" + assetPath) as Item;
        if( item == null ) {
            Debug.LogError(assetPath);
        }
        item.Init();
    }

    /// <summary>
    /// Sets the "Default/Empty" path with count 0 and loads that asset.
    /// </summary>
    public void InitEmpty() {
        assetPath = "Default/Empty";
        item = Resources.Load("Unity_Asset_Files/" + assetPath) as Item;
        count = 0;
        if( item == null ) {
            Debug.LogError(assetPath);
        }
        item.Init();
    }

    public void Copy(SubItemContainer source) {
        this.item = source.item;
        this.assetPath = source.assetPath;
        this.count = source.count;
    }

    public ItemContainer ToItemContainer() {
        ItemContainer container = new ItemContainer();
        // InitEmpty gives the new container its three empty part entries first. Copy then
        // overwrites only item, path and count.
        container.InitEmpty();

        container.Copy(this);

        return container;
    }

    public void Copy(ItemContainer source) {
        this.item = source.item;
        this.assetPath = source.assetPath;
        this.count = source.count;
    }

    public void InitWorldDrop() {
        
    }
    
    public void SetItem(Item i) {
        item = i;
    }
}
