/// <summary>
/// What an AnimatorEvent asks the player's animator to show.
/// </summary>
public enum AnimatorEventType
{
    Shoot,
    Role_Win_Idle,
}
