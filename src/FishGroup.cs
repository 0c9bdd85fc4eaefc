/*
 * Defines the XML data tree for fish layouts: a road holds level groups, each level group holds
 * arrays of species controls, and each control holds FishSpeciesData entries. FishGroup builds a
 * child FishLevelGroup for each level entry when importing, and reads the children back in the
 * same order when exporting. Files are named per road and read through XMLReader, from the editor
 * folder while editing and from a data path in play mode. Show and hide calls pick level groups by
 * obstacleId.
 */
using System;
using HowinInspector;
using UnityEngine;
using System.Xml.Serialization;

#region FishGroupData
/// <summary>
/// 数据结构展示的表主要看这个部分
/// </summary>
public class FishGroupData
{
    /// <summary>
    /// Filled from the parent object's name on export, and it is the key that GetCurrentGroupIndex
    /// searches on.
    /// </summary>
    public string roadName;
    public FishLevelGroupData[] fishLevelGroupArray;
}

public class FishLevelGroupData
{
    /// <summary>
    /// This is the key that ShowFishLevelGroup and HideFishLevelGroup compare against for each
    /// child.
    /// </summary>
    public int obstacleId;
    public string name;
    public FishSpeciesControlArrayData[] fishSpeciesControlArrayList;
}

public class FishSpeciesControlArrayData
{
    public string name;
    public float[] localPosition;
    public float[] localRotation;
    public FishSpeciesControlData[] fishSpeciesControlArray;
}

public class FishSpeciesControlData
{
    public string name;
    public FishSpeciesData[] fishSpeciesData;
    public float[] localPosition;
    public float[] localRotation;
    public float showTime;
}

[Serializable]
public class FishSpeciesData
{
    //鱼文本的展示 会受到NGUI寄生的影响
    [HowinInspectorTag("鱼")] 
    [HowinInspectorLabel("鱼ID")] 
    public int fishId;

    public int[] fishIds;

    [HowinInspectorLabel("概率")] 
    public int probability;

    [HowinInspectorLabel("路径点偏移")] 
    public Vector3 posGap;

    [HowinInspectorLabel("路径点时间偏移")] 
    public float timeGap;

    [HowinInspectorLabel("延迟时间最小")] 
    public float delayTimeMin;

    [HowinInspectorLabel("延迟时间最大")] 
    public float delayTimeMax;

    [HowinInspectorLabel("曲线移动速度")] 
    public float curveSpeed;

    [HowinInspectorLabel("逃离的最近点点")] 
    public Vector3 leaveMin;

    [HowinInspectorLabel("逃离的最远点点")] 
    public Vector3 leaveMax;

    [HowinInspectorTag("进入")]
    [HowinInspectorLabel("路径控制器序号")] 
    public int splineInd = 0;

    [HowinInspectorLabel("开始运动距离")] 
    public float runDistanc = 100f;

    [HowinInspectorLabel("开始逃离距离")] 
    [HowinInspectorTag("逃离")]
    public float leaveDistanc = 20f;

    [HowinInspectorLabel("逃离掉头最小时间")] 
    public float leaveRotTimeMin = 0.2f;

    [HowinInspectorLabel("逃离掉头最大时间")] 
    public float leaveRotTimeMax = 0.6f;

    [HowinInspectorLabel("逃离行走最小时间")] 
    public float leaveDisTimeMin = 0.4f;

    [HowinInspectorLabel("逃离行走最大时间")] 
    public float leaveDisTimeMax = 0.8f;

    [HowinInspectorLabel("逃离方向随机")] 
    public bool leaveDir=true;

}
#endregion
#region FishGroup
//该类没有继承hwindowEditor的原因是 FishGroup和FishLevelGroup 都是FishObstacle的孩子 但是FishGroup是
//FishLevelGropu的父亲 由此产生冲突
public class FishGroup : MonoBehaviour
{
    /// <summary>
    /// New level groups are added as children, and child order is the order they export in.
    /// </summary>
    public FishLevelGroup AddEmpty(bool isActive)
    {
        GameObject go = new GameObject();
        go.transform.parent = transform;
        // Activation is set before the component is added, so an import with isActive false builds
        // the whole tree hidden.
        go.SetActive(isActive);
        return go.AddComponent<FishLevelGroup>();
    }

    #region Editor to FishGroupData
    /// <summary>
    /// Used only by the editor-mode reader; play mode builds its path from "data/", which is this
    /// folder seen from under Resources.
    /// </summary>
    static string dir = "Assets/Resources/data";
    /// <summary>
    /// The "$" is the placeholder that GetFileName replaces with the road suffix.
    /// </summary>
    static string fileName = "FishGroupData_$.xml";

    //为了Import可以在编辑器和运行时都能使用 把dir设置为可变的

    public void ImportGroupData(string roadName)
    {
        // Removes children one at a time from index 0 so the loop ends when none are left.
        while (transform.childCount > 0)
        {
            DestroyImmediate(transform.GetChild(0).gameObject);
        }
        // If the import gives null, the group is left with no children, because they were already
        // destroyed above.
        FishGroupData data = ImportXMLDataInEditorMode(roadName);
        if (data != null)
        {
            SetFishGroupData(data, true);
        }
    }

