/*
 * Knocks obstacles that enter this trigger flying along its forward and up directions and, in
 * level mode, counts each one as progress toward an obstacle target.
 */
using UnityEngine;

public class CleanObstacleTrigger : MonoBehaviour
{
    public float duration;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Obstacle"))
        {
            ObstacleComponent obs = col.GetComponentInParent<ObstacleComponent>();
            if (obs != null && obs.CheckPlayerHurt())
            {
                // The CheckHitFly guard stops an obstacle that is already flying from being
                // launched or counted a second time.
                if (!obs.CheckHitFly())
                {
                    obs.OnHitFly(this.transform.forward,this.transform.up);

                    if(GameControl.instance.isLevelMode 
                        && LevelModelManager.Instance.CompareTarget(LevelType.GetObstacle, obs.obstacleID))
                    {
                        LevelModelManager.Instance.AddLevelTargetProgress(1);
                    }
                }
            }
        }
    }
}
