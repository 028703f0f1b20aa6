/*
 * Flies a projectile in an arc from its spot under a TOMSymbol parent to a target symbol, spawning
 * a short-lived explosion at both ends. It then tells the parent symbol to show the left-side
 * event for targetIdx and destroys itself. The parent's showWildBoxTiming and endWildBoxTiming
 * calls bracket the flight.
 */
using UnityEngine;
using System.Collections;

public class TOMLeftSideParticle : MonoBehaviour {
    public GameObject targetSymbol;
    Transform myTransform;
    public float zDepth;
    int targetIdx;
    public Transform explosionEff;
    float trajectoryHeight = 250; // 탄도
    public float mvSpd = 1; // 발사체 속도

    void Start() {
    }
    void Update() {
    }

    public void shotBullet(GameObject p_target,int idx) {
        targetSymbol = p_target;
        myTransform = transform;
        StartCoroutine(moveToTarget());
        // Assigned after the coroutine starts, but the coroutine reads it only after the flight,
        // so the value is in place by then.
        targetIdx = idx;
    }

    IEnumerator moveToTarget() {
        if(targetSymbol == null) {
            yield break;
        }

        transform.parent.GetComponent<TOMSymbol>().showWildBoxTiming();

        Transform explosionEffObj0 = Instantiate(explosionEff) as Transform;
        explosionEffObj0.parent = myTransform.parent;
        explosionEffObj0.localPosition = myTransform.localPosition;
        Destroy(explosionEffObj0.gameObject, 0.6f);

        Vector3 startPos = myTransform.localPosition;
        // Briefly reparenting the target, which keeps its world position, reads that position in
        // this projectile's parent space; the projectile's own z is kept.
        Transform tParent = targetSymbol.transform.parent;
        targetSymbol.transform.parent = myTransform.parent;
        Vector3 targetPos = new Vector3(targetSymbol.transform.localPosition.x,
                                    targetSymbol.transform.localPosition.y,
                                    myTransform.localPosition.z);
        targetSymbol.transform.parent = tParent;
        float cTime = 0;
        // cTime grows by mvSpd per second, so the flight lasts 1 / mvSpd seconds. The sine term
        // lifts the path by up to trajectoryHeight, e.g. +250 at cTime 0.5. Lerp clamps at the end
        // point, which ends the loop.
        while (Vector3.Distance(myTransform.localPosition, targetPos) > 0.01f)
        {
            yield return 0;
            cTime += Time.deltaTime * mvSpd;
            var currentPos = Vector3.Lerp(startPos, targetPos, cTime);
            currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);
            myTransform.localPosition = currentPos;
        }
        Debug.Log("myTransform.localPosition " + myTransform.localPosition);
        Transform explosionEffObj = Instantiate(explosionEff) as Transform;
        explosionEffObj.parent = myTransform.parent;
        explosionEffObj.localPosition = myTransform.localPosition;
        Destroy(explosionEffObj.gameObject, 0.6f);

        // If the target is destroyed during the flight, both parent callbacks are skipped.
        if (targetSymbol != null)
        {
            transform.parent.GetComponent<TOMSymbol>().showLeftSideEvent(targetIdx);
            transform.parent.GetComponent<TOMSymbol>().endWildBoxTiming();
        }        
        Destroy(gameObject, 0.3f);
    }
}
