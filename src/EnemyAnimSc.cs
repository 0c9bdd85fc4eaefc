using UnityEngine;

/// <summary>
/// The cut-scene shark's animations: the clip of the state its EnemyFollow is in, started once that state changes.
/// </summary>
public class EnemyAnimSc : MonoBehaviour
{
    public EnemyFollow follow;
    public Animation anim;
    public string cgAnim = "Start";
    public string gameAnim = "Swim";

    public void PlayAnims()
    {
        string clip = follow.EnemyState == humansState.Game ? gameAnim : cgAnim;
        if (!anim.IsPlaying(clip))
            anim.Play(clip);
    }
}
