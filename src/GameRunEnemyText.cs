using UnityEngine;
using UnityEngine.UI;

public class GameRunEnemyText : MonoBehaviour
{
    public Text m_text;
    public Animator m_animator;

    public void init(string number)
    {
        m_text.text = number;
        // Plays the current state of the layer from its start so repeated init calls replay the
        // animation.
        m_animator.Play(0, -1, 0f);
    }
}
