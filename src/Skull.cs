/*
 * Spins its object endlessly about the local up axis, one turn per five seconds, and lifts and
 * scales it by a level. The spin tween is rebuilt whenever none is playing, checked each physics
 * step.
 */
using DG.Tweening;
using UnityEngine;

public class Skull : MonoBehaviour
{
    DG.Tweening.Tweener tweener;
    float defaultY = 3.0f;
    float UpY = 0.2f;

    float defaultScale = 1.5f;
    float UpScale = 0.2f;
    private void FixedUpdate()
    {
        if (tweener == null || !tweener.IsPlaying())
        {
            tweener = transform.DORotate(Vector3.up * 360f, 5f, RotateMode.LocalAxisAdd)
            .SetAutoKill(true)
            .SetLoops(-1, LoopType.Incremental)
            .SetEase(Ease.Linear);
            // The new tween is paused, then DOPlay on the transform resumes every tween targeting
            // it.
            tweener.Pause();
            transform.DOPlay();
        }
    }
    public void ChangeSize(int level)
    {
        // Each level adds 0.2 to height and scale; level 3 gives height 3.6 and scale 2.1.
        float y = defaultY + (level * UpY);
        transform.localPosition = new Vector3(0, y, 0);

        float scale = defaultScale+(level * UpScale);
        transform.localScale = new Vector3(scale,scale,scale);
    }
    public void InitSize()
    {
        transform.localPosition = new Vector3(0, defaultY, 0);
        transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
    }
}
