/// <summary>
/// How an obstacle's particles are played (ObstacleComponentFieldInfo.particleType); saved as an int. No value is named by the game yet.
/// </summary>
public enum ParticleType
{
}
