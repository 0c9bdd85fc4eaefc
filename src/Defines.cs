/*
 * Shared payment definitions: the codes for SDK channels and charge types, the screens and reasons
 * recorded with a payment, the log categories, the reasons PayLogicManager settles, and the
 * contracts for confirming a payment and receiving SDK and iOS results.
 */
using UnityEngine;
#region 计费方式
public enum SDKType {
    None = 0,
    Qihoo = 1,
    Baidu = 2,
    WanDouJia = 3,
    QQ = 4,
    PPS = 5,
    AnZhi = 6,
}
#endregion

#region 计费类型
public enum ChargeType {
    NONE = 0,
    ITEM = 1, 
    UPGRADE = 2,
    ONEKEY_UPGRADE = 3,
    MULTIPLE = 4,
    ALL = 5,
}
#endregion

#region 竞技场计费标识
public enum LogGameModel
{
    主界面 = 0,
    无尽模式 = 1,
    冒险模式 = 2,
	竞技场模式 = 3,
}
#endregion

#region 计费确认界面
public interface OnPaymentCallBack {
    void ShowConfirm(int requestCode, int chargeId, OnConfirmPaymentListener listener, string msg = null);
}

public interface OnConfirmPaymentListener {
    void OnConfirm();
    void OnCancel();
}
#endregion

#region SDK计费委托回调
public delegate void OnPayResult(int requestCode,int resultCode,int chargeId,bool alreadyAddToUserData);
#endregion

#region 计费开关
public enum PayConfirmType  //使用计费，免费checkbok，计费确认界面
{
	No = -1, //不使用计费
	All = 1, //使用计费，免费checkbok，计费确认界面
	Virtual = 2, //使用虚拟计费，免费checkbok，清单列表 
}
#endregion

#region 设置计费点
/// <summary>
/// Members after AD take implicit values counting up from 1, so 选人界面 is 2 and 结束重新开始游戏界面 is 24;
/// 游戏自定义开始 is set to 30, which leaves 25 to 29 unassigned.
/// </summary>
public enum PayPos
{
	UnDefine = -2,//未定义,用于日志查询
	None = -1,
	AD  = 1 ,
	选人界面,
	武器界面 ,
	宠物界面 ,
	坐骑界面 ,
	换肤界面 ,
	选关界面 , 
	关前推送界面 , 
	结算推送界面 , 
	升级界面 , 
	游戏中升级界面 , 
	商店界面 , 
	十连抽界面 , 
	大转盘界面 , 
	VIP界面,
	运行界面,
	死亡复活界面,
	提升能力界面,
	账号升级界面,
	掉落礼包,
	大礼包界面,
	关卡结算界面,
	翻牌界面,
	结束重新开始游戏界面,
	游戏自定义开始 = 30 , 
}
#endregion

#region 设置计费触发原因
public enum PayReason
{
	Buy = 1 ,
	Unlock_Level ,
	Upgrade_Weapon ,
	Upgrade_Role ,
}
#endregion

#region 竞技场计费标记
/// <summary>
/// Values run 1, 2 and 3, then 5 to 8; no member takes 4.
/// </summary>
internal enum LogType
{
    //计费日志--死亡埋点--产出日志
    //临时日志--点击日志--页面跳转日志
    死亡日志 = 1, 消费日志, 计费日志, 产出日志 = 5,
    临时日志, 点击日志, 页面跳转日志
}
#endregion

#region 计费购买方式
/// <summary>
/// Implicit values start at 0 with 解锁.
/// </summary>
internal enum DealPayReason {
    解锁, 升级, 一键满级, 购买物品
}
#endregion

#region IOS计费结果回调
public interface IOSInf
{
	void OnIOSPayFail(string message);
	
	void OnIOSPaySuccess(int chargeId,int param1, string productIdentifier);
}
#endregion

#region IOS计费加载开启添加商品
public delegate void OnPayEvent(bool isReq);
#endregion

#region IOS计费添加商品
public delegate void OnLoadResult();
#endregion
