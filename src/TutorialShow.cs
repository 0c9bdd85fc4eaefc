using UnityEngine;

/// <summary>
/// A tutorial zone of an obstacle plan (a sphere trigger): the gesture it teaches. Its record is TutorialShowData
/// (ObstacleGroupTransition).
/// </summary>
public class TutorialShow : MonoBehaviour
{
    public Gesture gesture;
}
