/*
 * Serializable track position made of a grid index and a distance offset; Clone copies both fields
 * from another instance into this one.
 */
using System;
using ZP.Data;
using ZP.Data.Interface;
using ZP.Serialize;


[Serializable]
public class TrackIndexAndOffset 
{

    [UniName("道路网格索引", false, enable = false)]
    public int curIndex;
    [UniName("道路网格增量", false, enable = false)]
    public float deltaDistance;

    public void Clone(TrackIndexAndOffset data)
    {
        this.curIndex = data.curIndex;
        this.deltaDistance = data.deltaDistance;
    }
}
