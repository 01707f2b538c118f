/*
 * Snaps a horizontal ScrollRect so that the child nearest this object's position lines up with it.
 * Dragging clears IsNeatly; ending a drag picks the closest child with FindPos, sets IsNeatly to
 * compute a start, target and glide time, and reports the index through onDragEnd. LateUpdate then
 * lerps the content toward the target and holds it there. JumpToIndex queues a jump that the next
 * LateUpdate applies instantly, once, without a glide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CenterOnChild : MonoBehaviour, IEndDragHandler, IDragHandler
{
    private UnityEngine.UI.ScrollRect scrollRect;
    public UnityEngine.UI.ScrollRect ScrollRect
    {
        get
        {
            if (scrollRect == null)
            {
                scrollRect = GetComponent<UnityEngine.UI.ScrollRect>();
            }
            return scrollRect;
        }
    }

    [SerializeField]
    float correctSpeed;
    bool isNeatly;

    public bool IsNeatly
    {
        get
        {
            return isNeatly;
        }

        set
        {
            isNeatly = value;
            // Entering neat mode records the current content position as the glide start and
            // clamps the chosen index to the last child.
            if (isNeatly)
            {
                from = ScrollRect.content.localPosition;
                if (nearest > ScrollRect.content.childCount - 1)
                {
                    nearest = ScrollRect.content.childCount - 1;
                }
                if (nearest >= 0)
                {
                    // Offset places the chosen child at this object's position within the
                    // viewport; only x is kept, so the content never moves vertically.
                    to = ScrollRect.viewport.InverseTransformPoint(transform.position) - ScrollRect.content.GetChild(nearest).localPosition;
                    to = new Vector3(to.x, 0, 0);
                    // Glide time is distance over correctSpeed; e.g. 300 units at speed 1000 gives
                    // 0.3 seconds.
                    time = Vector3.Distance(from, to) / correctSpeed;
                }
                else
                {
                    // With no children the content snaps straight back to the origin.
                    to = Vector3.zero;
                    ScrollRect.content.localPosition = to;
                }

            }
        }
    }

    int jumpTo = -1;
    internal GameEvent<int> onDragEnd;
    void LateUpdate()
    {
        // haveReset is cleared by JumpToIndex and OnDisable, so this block runs once after either.
        if (!haveReset)
        {
            // JumpToIndex set nearest to -1, so after a jump the first test holds and content
            // snaps to the requested child with zero glide time.
            if (nearest != jumpTo || jumpTo != FindPos())
            {
                to = ScrollRect.viewport.InverseTransformPoint(transform.position) - ScrollRect.content.GetChild(jumpTo).localPosition;
                to = new Vector3(to.x, 0, 0);
                from = to;
                ScrollRect.content.localPosition = to;
                nearest = jumpTo;
                time = 0;
            }
            haveReset = true;
        }
        if (IsNeatly)
        {
            if (time > 0)
            {
                // Recomputed from the same from, to and speed that set time, so it equals the
                // value time started at.
                float duration = Vector3.Distance(from, to) / correctSpeed;
                // time counts down from duration, so the factor goes 0 to 1, from start to target.
                ScrollRect.content.localPosition = Vector3.Lerp(from, to, 1 - time / duration);
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    ScrollRect.content.localPosition = to;
                }
            }
            else
            {
                // Once the glide is over, content is set to the target every frame while neat,
                // which holds it in place against scroll inertia.
                ScrollRect.content.localPosition = to;
            }
        }
    }
    [SerializeField] Vector3 from;
    [SerializeField] Vector3 to;
    float time;
    bool haveReset = false;
    public void OnDrag(PointerEventData eventData)
    {
        IsNeatly = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        nearest = FindPos();
        IsNeatly = true;
        // onDragEnd is called without a null check, so a listener must be assigned before the
        // first drag ends.
        onDragEnd(nearest);
    }

    int nearest = -1;

    /// <summary>
    /// Linear scan by world distance; ties keep the earlier child, and empty content yields -1.
    /// </summary>
    int FindPos()
    {
        int index = -1;
        float min = float.MaxValue;
        for (int i = 0; i < ScrollRect.content.childCount; i++)
        {
            float distance = Vector3.Distance(ScrollRect.content.GetChild(i).position, transform.position);
            if (distance < min)
            {
                index = i;
                min = distance;
            }
        }
        return index;
    }

    public void JumpToIndex(int index)
    {
        // Resets content and marks nearest stale so the next LateUpdate forces the jump even if
        // that index was already centred.
        ScrollRect.content.localPosition = Vector3.zero;
        jumpTo = index;
        nearest = -1;
        haveReset = false;
        IsNeatly = false;
    }

    private void OnDisable()
    {
        // Clearing the flag makes the pending jump apply again once the object is re-enabled.
        haveReset = false;
    }
}
