/*
 * Destroys each obstacle entering this trigger if its parent ObstacleComponent passes
 * CheckPlayerHurt; no level progress is counted.
 */
using UnityEngine;

public class CleanObstacleShipEatTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Obstacle"))
        {
            ObstacleComponent obs = col.GetComponentInParent<ObstacleComponent>();
            if(obs != null && obs.CheckPlayerHurt())
            {
                obs.OnDestroy();
            }
        }
    }
}
