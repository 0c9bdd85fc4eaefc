using UnityEngine;

/// <summary>
/// A minion obstacle of an obstacle plan, saved and restored whole through its record (PlebData). It has no setting that
/// the game reads yet: the minions of a plan come from its enemy spawn points (EnemyControl).
/// </summary>
public class PlebObstacle : MonoBehaviour
{
    public PlebData GetData()
    {
        return new PlebData();
    }

    public void SetData(PlebData data)
    {
    }
}
