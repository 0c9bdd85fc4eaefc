using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of stars: as many lit as the level, up to the row's length.
/// </summary>
public class UILevelStar : MonoBehaviour
{
    public List<GameObject> m_stars;

    public void init(int level)
    {
        for (int i = 0; i < m_stars.Count; i++)
        {
            m_stars[i].SetActive(i < level);
        }
    }
}
