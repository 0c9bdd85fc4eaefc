/*
 * Singleton registry of spline-driven fish. AddFish and RemoveFish maintain the list; entries are
 * dropped only through RemoveFish. The three AllFishLeave overloads call StartAward on the
 * non-null entries: all of them, those of one creation type, or those within a z range of a
 * position. CheckFishEmpty counts destroyed entries too, since they stay in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishGameManager : MonoBehaviour
{
    public static FishGameManager instance;

    private List<FishSplineControl> fishList = new List<FishSplineControl>();

    void Awake()
    {
        instance = this;
    }

    public void AddFish(FishSplineControl fish)
    {
        fishList.Add(fish);
    }

    public void RemoveFish(FishSplineControl fish)
    {
        fishList.Remove(fish);
    }

    public void AllFishLeave(FishCreatType creatType)
    {
        for (int i = 0; i < fishList.Count; i++)
        {
            if (fishList[i] != null)
            {
                if (fishList[i].creatType == creatType)
                {
                    fishList[i].StartAward();
                }
            }
        }
    }

    public bool CheckFishEmpty()
    {
        return fishList.Count == 0;
    }

    public void AllFishLeave()
    {
        for (int i = 0; i < fishList.Count; i++)
        {
            if (fishList[i] != null)
            {
                fishList[i].StartAward();
            }
        }
    }

    /// <summary>
    /// dis小于0时所有鱼离开
    /// </summary>
    public void AllFishLeave(Vector3 pos, float dis)
    {
        for (int i = 0; i < fishList.Count; i++)
        {
            if (fishList[i] != null)
            {
                // A negative dis sends every fish away. With pos.z 100 and dis 140, a fish at z
                // 200 leaves and one at z 250 stays.
                if (dis < 0f || fishList[i].transform.position.z < pos.z + dis)
                {
                    fishList[i].StartAward();
                }
            }
        }
    }
}
