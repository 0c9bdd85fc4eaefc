/*
 * Per-spawn-point angle ranges used to scatter untargeted skill launches.
 */
using UnityEngine;

public class SkillStartRandom : MonoBehaviour {
    public ScatteredRandomAngle randomAngle;
}
