using UnityEngine;

/// <summary>
/// A rabbit of the rabbit skill (SkillRabbitManager): it runs at its enemy and hurts it on reaching it, or runs off
/// along its way for its distance; then it is gone.
/// </summary>
public class SkillRabbit : MonoBehaviour
{
    public float speed = 40f;

    EnemyBase target;
    Collider targetCollider;
    Vector3 direction;
    float distance;
    float run;

    public void Init(Vector3 dir, float distance)
    {
        target = null;
        direction = dir.normalized;
        this.distance = distance;
        run = 0;
    }

    public void Init(EnemyBase target)
    {
        this.target = target;
        targetCollider = target.GetComponentInChildren<Collider>();
        run = 0;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        float step = speed * Time.deltaTime;
        if (target != null)
        {
            if (!target.gameObject.activeInHierarchy)
            {
                Destroy(gameObject);
                return;
            }
            Vector3 to = (targetCollider != null ? targetCollider.bounds.center : target.transform.position) - transform.position;
            if (to.magnitude <= step)
            {
                HowinLog.Log("SkillRabbit: hits " + target.name);
                target.OnHurt();
                Destroy(gameObject);
                return;
            }
            direction = to.normalized;
        }
        transform.rotation = Quaternion.LookRotation(direction);
        transform.position += direction * step;
        run += step;
        if (target == null && run >= distance)
            Destroy(gameObject);
    }
}
