using System;

/// <summary>
/// What the player's gun does: the damage of a hit, the chance of a critical hit (doubled damage), how far it shoots and
/// the bullet it shoots.
/// </summary>
[Serializable]
public class EquipProperty
{
    public float attack = 10f;
    public float critAdd = 0.1f;
    public float attackDistance = 80f;
    // The gun's bullet ("Bullet/Bullet_<bulletType>": 1 one bullet a tap, 2 a spread, 3 a lightning chain) and how many
    // a spread's pellets or a chain's hops are.
    public int bulletType = 1;
    public int bulletCount = 3;
}
