/*
 * Skill settings keyed by an item ID, whose duration and cooldown grow with the item's level. The
 * item is looked up once and cached. Duration reads the item's level itself, while GetCDTime is
 * given a level. Both use a comma-separated list of per-level increments, each either a flat
 * number or a percentage.
 */
using UnityEngine;

/// <summary>
/// 技能类
/// </summary>
[System.Serializable]
public class Skill
{
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skillID=1;

    private Item skillItem;
    /// <summary>
    /// 道具
    /// </summary>
    public Item SkillItem
    {
        get
        {
            // The first read loads the item from ItemManager.instance by itemID and keeps it, so
            // changing itemID afterwards does not reload it.
            if (skillItem == null) {
                skillItem = ItemManager.instance.GetItem(itemID);
            }
            return skillItem;
        }
    }

    /// <summary>
    /// 道具ID
    /// </summary>
    public int itemID=1;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string name {
        get {
            return SkillItem.name;
        }
    }
    /// <summary>
    /// 效果持续时间属性（时间属性：按时间计算；距离属性：按距离计算）
    /// </summary>
    public int durationType=1;
    /// <summary>
    /// 道具效果持续时间
    /// </summary>
    public float Duration{
        get{
            int level = SkillItem.Level;
            // Level N uses entry N-1, so level 1 takes the first entry. With the defaults, level 2
            // gives "3", and the result is 10 + 3 = 13.
            string[] duArr=durationLvlAdd.Split(',');
            string du=duArr[level-1];
            // An entry such as "20%" scales the base instead of adding to it: 10 * (1 + 20 * 0.01)
            // = 12.
            if (du.IndexOf("%")>0)
            {
                return duration*(1+float.Parse(du.Substring(0,du.IndexOf("%")))*0.01f);
            }
            else
            {
                return duration+float.Parse(du);
            }
        }
    }

    /// <summary>
    /// 道具持续时间
    /// </summary>
    public float duration=10;

    /// <summary>
    /// 效果持续时间随等级增益比例
    /// </summary>
    public string durationLvlAdd="2,3,5,6";
    /// <summary>
    /// 效果持续冷却时间(s)-道具的冷却时间
    /// </summary>
    public float cdTime=10;
    /// <summary>
    /// 冷却时间随技能等级增益比例
    /// </summary>
    public string cdTimeLvlAdd="-2,-3,-5,-6";

    public float GetCDTime(int level)
    {
        try {
            string[] cdArr=cdTimeLvlAdd.Split(',');
            // With the defaults, level 1 gives "-2", so the cooldown is 10 - 2 = 8.
            string cd=cdArr[level-1];
            if (cd.IndexOf("%")>0)
            {
                return cdTime*(1+float.Parse(cd.Substring(0,cd.IndexOf("%")))*0.01f);
            }
            return cdTime+float.Parse(cd);
        }
        catch(System.Exception ex)
        {
            // A level outside the list, or an entry that does not parse, is logged and gives a
            // cooldown of 0.
            HowinLog.Warning(ex.Message);
            return 0;
        }
        
    }
}
