/*
 * Serializable container holding an array of id and interval pairs.
 */
using System;

[Serializable]
public class CommonBossThrowList
{
	public BossCallInterval[] ids;
}
