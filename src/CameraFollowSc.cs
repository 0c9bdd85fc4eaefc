using System.Collections;
using UnityEngine;

/// <summary>
/// The opening cut-scene's camera: EnemyClose moves it up to the shark (target) over closeTime, stopping closeDistance
/// short of it.
/// </summary>
public class CameraFollowSc : MonoBehaviour
{
    public static CameraFollowSc self;

    public Transform target;
    public float closeDistance = 3f;
    public float closeTime = 1f;

    void Awake()
    {
        self = this;
    }

    IEnumerator EnemyClose()
    {
        Vector3 from = transform.position;
        for (float t = 0; t < closeTime; t += Time.deltaTime)
        {
            Vector3 to = target.position - (target.position - from).normalized * closeDistance;
            transform.position = Vector3.Lerp(from, to, t / closeTime);
            transform.LookAt(target);
            yield return null;
        }
    }
}
