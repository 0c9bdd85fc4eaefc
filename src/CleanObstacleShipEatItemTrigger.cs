/*
 * Watches for obstacles entering its trigger and keeps only those whose parent ObstacleComponent
 * passes CheckPlayerHurt while a skillControl is assigned; that branch performs no action.
 */
using UnityEngine;

public class CleanObstacleShipEatItemTrigger : MonoBehaviour
{
    [HowinInspectorLabel("人物控制器")]
    public SkillControl skillControl;

    [HowinInspectorLabel("道路位置（1，2，3）")]
    public int roadDir = 0;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Obstacle"))
        {
            ObstacleComponent obs = col.GetComponentInParent<ObstacleComponent>();
            if (obs != null && obs.CheckPlayerHurt())
            {
                if(skillControl != null)
                {
                }
            }
        }
    }
}
