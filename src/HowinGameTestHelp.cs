/*
 * Recomputes me from Ease every frame using the inspector sliders mt, mx and my, so the curve can
 * be checked live.
 */
using UnityEngine;

public class HowinGameTestHelp : MonoBehaviour {

    [Range(0,1)]
    public float mt;
    [Range(0,1)]
    public float mx;
    [Range(0,1)]
    public float my;
    [Range(0,1)]
    public float me;

    [HowinInspectorButton("查看", "ShowTemp", index=1)]
    public float meqq;

    void ShowTemp()
    {
        me = Ease(mt, mx, my);
    }
    
	// Update is called once per frame
	void Update () {
        ShowTemp();
	}

    public float Ease(float t, float k1, float k2)
    {
        // c is the curve's value at t = 1, so dividing by it scales the result to end at 1. The
        // curve eases in with a sine up to k1, rises linearly with slope 1 up to k2, then eases
        // out with a sine; k1 ≤ k2 < 1 keeps the divisions finite.
        float c = (k1 * 2 / Mathf.PI + k2 - k1 + (1 - k2) * 2 / Mathf.PI);
        float y;
        if (t < k1)
            y = (k1 * 2 / Mathf.PI * (Mathf.Sin(t / k1 * Mathf.PI / 2 - Mathf.PI / 2) + 1));
        else if (t < k2)
            y = 2 * k1 / Mathf.PI + t - k1;
        else
            y = (2 * k1 / Mathf.PI + k2 - k1 +
                 (1 - k2) * 2 / Mathf.PI
                 * Mathf.Sin((t - k2) / (1 - k2) * Mathf.PI / 2));
        return y / c;
    }
}
