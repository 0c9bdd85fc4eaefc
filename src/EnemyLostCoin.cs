/*
 * Serializable data that pairs an enemy level with a minimum and maximum coin count.
 */
using System;

[Serializable]
public class EnemyLostCoin
{
	[UniName("怪物等级", false)]
	public int level;
	[UniName("最小金币数", false)]
	public int minCount;
	[UniName("最大金币数", false)]
	public int maxCount;

}
