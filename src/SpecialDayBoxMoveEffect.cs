/*
 * Throws this object in an arc to one of the arrTrsMovePos targets. Set picks the target by a
 * 1-based index and starts Throw, which moves the object a little each frame until it lands.
 */
using UnityEngine;
using System.Collections;

public class SpecialDayBoxMoveEffect : MonoBehaviour
{
    public Transform[] arrTrsMovePos;

    private Transform myTransform;

    private Transform startTrs;
    private Transform endTrs;

    private int nStarPos;
    private float fSpeedRate = 10.5f;

    void Awake()
    {
        myTransform = transform;
    }

    public void Set(int _nMovePos = 0)
    {
        gameObject.SetActive(true);

        this.startTrs = myTransform;
        // The index is 1-based: Set(1) targets arrTrsMovePos[0], so callers pass a value from 1 to
        // the array length.
        this.endTrs = arrTrsMovePos[_nMovePos - 1];

        StartCoroutine(Throw());
    }

    IEnumerator Throw()
    {
        myTransform.localPosition = new Vector3(startTrs.localPosition.x, startTrs.localPosition.y, 0);
        myTransform.localScale = Vector3.one;

        Vector3 startPos = myTransform.localPosition;
        float cTime = 0;

        float trajectoryHeight = 100f;

        // Compares the local position with the target's position converted into the parent's space.
        while (Vector3.Distance(myTransform.localPosition, TargetLocalPos()) > 0.01f)
        {       
            yield return 0;
            // cTime grows by 0.6 × 10.5 = 6.3 per second, so the lerp reaches the target in about
            // 0.16 s. The sine term lifts y by up to 100 at cTime 0.5 and returns to about 0 at 1,
            // and the assignment after the loop lands exactly on the target.
            cTime += Time.deltaTime * (0.6f * fSpeedRate);

            Vector3 currentPos = Vector3.Lerp(startPos, TargetLocalPos(), cTime);
            currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);

            Vector3 direction = myTransform.localPosition - currentPos;

            myTransform.localPosition = currentPos;
        }

        myTransform.localPosition = TargetLocalPos();
    }

    /// <summary>
    /// Recomputed every frame so that a moving target is followed. The target's world position is
    /// converted into this object's parent space, and z is forced to 0.
    /// </summary>
    private Vector3 TargetLocalPos()
    {
        Vector3 p = myTransform.parent != null ? myTransform.parent.InverseTransformPoint(endTrs.position) : endTrs.position;
        return new Vector3(p.x, p.y, 0);
    }

}
