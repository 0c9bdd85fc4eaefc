/*
 * Holds boss data tables set in the inspector and gives access to one shared instance. It also
 * keeps a boss-appearance flag and a list of int-array pairs marked as used. Awake registers the
 * instance, and the Instance getter also finds it in the scene if it is asked for before that.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyAttributeBase
{
    public int level;
    public EnemyHP[] HP;
}

[System.Serializable]
public class EnemyHP
{
    public int enemyID;
    public int HP;
}

public class BossDataManager : MonoBehaviour
{
    public EnemyAttributeBase[] enemyHP;
    public BossThrowData[] throwData;
    public BossCallData[] callData;
    public CommonBossThrowData[] commonThrowData;
    public BossAttackDataList[] attackDataList;
    public BossAttackDataList[] angryDataList;
    public CommonBossThrowList[] commonAttackList;

    private static BossDataManager instance;

    private bool isBossAppear = false;
    private List<int[]> bossUsed= new List<int[]>();

    void Awake()
    {
        instance = this;
    }

    public static BossDataManager Instance
    {
        get
        {
            // Falls back to a lookup at a fixed hierarchy path, and stays null if that object is
            // absent or has no BossDataManager.
            if(instance == null)
            {
                GameObject go = GameObject.Find("Managers/BossDataManager");
                if (null != go)
                {
                    instance = go.GetComponent<BossDataManager>();
                }
            }
            return instance;
        }
    }

    public bool IsBossAppear
    {
        get { return isBossAppear; }
        set { isBossAppear = value; }
    }

    public void AddBossUsed(int[] data)
    {
        bossUsed.Add(data);
    }
    public void RemoveBossUsed(int[] data)
    {
        // List removal matches array references, so only the same array instance passed to
        // AddBossUsed is removed, whereas CheckBossUsed compares the first two values.
        bossUsed.Remove(data);
    }
    public bool CheckBossUsed(int[] data)
    {
        for(int i=0;i<bossUsed.Count;i++)
        {
            if(bossUsed[i][0] == data[0] && bossUsed[i][1] == data[1])
            {
                return true;
            }
        }
        return false;
    }
}
