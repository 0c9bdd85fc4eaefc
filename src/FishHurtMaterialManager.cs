/*
 * Maps fish names to a shared hurt material. Instance falls back to finding the object at a fixed
 * hierarchy path when Awake has not run yet. GetHurtMaterial scans the groups in order and returns
 * the first group listing the name, or null if none does.
 */
using UnityEngine;
using System;

/// <summary>
/// Fish hurt material manager.
/// </summary>
public class FishHurtMaterialManager : MonoBehaviour
{

    public FishHurtMaterialInfo[] materialInfo;

    private static FishHurtMaterialManager instance;

    public static FishHurtMaterialManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.Find("FishPrefab/FishHurtMaterialManager").GetComponent<FishHurtMaterialManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Gets the hurt material.
    /// </summary>
    /// <returns>The hurt material.</returns>
    /// <param name="fishName">Fish name.</param>
    public Material GetHurtMaterial(string fishName)
    {
        for (int i = 0; i < materialInfo.Length; i++)
        {
            for (int j = 0; j < materialInfo[i].fishName.Length; j++)
            {
                if (materialInfo[i].fishName[j] == fishName)
                {
                    return materialInfo[i].material;
                }
            }
        }

        return null;
    }


}

/// <summary>
/// One material shared by several fish names; a name listed in two groups resolves to the earlier
/// group.
/// </summary>
[Serializable]
public class FishHurtMaterialInfo
{
    public Material material;
    public string[] fishName;
}
