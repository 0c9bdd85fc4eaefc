/// <summary>
/// The gesture a tutorial zone teaches (TutorialShow.gesture); saved as an int. No value is named by the game yet.
/// </summary>
public enum Gesture
{
}
