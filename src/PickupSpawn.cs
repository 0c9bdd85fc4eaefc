using UnityEngine;

/// <summary>
/// A pickup of the road (a coin: so many of an item), taken from SpawnManager: the player collects it by running into it,
/// or, when it flies (an enemy's drop), it flies to its target (the player when none is given) and is collected there.
/// Collected, it adds its items and goes back to the pool.
/// </summary>
public class PickupSpawn : MonoBehaviour
{
    public int itemId = (int)ItemIDCustom.CoinID;
    public int count = 1;
    public float flySpeed = 40f;
    public CoinFlyEffect coinFlyEffect;
    // Laid by a skill (a music note), not by the road.
    public bool isSkill;

    bool isFly;
    Transform target;

    public void Init(bool isFly, Transform target = null)
    {
        this.isFly = isFly;
        this.target = target;
    }

    void Update()
    {
        if (!isFly || Master.GameState != GameState.Running)
            return;
        Transform to = target != null ? target : PlayerControl.Instance.trans;
        Vector3 gap = to.position + Vector3.up - transform.position;
        if (gap.magnitude <= flySpeed * Time.deltaTime)
            Collect();
        else
            transform.position += gap.normalized * flySpeed * Time.deltaTime;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Player" && collider.CompareTag("Player"))
            Collect();
    }

    void Collect()
    {
        isFly = false;
        ItemManager.instance.AddItem(itemId, count);
        HowinLog.Log("PickupSpawn: " + name + " taken, item " + itemId + " now " + ItemManager.instance.GetItem(itemId).Count);
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
    }
}
