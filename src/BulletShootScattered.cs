/*
 * Holds the bullets that make up one scattered shot.
 */
using System.Collections.Generic;

/// 散射管理
public class BulletShootScattered
{
    public List<Bullet> bulletList = new List<Bullet>();
}
