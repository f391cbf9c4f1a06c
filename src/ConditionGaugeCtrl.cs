/*
 * Shows one icon gauge per active status effect in a UIGrid and drains each gauge as its effect's
 * timer advances. AddGauge spawns a prefab at the drop point, adds it to the grid and stores the
 * prefab's fill sprite on the effect itself. UpdateGauge later reaches those sprites through the
 * player's cached effect list, so each effect in that list needs its gauge added first. Reset and
 * RemoveGauge clear gauges and ask the grid to lay out again.
 */
using UnityEngine;

public class ConditionGaugeCtrl: MonoBehaviour
{
    public GameObject effectPrefab;
    public Transform dropPointTransform;

    UIGrid grid;

    // Use this for initialization
    void Start()
    {
        grid = GetComponent<UIGrid>();
    }

    public void Reset()
    {
        // The grid is fetched again here because Reset can run before Start has assigned it.
        grid = GetComponent<UIGrid>();
        Radical.DestroyChildren(grid.transform);
        // Children still listed by the grid are unparented, so the reposition requested below does
        // not lay them out.
        foreach (Transform child in grid.GetChildList())
        {
            child.parent = null;
        }
        grid.repositionNow = true;
    }

    // 상태 효과 추가
    public void AddGauge(Player_Stats_Effect effect)
    {
        Debug.Log("Adding gauge icon : " + effect.effectName);
        GameObject gauge = (GameObject)Instantiate(effectPrefab);
        gauge.transform.position = dropPointTransform.position;
        grid.AddChild(gauge.transform);
        gauge.transform.localScale = Vector3.one;
        // Index 0 is taken as the fill gauge and index 1 as the effect icon, so the prefab must
        // have at least two UISprites in that hierarchy order.
        UISprite[] gaugeSprites = gauge.GetComponentsInChildren<UISprite>();
        // The fill is 1 when the tick is zero and 0 when the tick equals the duration; UpdateGauge
        // repeats the same formula.
        gaugeSprites[0].fillAmount = 1f - effect.currentTimeTick / effect.effectDuration;
        effect.gaugeSprite = gaugeSprites[0];
        // An effect type with no case here keeps whatever icon sprite the prefab already has.
        switch (effect.effectType)
        {
            // 체력 증폭
            case Item.Effect.HP:
                gaugeSprites[1].spriteName = "HP_icon";
                break;
            // 지각력 증폭
            case Item.Effect.Perception:
                gaugeSprites[1].spriteName = "Percption_icon";
                break;
            // 아드레날린
            case Item.Effect.Adrenalin:
                gaugeSprites[1].spriteName = "Adrenalin_icon";
                break;
            // 갈증
            case Item.Effect.Thirst:
                gaugeSprites[1].spriteName = "Drink_icon";
                break;
            // 배고픔
            case Item.Effect.Hunger:
                gaugeSprites[1].spriteName = "Food_icon";
                break;
            // 감염 지연
            case Item.Effect.DelayInfection:
                gaugeSprites[1].spriteName = "Inhibiter_icon";
                break;
            // 면역 증가
            case Item.Effect.InfectionImmunization:
                gaugeSprites[1].spriteName = "Immune_icon";
                break;
            // 출혈 감소
            case Item.Effect.Bleed:
                gaugeSprites[1].spriteName = "Hemostasis_icon";
                break;
        }
    }

    public void UpdateGauge()
    {
        foreach (Player_Stats_Effect effect in GameManager.playerInfo_Cache.stats.effects)
        {
            effect.gaugeSprite.fillAmount = 1f - effect.currentTimeTick / effect.effectDuration;
        }
    }

    public void RemoveGauge(Transform t)
    {
        // Destroy takes effect only at the end of the frame, so the transform is unparented at
        // once so that the grid's reposition skips it.
        Destroy(t.gameObject);
        t.parent = null;
        grid.repositionNow = true;
    }
}