    public void ExportGroupData(string roadName)
    {
        // The file is picked by roadName, but the road name written inside comes from the parent
        // object's name through GetFishGroupData.
        XMLReader<FishGroupData> xmlReader = new XMLReader<FishGroupData>(dir, GetFileName(roadName));
        xmlReader.ExportXMLDataInEditorMode(GetFishGroupData());
    }

    private FishGroupData ImportXMLDataInEditorMode(string roadName)
    {
        //可以代表一个Folder的数据
        XMLReader<FishGroupData> xmlReader = new XMLReader<FishGroupData>(dir, GetFileName(roadName));
        return xmlReader.ImportXMLDataInEditorMode();
    }
    
    /// <summary>
    /// Static, so it can load a road's data at runtime without a FishGroup in the scene.
    /// </summary>
    public static FishGroupData ImportXMLDataInPlayingMode(string roadName)
    {
        //dir 是可变的
        return XMLReader<FishGroupData>.ImportXMLDataInPlayingMode("data/" +GetFileName(roadName));
    }

    public void SetFishGroupData(FishGroupData data,bool isActive)
    {
        // A null or empty level array leaves the group with no children.
        if (data.fishLevelGroupArray != null && data.fishLevelGroupArray.Length > 0)
        {
            // Entries become children in array order, so a later export writes them back in the
            // same order.
            for (int i = 0; i < data.fishLevelGroupArray.Length; i++)
            {
                FishLevelGroup fishLevelGroup=AddEmpty(isActive);
                fishLevelGroup.SetFishLevelGroupData(data.fishLevelGroupArray[i]);
            }
        }
    }

    public FishGroupData GetFishGroupData()
    {
        //这块不需要读取 所以不受寄生影响
        FishGroupData result=new FishGroupData();
        // Needs a parent; the parent name is saved as the road name.
        result.roadName = transform.parent.name;
        int childCount=transform.childCount;
        if (childCount>0)
        {
            // With no children the array stays null, and SetFishGroupData treats null as empty
            // when it is imported again.
            result.fishLevelGroupArray=new FishLevelGroupData[childCount];
            for (int i = 0; i < childCount; i++)
            {
                // Every child must carry a FishLevelGroup, or this throws.
                FishLevelGroup fishLevelGroup=transform.GetChild(i).GetComponent<FishLevelGroup>();
                result.fishLevelGroupArray[i]=fishLevelGroup.GetFishLevelGroupData();
            }    
        }
        return result; 
    }

    /// <summary>
    /// Returns the index of the first entry with the same road name, or -1 when absent or the list
    /// is empty.
    /// </summary>
    public int GetCurrentGroupIndex(FishGroupData[] list,FishGroupData data)
    {
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Uses exact string equality, and the first match wins when road names repeat.
                if (list[i].roadName == data.roadName)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public int GetCurrentGroupIndex(FishGroupData[] list, string roadName)
    {
        if (list != null && list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Same search as the overload above, but it takes the road name directly instead
                // of reading it from a data object.
                if (list[i].roadName == roadName)
                {
                    return i;
                }
            }
        }
        return -1;
    }
    #endregion

    #region Show Or Hide
    /// <summary>
    /// 场景中只显示一个fishLevelGroup， 隐藏其他的fishLevelGroup
    /// </summary>
    /// <param name="level"></param>
    /// <param name="obstacleId"></param>
    public void ShowFishLevelGroup(int level,int obstacleId)
    {
        // Every child must carry a FishLevelGroup; a child without one makes the obstacleId read
        // throw.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            FishLevelGroup fishLevelGroup = trans.GetComponent<FishLevelGroup>();
            if (fishLevelGroup.obstacleId == obstacleId)
            {
                // Turning the object off and then on puts an already active group through a
                // disable and enable cycle instead of leaving it as it was.
                trans.gameObject.SetActive(false);
                trans.gameObject.SetActive(true);
            }
            else
            {
                trans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only hides the matching group; the others keep their state.
    /// </summary>
    public void HideFishLevelGroup(int obstacleId)
    {
        // Groups that do not match are left in whatever active state they already had.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trans = transform.GetChild(i);
            FishLevelGroup fishLevelGroup = trans.GetComponent<FishLevelGroup>();
            if (fishLevelGroup.obstacleId == obstacleId)
            {
                trans.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region Mics
    /// <summary>
    /// Orders two entries by road name with string.CompareTo; a null roadName on the first argument
    /// throws.
    /// </summary>
    private int Comparison(FishGroupData data1, FishGroupData data2)
    {
        return data1.roadName.CompareTo(data2.roadName);
    }

    /// <summary>
    /// Road_A becomes FishGroupData_A.xml.
    /// </summary>
    private static string GetFileName(string roadName)
    {
        // Every "Road_" in the name is removed, not just a leading one, so "Road_X_Road_Y" gives
        // FishGroupData_X_Y.xml.
        return fileName.Replace("$", roadName.Replace("Road_", ""));
    }
    #endregion
}
#endregion
