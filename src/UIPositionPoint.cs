using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// UI定位点表示符
/// </summary>
public class UIPositionPoint : MonoBehaviour 
{
    /// <summary>
    /// The first image is the template that extra nodes are cloned from, so init does nothing while
    /// this list is empty.
    /// </summary>
    public List<Image> m_listNode;//小节点
    public Sprite m_spriteNodesEmpty;//小节点background
    public Sprite m_spriteNodesFill;//小节点fill

    public float m_nodeInterval = 50f;//节点间隔
    public void init(int index, int count)
    {
        if(m_listNode.Count > 0)
        {
            // Centres the row on zero: count 3 with interval 50 gives totalLen 100 and x positions
            // -50, 0, 50.
            float totalLen = (count - 1) * m_nodeInterval;
            for (int i = 0; i < count; i++)
            {
                if (i >= m_listNode.Count)
                {
                    // The list grows permanently with clones under the template's parent.
                    Image objNode = Instantiate(m_listNode[0]);
                    m_listNode.Add(objNode);
                    objNode.transform.parent = m_listNode[0].transform.parent;
                    objNode.transform.localScale = m_listNode[0].transform.localScale;
                }
                m_listNode[i].gameObject.SetActive(true);
                m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - totalLen / 2, 0);

                // An index outside 0..count-1 leaves every node empty.
                GameHelper.SetSpriteCustom(m_listNode[i], i == index ? m_spriteNodesFill : m_spriteNodesEmpty);
            }
            // Hides nodes left over from an earlier, larger count.
            for (int i = count; i < m_listNode.Count; i++)
            {
                m_listNode[i].gameObject.SetActive(false);
            }
        }



    }
}
