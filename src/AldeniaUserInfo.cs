/// <summary>
/// One player's entry in a leaderboard; mySelf marks this player's own.
/// </summary>
public class AldeniaUserInfo
{
    public bool mySelf;
    public string score;
    public int rank;
    public string userId;
    public string nickName;
}
