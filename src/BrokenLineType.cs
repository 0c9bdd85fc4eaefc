/// <summary>
/// What a step of an obstacle's broken-line path does (BrokenLineAnimEvent.type); saved as an int. No value is named by the game yet.
/// </summary>
public enum BrokenLineType
{
}
