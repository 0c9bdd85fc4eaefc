using System;

/// <summary>
/// Marks the fields of an obstacle's motor settings that tools may read by name (ReflectionUtils); the settings
/// classes derive from it, so an object carrying such fields is an ObstacleMotorCS too.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ObstacleMotorCS : Attribute
{
}
