using UnityEngine;

/// <summary>
/// The props' part of the run screen: the skill props (by skill id, SkillManager), the fish props that start a fish
/// bonus round of their kind (鱼群1-3, item ids 3-5, FishRewardType) on the river, and the timer of a prop or round
/// that lasts a while.
/// </summary>
public class GameRunPropUI : MonoBehaviour
{
    public GameRunPropTips m_propTips;

    public void OnClickSkill(int skillID)
    {
        SkillManager.Instance.UseSkill(skillID);
    }

    public void OnClickFish(int rewardType)
    {
        bool started = FishAwardLevelManager.instance.StartAward((FishRewardType)rewardType);
        HowinLog.Log("GameRunPropUI: fish round " + (FishRewardType)rewardType + (started ? " starts" : " cannot start now"));
    }
}
