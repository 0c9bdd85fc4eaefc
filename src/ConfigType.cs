/// <summary>
/// The kinds of file the game writes (PathConfig); PRIVATE files are this install's own: saved data and replaced tables.
/// </summary>
public enum ConfigType
{
    PRIVATE,
}
