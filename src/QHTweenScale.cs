/*
 * Plays one scale tween from the values set in the Inspector. It runs once in Start with an
 * EaseInStrong curve, using the given delay, duration, loop count and loop type.
 */
using UnityEngine;

public class QHTweenScale : MonoBehaviour
{

    [SerializeField]
    private Vector3 from;

    [SerializeField]
    private Vector3 to;

    [SerializeField]
    private float delay;

    [SerializeField]
    private float duration;

    [SerializeField]
    private int loop;

    [SerializeField]
    private Holoville.HOTween.LoopType loopType;

    // Use this for initialization
    void Start()
    {
        HotweenAnimation.ScaleFromTo(transform, from, to, delay, duration, Holoville.HOTween.EaseType.EaseInStrong, null, loop, loopType);
    }
}
