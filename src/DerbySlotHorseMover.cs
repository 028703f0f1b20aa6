using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the gauge horse of the Derby machine along its track: setTargetPos gives the spot to run
/// to and the horse eases there frame by frame; initTargetPos puts it back at the start.
/// </summary>
public class DerbySlotHorseMover : MonoBehaviour
{
    // Seconds the horse takes to reach a new target; the gauge's "move" animation runs as long.
    public float moveTime = 2.6f;

    Transform myTransform;
    Vector3 firstPos;
    Vector3 targetPos;
    float moveSpd = 0f;

    void Awake()
    {
        myTransform = transform;
        firstPos = myTransform.localPosition;
        targetPos = firstPos;
    }

    void Update()
    {
        if (myTransform.localPosition == targetPos)
            return;
        myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, targetPos, moveSpd * Time.deltaTime);
    }

    public void initTargetPos()
    {
        if (myTransform == null)
            Awake();
        targetPos = firstPos;
        myTransform.localPosition = firstPos;
    }

    public void setTargetPos(Vector3 p_targetPos)
    {
        if (myTransform == null)
            Awake();
        targetPos = p_targetPos;
        moveSpd = Vector3.Distance(myTransform.localPosition, targetPos) / moveTime;
    }
}
