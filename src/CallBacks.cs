/// <summary>
/// The callback delegates the game hands around, named by what they take: V nothing, B bool, I int, S string.
/// </summary>
public delegate void CallBack_Void();

public delegate void CallBack_Void_B(bool result);

public delegate void CallBack_Void_S(string value);

public delegate void CallBack_Void_BII(bool result, int value1, int value2);

public delegate UIMainBottomButtonData Callback_UIMainBottomButtonDta_V();
