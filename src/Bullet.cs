using UnityEngine;

/// <summary>
/// A bullet of the player's gun (BulletManager): it flies from where it was shot at its speed, either to a target's
/// collider, whose enemy it hurts on arrival, or along a direction for its range (-1: no limit); then its hit effect
/// plays and its flight is over, which a chain hops on from and the manager takes it back for.
/// </summary>
public class Bullet : MonoBehaviour
{
    public GunShootType shootType;
    public float speed = 150f;
    public GameObject hitEffect;

    // The flight is over, and its hit effect has played.
    [HideInInspector]
    public bool isFlyEnd;
    [HideInInspector]
    public bool isEffectHit;

    Collider target;
    Vector3 direction;
    float range;
    float flown;

    public void SetForwardTarget(Collider target, float distance = -1)
    {
        this.target = target;
        Fly(transform.forward, distance);
    }

    public void SetForwardDirection(Vector3 direction, float distance)
    {
        target = null;
        Fly(direction, distance);
    }

    void Fly(Vector3 direction, float distance)
    {
        this.direction = direction;
        range = distance;
        flown = 0;
        isFlyEnd = isEffectHit = false;
        if (hitEffect)
            hitEffect.SetActive(false);
    }

    /// <summary>
    /// A frame of the flight; true once it is over.
    /// </summary>
    public bool Logic()
    {
        if (isFlyEnd)
            return true;
        float step = speed * Time.deltaTime;
        if (target != null)
        {
            Vector3 to = target.bounds.center - transform.position;
            direction = to.normalized;
            if (to.magnitude <= step)
            {
                transform.position = target.bounds.center;
                EnemyBase enemy = target.GetComponentInParent<EnemyBase>();
                if (enemy != null)
                    enemy.OnHurt();
                PlayHitEffect();
                return true;
            }
        }
        transform.position += direction * step;
        flown += step;
        if (range >= 0 && flown >= range)
            PlayHitEffect();
        return isFlyEnd;
    }

    public void PlayHitEffect()
    {
        isFlyEnd = isEffectHit = true;
        if (hitEffect)
            hitEffect.SetActive(true);
    }
}
