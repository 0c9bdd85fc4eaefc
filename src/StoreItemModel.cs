using System;

/// <summary>
/// A row of the shop catalogue ("shopCfg"): count of itemId on sale; fish marks the fish entry, isConfirm an entry whose
/// purchase shows a confirmation with iconName.
/// </summary>
[Serializable]
public class StoreItemModel
{
    public int itemId;
    public int count;
    public bool fish;
    public bool isConfirm;
    public string iconName;
}
