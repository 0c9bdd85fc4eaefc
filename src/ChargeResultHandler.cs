using UnityEngine;

#region CallBack_Void_I
/// <summary>
/// 定义计费过程回调
/// </summary>
public delegate void OnPayHandleResult(int resultCode,int charId,int price);
#endregion
