/*
 * On Awake, static-batches the meshes under this GameObject using Unity's StaticBatchingUtility.
 */
using UnityEngine;

public class StaticBatchingChildrens : MonoBehaviour
{
    private bool isBatched = false;
    private void Awake()
    {
        if (isBatched)
        {
            return;
        }
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
