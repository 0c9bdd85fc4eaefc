namespace Hello.Framework
{
    /// <summary>
    /// A listener of GameEventDispatcher: called with the sender and the event.
    /// </summary>
    public delegate void GameEventListener(object sender, GameEvent evt);
}
