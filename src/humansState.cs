/// <summary>
/// What the cut-scene's actors (people, the shark) are doing: playing the opening cut-scene, or the game.
/// </summary>
public enum humansState
{
    CG,
    Game,
}
