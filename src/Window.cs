/*
 * When the attached Targetable reports a hit, the window turns off its collider, hides its sprite
 * and activates its OffMeshLink, opening a navigation path through it.
 */
using UnityEngine;
using PathologicalGames;

public class Window : MonoBehaviour {

    Targetable targetable;
    OffMeshLink offMeshLink;
    tk2dSprite sprite;

    void OnHit(HitEffectList effects, Target target) {
        collider.enabled = false;
        offMeshLink.activated = true;
        sprite.renderer.enabled = false;
    }

    void Start() {
        targetable = GetComponent<Targetable>();
        targetable.AddOnHitDelegate(OnHit);

        offMeshLink = GetComponent<OffMeshLink>();

        sprite = GetComponent<tk2dSprite>();
    }

    void Update() {
    
    }
}
