/*
 * Event carrying a flag for whether a driver can be used.
 */
using UnityEngine;

public class GroundDriverEvent : GameEvent {
    public const string Name = "GROUND_DRIVER_EVNET";
    public CharacterControl playerControl;
    public bool isCanUseDriver = false;
    /// <summary>
    /// The base receives a literal identical to Name, so keep the two equal.
    /// </summary>
    public GroundDriverEvent(bool _isCanUseDriver) : base("GROUND_DRIVER_EVNET")
    {
        isCanUseDriver = _isCanUseDriver;
    }
}
