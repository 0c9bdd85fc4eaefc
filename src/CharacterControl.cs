using UnityEngine;

/// <summary>
/// A runner on the road: the character the gameplay events are about.
/// </summary>
public class CharacterControl : MonoBehaviour
{
}
