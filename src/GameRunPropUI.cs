using UnityEngine;

/// <summary>
/// The props' part of the run screen: the timer of a prop or round that lasts a while.
/// </summary>
public class GameRunPropUI : MonoBehaviour
{
    public GameRunPropTips m_propTips;
}
