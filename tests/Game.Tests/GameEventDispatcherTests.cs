/*
 * Checks that GameEventDispatcher delivers by event name: a listener added for
 * CharacterGetObstacleEvent.Name gets the sender passed to dispatcherEvent, one added then removed
 * gets nothing, and a CharacterDieEvent reaches neither.
 */
using System.Collections.Generic;
using Xunit;

public class GameEventDispatcherTests : GameTest
{
    [Fact]
    public void ListenerAddedByNameGetsTheEventWithItsSenderAndARemovedOneDoesNot()
    {
        List<object> heard = new List<object>();
        Hello.Framework.GameEventListener kept = (sender, evt) => heard.Add(sender);
        Hello.Framework.GameEventListener removed = (sender, evt) => heard.Add("removed");
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, kept);
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, removed);
        GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, removed);
        object sender0 = new object();
        CharacterGetObstacleEvent evt0 = new CharacterGetObstacleEvent(sender0, null, 0, 1);
        try
        {
            GameEventDispatcher.dispatcherEvent(sender0, evt0);
            // An event of another name: had it reached kept, heard would hold sender0 twice.
            GameEventDispatcher.dispatcherEvent(sender0, new CharacterDieEvent());
        }
        finally
        {
            // Removing kept in finally stops it from hearing events in later tests.
            GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, kept);
        }
        Assert.Equal(new[] { sender0 }, heard);
    }
}
