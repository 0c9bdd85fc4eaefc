// Stand-in for DOTween Pro (DG.Tweening.DOTweenAnimation): a tween set up on an object in the inspector; it keeps its
// duration, and a restart plays it again from its start over that time. Nothing is moved or drawn.
namespace DG.Tweening
{
    public class DOTweenAnimation : UnityEngine.MonoBehaviour
    {
        public float duration = 1f;
        public float elapsed;
        public bool isPlaying;

        // fromHere (start from the object's present values) makes no difference to a tween that moves nothing.
        public void DORestart(bool fromHere = false)
        {
            elapsed = 0f;
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            elapsed += UnityEngine.Time.deltaTime;
            if (elapsed >= duration) isPlaying = false;
        }
    }
}
