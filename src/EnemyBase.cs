using UnityEngine;

public class EnemyBase : MovementBehaviour{

    [HideInInspector]
    public bool isFirstShoot;
    [HideInInspector]
    public bool isSkillShoot;

    /// <summary>
    /// Determines whether this instance can shoot.
    /// </summary>
    /// <returns><c>true</c> if this instance can shoot; otherwise, <c>false</c>.</returns>
    public virtual bool CanShoot()
    {
        return true;
    }

    /// <summary>
    /// Called when this instance is hurt.
    /// </summary>
    public virtual void OnHurt()
    {

    }

    /// <summary>
    /// Checks whether this instance is dead.
    /// </summary>
    /// <returns><c>true</c> if dead; otherwise, <c>false</c>.</returns>
    public virtual bool CheckDead()
    {
        return false;
    }

    public virtual void SetEscapeState()
    {

    }

    /// <summary>
    /// Restarts every child particle system and returns the longest duration, so a caller can wait
    /// that long. An effect with no particle systems returns 0.
    /// </summary>
    public float PlayEffect(GameObject effect)
    {
        effect.SetActive(true);
        float duration = 0;
        ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length;i++)
        {
            if(pss[i].isPlaying)
            {
                // Stop and Clear first so an effect that is already running starts over instead of
                // continuing.
                pss[i].Stop();
                pss[i].Clear();
            }
            pss[i].Play();
            duration = Mathf.Max(duration, pss[i].duration);
        }
        return duration;
    }
}
