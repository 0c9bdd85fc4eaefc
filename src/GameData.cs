/*
 * Holds the player transform in a static field that all code can read.
 */
using Hello.Framework;
using UnityEngine;

public class GameData
{
    public static Transform playerTrans;
}
