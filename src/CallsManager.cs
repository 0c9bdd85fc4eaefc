/// <summary>
/// The package role: the role that comes in a gift package.
/// </summary>
public class CallsManager
{
    public static readonly CallsManager instance = new CallsManager();

    public int getZXJPackage()
    {
        return (int)ItemIDCustom.张小杰;
    }

    public bool isZXJPackage()
    {
        return ItemManager.instance.GetItem(getZXJPackage()).Count > 0;
    }
}
