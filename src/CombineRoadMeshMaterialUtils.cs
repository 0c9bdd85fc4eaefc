/*
 * Context-menu tool that regroups mesh objects under the root. Each descendant that has a mesh,
 * exactly one material and neither a mesh nor a box collider is moved into a group object named
 * after it plus a timestamp. Groups that end up with more than one child get a CombineMeshes
 * component, resolved by type name, and are sent GetChildMaterial. The component then removes
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CombineRoadMeshMaterialUtils : MonoBehaviour
{
    [ContextMenu("重新为道路编排子对象层级")]
    public void resetRoadChilds()
    {
        if (childDic == null) childDic = new Dictionary<string, GameObject>();
        rootTrans = this.transform;
        // The timestamp suffix makes the group names of this run differ from groups left by
        // earlier runs.
        nameTag = DateTime.Now.ToString();
        groupChildrenByName(this.transform);
        addCombineScript();
        UnityEngine.Object.DestroyImmediate(this);
    }

    void addCombineScript()
    {
        foreach (string key in childDic.Keys)
        {
            if (childDic[key].transform.childCount > 1)
            {
                // If Type.GetType cannot resolve the bare name, it returns null and AddComponent
                // fails.
                childDic[key].AddComponent(Type.GetType("CombineMeshes"));
                childDic[key].SendMessage("GetChildMaterial", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    string nameTag = "";
    Dictionary<string, GameObject> childDic;
    private void groupChildrenByName(Transform p)
    {
        // Stops the recursion from entering groups created in this pass, because their names are
        // the dictionary keys.
        if (childDic.ContainsKey(p.name)) return;
        int l = p.childCount;
        // Runs backwards because moving a child out of p shifts the later indices; new groups are
        // added at the end of the root's children, so indices still to be visited stay valid.
        for (int i = l - 1; i >= 0; i--)
        {
            cChild = p.GetChild(i);
            mf = cChild.GetComponent<MeshFilter>();
            if (mf != null && mf.sharedMesh != null)
            {
                mr = cChild.GetComponent<MeshRenderer>();
                // A MeshRenderer must be present on any child whose MeshFilter has a mesh, or
                // reading sharedMaterials throws.
                if (mr.sharedMaterials.Length == 1
                    && mr.GetComponent<MeshCollider>() == null
                    && mr.GetComponent<BoxCollider>() == null)
                {
                    if (!childDic.ContainsKey(cChild.name + "_" + nameTag)
                        && rootTrans.FindChild(cChild.name + "_" + nameTag) == null)
                    {
                        go = new GameObject();
                        go.transform.parent = rootTrans;
                        go.transform.localPosition = Vector3.zero;
                        go.name = cChild.name + "_" + nameTag;
                        childDic.Add(go.name, go);
                        HowinLog.Log("创建新组:" + go.name);
                    }
                    cChild.parent = childDic[cChild.name + "_" + nameTag].transform;
                    HowinLog.Log("把对象'" + cChild.name + "'放进组'"
                        + childDic[cChild.name + "_" + nameTag].transform.name + "'中");
                }
            }
            if (cChild.childCount > 0)
            {
                groupChildrenByName(cChild);
            }
        }
    }
    MeshFilter mf = null;
    MeshRenderer mr = null;
    GameObject go = null;
    Transform rootTrans = null;
    Transform cChild = null;
}
