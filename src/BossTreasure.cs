using UnityEngine;

/// <summary>
/// A beaten boss's treasure chest on the road (AssetManager.getBossTreasure): the player running into it gets the
/// boss's rewards, and the chest opens.
/// </summary>
public class BossTreasure : MonoBehaviour
{
    public Animation openAni;

    BossRewardData[] rewards;

    public void SetBossReward(BossRewardData[] rewards)
    {
        this.rewards = rewards;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (rewards == null || collider.name != "Player" || !collider.CompareTag("Player"))
            return;
        foreach (BossRewardData reward in rewards)
            ItemManager.instance.AddItem(reward.itemId, reward.count);
        rewards = null;
        openAni.Play();
        HowinLog.Log("BossTreasure: opened");
    }
}
