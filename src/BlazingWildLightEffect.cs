/*
 * Flies this object along an arc from a start transform to an end transform, then triggers
 * BlazingFireEff.SetBurst and hides itself. Set starts one flight, and isAble stays true from Set
 * until the object is hidden.
 */
using UnityEngine;
using System.Collections;

public class BlazingWildLightEffect : MonoBehaviour
{
    private Transform myTransform;
    private Transform startTrs;
    private Transform endTrs;
    private BlazingFireEff FireManager;    

    private int nStarPos;
    private bool isMyEffect;

    public bool isAble = false;

    private string strStarName = string.Empty;

    private float fSpeedRate = 6f;    

    private void Awake()
    {
        myTransform = transform;

        gameObject.SetActive(false);
    }    //wild이 행성으로 이동되는 효과

    public void Set(Transform startTrs, Transform endTrs, BlazingFireEff _Manager)
    {
        isAble = true;
        gameObject.SetActive(true);
        this.startTrs = startTrs;
        this.endTrs = endTrs;
        this.FireManager = _Manager;
        StartCoroutine(Throw());
    }

    private Vector3 EndLocalPos()
    {
        Transform parent = myTransform.parent;
        return parent != null ? parent.InverseTransformPoint(endTrs.position) : endTrs.position;
    }

    private IEnumerator Throw()
    {
        myTransform.localPosition = startTrs.localPosition;
        myTransform.localScale = Vector3.one;

        Vector3 startPos = myTransform.localPosition;
        float cTime = 0;
        float trajectoryHeight = 100;
        // The target's world position is converted into the parent's local space, so both are in the
        // same space for the loop to end.
        while (Vector3.Distance(myTransform.localPosition, EndLocalPos()) > 0.01f)
        {
            yield return 0;
            // With fSpeedRate 6 the lerp factor grows by 3 per second, so the flight takes about
            // 0.33 s at any distance.
            cTime += Time.deltaTime * 0.5f * fSpeedRate;

            Vector3 currentPos = Vector3.Lerp(startPos, EndLocalPos(), cTime);
            // The arc lift is 100 * sin(pi * t): 0 at start, 100 at t = 0.5 and 0 again at t = 1,
            // where the lerp has reached the target and the loop ends.
            currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);

            Vector3 direction = myTransform.localPosition - currentPos;            

            myTransform.localPosition = currentPos;
        }
        // Snaps exactly onto the target before the burst, so the final position does not depend on
        // the last frame's step.
        myTransform.localPosition = EndLocalPos();
        FireManager.SetBurst();

        yield return new WaitForSeconds(0.2f);
        isAble = false;
        
        myTransform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }
}
