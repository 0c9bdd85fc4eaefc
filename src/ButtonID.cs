/// <summary>
/// The buttons whose presses are logged (DebugLog.SendButtonLog).
/// </summary>
public enum ButtonID
{
    选人界面开始游戏按钮,
    选人界面升级按钮,
}
