/// <summary>
/// A segment given as a fixed sequence of chunks, each placed at the end of the one before.
/// </summary>
public class SegmentSequence : Segment
{
    public TrackChunk[] chunks = new TrackChunk[0];
    public bool useSpline;
    public BuildLoadType buildLoadType = BuildLoadType.LoadByPositionPeriod;

    int nextChunk;

    public override void Init(int startIndex)
    {
        nextChunk = startIndex;
    }

    public override bool HasNextChunk()
    {
        return nextChunk < chunks.Length;
    }

    public override TrackChunk GetNextChunk()
    {
        return chunks[nextChunk++];
    }
}
