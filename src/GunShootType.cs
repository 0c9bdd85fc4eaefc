/// <summary>
/// How a gun shoots (Bullet.shootType): one bullet a tap, a spread of pellets, or a chain that hops from enemy to enemy.
/// </summary>
public enum GunShootType
{
    普通,
    散弹,
    闪电链,
}
