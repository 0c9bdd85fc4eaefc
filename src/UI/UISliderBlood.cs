using UnityEngine;

namespace UI
{
    /// <summary>
    /// An enemy's blood bar over its head: its level, and a bar as long as the share of its blood left, shortened by each
    /// hit.
    /// </summary>
    public class UISliderBlood : MonoBehaviour
    {
        public Transform bar;
        public TextMesh levelText;

        int curBlood;
        int maxBlood;

        public void init(int level, int cur, int max, int style)
        {
            levelText.text = "Lv." + level;
            maxBlood = max;
            curBlood = cur;
            Refresh();
        }

        public void hurtBlood(int damage)
        {
            curBlood = Mathf.Max(curBlood - damage, 0);
            Refresh();
        }

        void Refresh()
        {
            bar.localScale = new Vector3(maxBlood > 0 ? (float)curBlood / maxBlood : 0f, 1f, 1f);
        }
    }
}
