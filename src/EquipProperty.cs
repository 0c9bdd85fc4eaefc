using System;

/// <summary>
/// What the player's gun does: the damage of a hit, the chance of a critical hit (doubled damage) and how far it shoots.
/// </summary>
[Serializable]
public class EquipProperty
{
    public float attack = 10f;
    public float critAdd = 0.1f;
    public float attackDistance = 80f;
}
