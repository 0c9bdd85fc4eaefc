using UnityEngine;

/// <summary>
/// A bullet of the player's gun (BulletManager): it flies from where it was shot at its speed, either to a target's
/// collider, whose enemy it hurts on arrival (on a bent homing path when it traces a curve), or along a direction for
/// its range (-1: no limit), hurting the first shootable enemy it passes through; then its hit effect plays and its flight is
/// over, which a chain hops on from and the manager takes it back for. A spread gun's pellet that hits ends its volley.
/// </summary>
public class Bullet : MonoBehaviour
{
    public GunShootType shootType;
    public float speed = 150f;
    public GameObject hitEffect;
    // A targeted flight takes a bent homing path.
    public bool isCurveTracing;
    public CurveTracingBullet curveTracing = new CurveTracingBullet();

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
        if (isCurveTracing && target != null)
            curveTracing.Initalize(transform.position, target.bounds.center, speed);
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
        if (target != null && isCurveTracing)
        {
            transform.position = curveTracing.UpateBulletTarget(target.bounds.center, Time.deltaTime);
            if (curveTracing.CheckPathOver())
                Reach();
            return isFlyEnd;
        }
        if (target != null)
        {
            Vector3 to = target.bounds.center - transform.position;
            direction = to.normalized;
            if (to.magnitude <= step)
            {
                transform.position = target.bounds.center;
                Reach();
                return true;
            }
        }
        else if (Sweep(range >= 0 ? Mathf.Min(step, range - flown) : step))
            return true;
        transform.position += direction * step;
        flown += step;
        if (range >= 0 && flown >= range)
        {
            HowinLog.Log("Bullet: ends at " + transform.position);
            PlayHitEffect();
        }
        return isFlyEnd;
    }

    // At the target: its enemy is hurt.
    void Reach()
    {
        EnemyBase enemy = target.GetComponentInParent<EnemyBase>();
        if (enemy != null)
            HitEnemy(enemy);
        else
            Hit();
    }

    // What a flight along a direction passes on this step: the first shootable enemy on the gun's list of those on
    // screen is hurt, or the first river fish may be caught; the flight ends there.
    bool Sweep(float step)
    {
        foreach (RaycastHit hit in Physics.RaycastAll(transform.position, direction, step))
        {
            EnemyBase enemy = hit.collider.GetComponentInParent<EnemyBase>();
            FishTrigger fish = hit.collider.GetComponent<FishTrigger>();
            if (enemy != null && BulletManager.instance != null && BulletManager.instance.enemyList.Contains(enemy.gameObject) && enemy.CanShoot())
            {
                transform.position = hit.point;
                HitEnemy(enemy);
                return true;
            }
            if (fish != null)
            {
                transform.position = hit.point;
                fish.Shot(this);
                return true;
            }
        }
        return false;
    }

    void HitEnemy(EnemyBase enemy)
    {
        HowinLog.Log("Bullet: hits " + enemy.name + " at " + transform.position + ", shot as " + name);
        enemy.OnHurt();
        Hit();
    }

    /// <summary>
    /// The bullet hit something: its flight ends there, and a spread gun's whole volley with it.
    /// </summary>
    public void Hit()
    {
        if (BulletManager.instance != null && BulletManager.instance.CheckScatteredBulletType())
            BulletManager.instance.DestroyScatteredBullet(this);
        PlayHitEffect();
    }

    public void PlayHitEffect()
    {
        isFlyEnd = isEffectHit = true;
        if (hitEffect)
            hitEffect.SetActive(true);
    }
}
