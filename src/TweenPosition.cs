using UnityEngine;

/// <summary>
/// Moves its object from one local position to another over a duration; init() plays it again from the start.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 0.3f;
    private float m_time;

    public void init()
    {
        m_time = 0f;
        transform.localPosition = from;
        enabled = true;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(from, to, m_time / duration);
        if (m_time >= duration) enabled = false;
    }
}
