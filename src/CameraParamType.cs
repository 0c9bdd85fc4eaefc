/// <summary>
/// Which camera settings an obstacle applies (ObstacleComponentFieldInfo.cameraParamType); saved as an int. No value is named by the game yet.
/// </summary>
public enum CameraParamType
{
}
