/// <summary>
/// What a bottom shortcut of the role screen shows: its state and the entry whose icon it carries (null for none).
/// </summary>
public struct UIMainBottomButtonData
{
    public UIMainBottomButtonType type;
    public IPayData item;
}
