using System;

/// <summary>
/// A story of the story table ("storyCfg"): its lines, told one at a time. A level's victory story has the level's id
/// negated; a story on the road has its own id.
/// </summary>
[Serializable]
public class StoryConfig
{
    public int storyID;
    public string[] lines = new string[0];
}
