/*
 * A short-lived projectile flies straight along the facing it had when enabled and destroys itself
 * after lifeTime seconds. It also destroys any obstacle it touches that passes CheckPlayerHurt,
 * and adds level progress when that obstacle is the current level target.
 */
using UnityEngine;

public class CleanObstacleItem : MonoBehaviour
{
    public float speed = 20f;
    public float lifeTime = 1f;

    private Transform tr;
    private Vector3 moveDir;
    float time;

    void OnEnable()
    {
        tr = this.transform;
        // Captured once, so rotating the object later does not bend its path.
        moveDir = tr.forward.normalized;
        time = 0;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > lifeTime)
        {
            Destroy(gameObject);
        }
        else
        {
            // The forward direction captured on enable is a world direction.
            tr.Translate(moveDir * Time.deltaTime * speed, Space.World);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Obstacle"))
        {
            ObstacleComponent obs = col.GetComponentInParent<ObstacleComponent>();
            if(obs != null && obs.CheckPlayerHurt())
            {
                obs.OnDestroy();

                if(GameControl.instance.isLevelMode 
                    && LevelModelManager.Instance.CompareTarget(LevelType.GetObstacle, obs.obstacleID))
                {
                    LevelModelManager.Instance.AddLevelTargetProgress(1);
                }
            }
        }
    }
}
