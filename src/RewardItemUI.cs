using UnityEngine;
using UnityEngine.UI;
public class RewardItemUI : MonoBehaviour
{
    public Text m_labNum;
    public Image m_icon;
    public GameObject m_other;
    public Image m_image;
    /// <summary>
    /// Each view reference is null-checked, so the same script serves layouts that lack any of
    /// them; stf formats the count, e.g. "X{0}" with Count 5 shows "X5".
    /// </summary>
    public void init(Item item, string stf = "X{0}", bool isShowOther = false, Sprite sprite = null)
    {
        if (m_icon != null)
            GameHelper.SetSpriteCustom(m_icon, item.spriteName);
        if (m_labNum != null)
            m_labNum.text = string.Format(stf, item.Count);
        if (m_other != null)
        {
            m_other.SetActive(isShowOther);
        }
        // A null sprite leaves m_image showing whatever it already had.
        if (m_image != null && sprite != null)
        {
            GameHelper.SetSpriteCustom(m_image, sprite);
        }
    }
    public void init(int itemID, int count, string stf = "X{0}", bool isShowOther = false)
    {
        // Builds an Item from the ID and count, then passes no sprite, so m_image is never changed
        // here.
        init(ItemManager.instance.CloneItem(itemID, count), stf, isShowOther);
    }
}
