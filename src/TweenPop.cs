using UnityEngine;

/// <summary>
/// Pops its object in: grows it from nothing to its full scale over a duration; init() plays it again from the start.
/// </summary>
public class TweenPop : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public float duration = 0.2f;
    private float m_time;

    public void init()
    {
        m_time = 0f;
        transform.localScale = Vector3.zero;
        enabled = true;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        transform.localScale = Vector3.Lerp(Vector3.zero, scale, m_time / duration);
        if (m_time >= duration) enabled = false;
    }
}
