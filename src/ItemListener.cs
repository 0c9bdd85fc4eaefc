/*
 * Keeps a Text label showing the current count of one item. Enabling subscribes to item-count
 * change events and redraws at once, events for other items are ignored, and init can swap the
 * item and label at runtime.
 */
using UnityEngine.UI;
using UnityEngine;

public delegate bool CallBack_Bool_V();
public delegate void CallBack_Void_I(int i);
public delegate IPayData Callback_IPayData_V();

public class ItemListener : MonoBehaviour
{
    /// <summary>
    /// 数量 组件
    /// </summary>
    public Text m_labelNumber;
    /// <summary>
    /// 道具ID
    /// </summary>
    public ItemIDCustom m_itmeID;




    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
        Refresh();
    }
    public void init(ItemIDCustom id,Text label)
    {
        m_itmeID = id;
        m_labelNumber = label;
        Refresh();
    }

    public void OnDisable()
    {
        // Paired with the subscription in OnEnable, so a disabled object stops refreshing.
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
    }

    public void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemEvent = (ItemCountChangeEvent)evt;
        if( itemEvent.itemId == (int)m_itmeID )
        {
            Refresh();
        }
    }
    private void Refresh()
    {
        // Until a label is assigned, refreshes do nothing.
        if( m_labelNumber != null )
            m_labelNumber.text = ItemManager.instance.GetItem(m_itmeID).Count.ToString() ;
    }
}
