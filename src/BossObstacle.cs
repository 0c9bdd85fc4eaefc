using UnityEngine;

/// <summary>
/// A boss obstacle of an obstacle plan, saved and restored whole through its record (BossData). It has no setting that
/// the game reads yet: the bosses of a plan come from its enemy spawn points (EnemyControl).
/// </summary>
public class BossObstacle : MonoBehaviour
{
    public BossData GetData()
    {
        return new BossData();
    }

    public void SetData(BossData data)
    {
    }
}
