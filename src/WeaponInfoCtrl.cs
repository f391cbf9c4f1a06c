/*
 * Draws a weapon's stats as six rows, each with a base Progress fill and a ProgressEx fill that
 * shows the stat with installed parts. Init takes the gun's percentages for the first four rows,
 * zeroes rows five and six and every extra fill, then applies each filled part slot. A part's row
 * comes from its first effect type through the parallel lists built in InitEffect. The row chosen
 * for each slot is kept in indexList, so ShowInfo can animate it. Init must run before UpdateInfo,
 * because it sets the item those methods read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponInfoCtrl : MonoBehaviour
{
    /// <summary>
    /// effectType, effectMax and effectUnit are parallel, so one position gives an effect, the
    /// divisor for its value and its unit text. For example, Range at position 3 pairs with 15 and
    /// "m".
    /// </summary>
    private List<Item.Effect> effectType;
    private List<float> effectMax;
    private List<string> effectUnit;

    private List<UIWidget> statsList;

    private List<UISprite> statsIcon;
    private List<UISprite> statsProgress;
    private List<UISprite> statsProgressEx;

    /// <summary>
    /// Stats row last affected by each of the three part slots. It starts as 0, 1, 2 and changes
    /// only when a slot holds a part.
    /// </summary>
    private List<int> indexList;

    private ItemContainer item;

    void Awake()
    {
        InitEffect();
        InitStats();
        indexList = new List<int>();
        for (int ix=0; ix<3; ++ix)
            indexList.Add(ix);
    }

    void InitEffect()
    {
        effectType = new List<Item.Effect>();
        effectType.Add(Item.Effect.ExtraDamage);
        effectType.Add(Item.Effect.Accuracy);
        effectType.Add(Item.Effect.RateOfFire);
        effectType.Add(Item.Effect.Range);
        effectType.Add(Item.Effect.EnergyEfficiency);
        effectType.Add(Item.Effect.EnergyCapacity);
        effectType.Add(Item.Effect.NumberOfShots);
        effectType.Add(Item.Effect.StunDuration);
        effectType.Add(Item.Effect.AngleOfShots);

        effectMax = new List<float>();
        effectMax.Add(100);
        effectMax.Add(100);
        effectMax.Add(100);
        effectMax.Add(15);
        effectMax.Add(100);
        effectMax.Add(100);
        effectMax.Add(100);
        effectMax.Add(5);
        effectMax.Add(100);

        effectUnit = new List<string>();
        effectUnit.Add("%");
        effectUnit.Add("%");
        effectUnit.Add("%");
        effectUnit.Add("m");
        effectUnit.Add("%");
        effectUnit.Add("%");
        effectUnit.Add("%");
        effectUnit.Add(" sec");
        effectUnit.Add("%");
    }

    void InitStats()
    {
        statsList = new List<UIWidget>();
        statsList.Add(transform.Find("Stats1").GetComponent<UIWidget>());
        statsList.Add(transform.Find("Stats2").GetComponent<UIWidget>());
        statsList.Add(transform.Find("Stats3").GetComponent<UIWidget>());
        statsList.Add(transform.Find("Stats4").GetComponent<UIWidget>());
        statsList.Add(transform.Find("Stats5").GetComponent<UIWidget>());
        statsList.Add(transform.Find("Stats6").GetComponent<UIWidget>());

        statsIcon = new List<UISprite>();
        statsIcon.Add(transform.Find("Stats1/Icon").GetComponent<UISprite>());
        statsIcon.Add(transform.Find("Stats2/Icon").GetComponent<UISprite>());
        statsIcon.Add(transform.Find("Stats3/Icon").GetComponent<UISprite>());
        statsIcon.Add(transform.Find("Stats4/Icon").GetComponent<UISprite>());
        statsIcon.Add(transform.Find("Stats5/Icon").GetComponent<UISprite>());
        statsIcon.Add(transform.Find("Stats6/Icon").GetComponent<UISprite>());

        statsProgress = new List<UISprite>();
        statsProgress.Add(transform.Find("Stats1/Progress").GetComponent<UISprite>());
        statsProgress.Add(transform.Find("Stats2/Progress").GetComponent<UISprite>());
        statsProgress.Add(transform.Find("Stats3/Progress").GetComponent<UISprite>());
        statsProgress.Add(transform.Find("Stats4/Progress").GetComponent<UISprite>());
        statsProgress.Add(transform.Find("Stats5/Progress").GetComponent<UISprite>());
        statsProgress.Add(transform.Find("Stats6/Progress").GetComponent<UISprite>());

        statsProgressEx = new List<UISprite>();
        statsProgressEx.Add(transform.Find("Stats1/ProgressEx").GetComponent<UISprite>());
        statsProgressEx.Add(transform.Find("Stats2/ProgressEx").GetComponent<UISprite>());
        statsProgressEx.Add(transform.Find("Stats3/ProgressEx").GetComponent<UISprite>());
        statsProgressEx.Add(transform.Find("Stats4/ProgressEx").GetComponent<UISprite>());
        statsProgressEx.Add(transform.Find("Stats5/ProgressEx").GetComponent<UISprite>());
        statsProgressEx.Add(transform.Find("Stats6/ProgressEx").GetComponent<UISprite>());
    }

    public void Init(ItemContainer item)
    {
        this.item = item;
        Item_GunWeapon gun = item.item as Item_GunWeapon;

        statsProgress[0].fillAmount = gun.gun.GetPercentage_Damage();
        statsProgress[1].fillAmount = gun.gun.GetPercentage_Critical();
        statsProgress[2].fillAmount = gun.gun.GetPercentage_RateOfFire();
        statsProgress[3].fillAmount = gun.gun.GetPercentage_Range();
        statsProgress[4].fillAmount = 0.00f;
        statsProgress[5].fillAmount = 0.00f;

        foreach(UISprite sprite in statsProgressEx)
        {
            sprite.fillAmount = 0.00f;
        }

        for (int ix=0; ix<3; ++ix)
        {
            UpdateInfo(item.itemContainerSub[ix]);
        }
    }

    public void UpdateInfo(SubItemContainer item)
    {
        // Empty slots change nothing. The argument must be one of the current item's
        // sub-containers, because IndexOf on that list gives its slot.
        if (item.count == 0) return;

        int itemIndex = this.item.itemContainerSub.IndexOf(item);
        indexList[itemIndex] = GetIndex(item.item);
        UpdateInfo(item.item);
    }

    void UpdateInfo(Item item)
    {
        // Positions 6 to 8 fold onto rows 3 to 5, e.g. StunDuration at position 7 uses row 4, so
        // nine effects share six rows.
        int effectIndex = effectType.IndexOf(item.Effect_Type[0]);
        int index = effectIndex;
        if (index > 5) index -= 3;
        // The extra fill restarts from the base fill, so a second part on the same row replaces
        // the first part's increase.
        statsProgressEx[index].fillAmount = statsProgress[index].fillAmount;
        switch(item.Effect_Type[0])
        {
            // StunDuration, Range and Accuracy add a flat share of their maximum, e.g. Range 3
            // adds 3 / 15 = 0.2. Other effects scale the fill, e.g. base 0.5 with value 20 of 100
            // becomes 0.5 + 0.5 × 0.2 = 0.6.
            case Item.Effect.StunDuration:
                statsProgressEx[index].fillAmount += item.Effect_Value[0] / effectMax[effectIndex];
                break;
            case Item.Effect.Range:
            case Item.Effect.Accuracy:
                statsProgressEx[index].fillAmount += item.Effect_Value[0] / effectMax[effectIndex];
                break;
            default:
                statsProgressEx[index].fillAmount += statsProgressEx[index].fillAmount * (item.Effect_Value[0] / effectMax[effectIndex]);
                break;
        }
    }

    public void ShowInfo(int index)
    {
        // Slot 0 uses ShowStats1, slot 1 uses ShowStats2 and so on. Separate names let one slot's
        // animation restart without stopping another's. Both the base bar and the extra bar of the
        // slot's row are replayed.
        string coroutineName = "ShowStats" + (index+1).ToString();
        StopCoroutine(coroutineName);
        StartCoroutine(coroutineName, statsProgress[indexList[index]]);
        StartCoroutine(coroutineName, statsProgressEx[indexList[index]]);
    }

    IEnumerator ShowStats1(UISprite progress)
    {
        // The current fill becomes the target, and the bar regrows from 0 at a rate that would
        // reach 1 in 1.5 seconds, stopping exactly at the target. A target of 0.3 is reached after
        // about 0.45 seconds; a target of 0 is reached on the first frame.
        float maxProgress = progress.fillAmount;
        float statsProgressTime = 0f;
        float statsProgress = 0f;
        float statsCompleteTime = 1.5f;

        while (statsProgressTime <= statsCompleteTime)
        {
            statsProgressTime += Time.deltaTime;
            statsProgress = statsProgressTime / statsCompleteTime;
            progress.fillAmount = statsProgress;
            if (progress.fillAmount >= maxProgress)
            {
                progress.fillAmount = maxProgress;
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator ShowStats2(UISprite progress)
    {
        // Same animation as ShowStats1, under its own name for the second slot.
        float maxProgress = progress.fillAmount;
        float statsProgressTime = 0f;
        float statsProgress = 0f;
        float statsCompleteTime = 1.5f;

        while (statsProgressTime <= statsCompleteTime)
        {
            statsProgressTime += Time.deltaTime;
            statsProgress = statsProgressTime / statsCompleteTime;
            progress.fillAmount = statsProgress;
            if (progress.fillAmount >= maxProgress)
            {
                progress.fillAmount = maxProgress;
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator ShowStats3(UISprite progress)
    {
        // Same animation as ShowStats1, under its own name for the third slot.
        float maxProgress = progress.fillAmount;
        float statsProgressTime = 0f;
        float statsProgress = 0f;
        float statsCompleteTime = 1.5f;

        while (statsProgressTime <= statsCompleteTime)
        {
            statsProgressTime += Time.deltaTime;
            statsProgress = statsProgressTime / statsCompleteTime;
            progress.fillAmount = statsProgress;
            if (progress.fillAmount >= maxProgress)
            {
                progress.fillAmount = maxProgress;
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public string GetEffect(Item item)
    {
        int index = effectType.IndexOf(item.Effect_Type[0]);
        // Value followed by its effect's unit, e.g. Range 3 gives "3m". Only the first effect is
        // used.
        string effect = item.Effect_Value[0].ToString() + effectUnit[index];
        return effect;
    }

    public int GetIndex(Item item)
    {
        int index = effectType.IndexOf(item.Effect_Type[0]);
        // Same folding as UpdateInfo: positions above 5 lose 3, giving a row from 0 to 5.
        if (index > 5) index -= 3;
        return index;
    }
}
