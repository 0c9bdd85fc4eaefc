/// <summary>
/// The loading steps the device log reports (DevieceLogManager).
/// </summary>
public enum CheckPointStep
{
    GameLoadingSDK = 1,
    GameLoadedSDK,
}
