/*
 * Places and glides a Spine-animated character along the jackPosPoint waypoints. Each byte
 * position holds a segment index in its tens digit and tenths along that segment in its units
 * digit. setFirstPos snaps the character to a position at once. setTargetPos records the new
 * position and, only while isThisActive is set, cancels any running move and starts
 * followTargetPos. That coroutine waits, plays the move animation and a jump sound, glides over 60
 * frames per leg, returns to idle, may show a random message, then idles again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JBSlotJackMover : MonoBehaviour
{
    Spine.Unity.SkeletonAnimation jackAni;
    Transform myTransform;
    Vector3 firstPos;
    /// <summary>
    /// Static, so it is shared by every instance; OnEnable sets it, OnDisable clears it, and
    /// setTargetPos only animates while it is true.
    /// </summary>
    public static bool isThisActive = false;
    byte bonusSpinPoint = 0;
    JBSlotObjManager objManager;

    public byte targetPos;

    void Awake() {
        objManager = GetComponent<JBSlotObjManager>();
        myTransform = transform;
    }
    void Start() {
    }

	// Update is called once per frame
	void Update ()
    {
        ;
	}

    void OnEnable() {
        isThisActive = true;
        if(myTransform == null) {
            myTransform = transform;
        }
        
    }
    public void setFirstPos(byte p_pos, byte p_targetPos){
        if(myTransform == null) {
            myTransform = transform;
        }

        myTransform.rotation = Quaternion.identity;

        // At 50 or more the character sits on the last waypoint, and targetPos and bonusSpinPoint
        // keep their previous values.
        if(p_targetPos >= 50){
            myTransform.localPosition = jackPosPoint[5].localPosition;
        }else {
            int fromPos = p_targetPos / 10;
            int remain = p_targetPos % 10;
            // Example: 23 gives segment 2 and remain 3, so the character sits three tenths of the
            // way from point 2 to point 3.
            Vector3 jackMovePos = (jackPosPoint[fromPos + 1].localPosition - jackPosPoint[fromPos].localPosition) / 10 * (float)remain;
    
            myTransform.localPosition = jackPosPoint[fromPos].localPosition + jackMovePos;
        
            targetPos = p_targetPos;
            bonusSpinPoint = p_pos;
        }
	}

    void OnDisable() {
        isThisActive = false;
        myTransform.localPosition = firstPos;
    }
    public void setTargetPos(byte p_pos, byte p_targetPos) {
        targetPos = p_targetPos;
        bonusSpinPoint = p_pos;

        if (!isThisActive)
            return;
        // Stopping first cancels an unfinished glide, so the new one starts from wherever the
        // character currently is.
        StopAllCoroutines();
        fromPos = bonusSpinPoint / 10;
        toPos = targetPos / 10;
        remainder = targetPos % 10;
        // followTargetPos reads these four fields, so they must be set before the coroutine
        // starts.
        minus = targetPos - bonusSpinPoint;
        
        StartCoroutine(followTargetPos());
    }
    int fromPos;
    int toPos;
    int minus;
    int remainder;
    IEnumerator followTargetPos() {
        if (jackAni == null)
        {
            jackAni = GetComponent<Spine.Unity.SkeletonAnimation>();
        }
        yield return new WaitForSeconds(1.0f);
        jackAni.state.SetAnimation(0, jackMsg_Ani[4], jackAni.loop);
        JBSlotManager.sndPlayer.playSound(sndKindIdx.Jump);
        Vector3 jackMovePos = Vector3.zero;
        int tFrame = 60;
        if (fromPos == toPos) {
            // Within one segment the character moves minus tenths of it from where it stands; for
            // example, 21 to 24 moves three tenths forward.
            jackMovePos = (jackPosPoint[toPos + 1].localPosition - jackPosPoint[toPos].localPosition) / 10 * (float)minus;
            Vector3 lastPos = myTransform.localPosition + jackMovePos;
            for (int i = 0; i < tFrame; ++i)
            {
                myTransform.localPosition += new Vector3(1 * (jackMovePos.x / tFrame), 1 * (jackMovePos.y / tFrame), 0);
                yield return 0;
            }
            // The per-frame steps leave z unchanged and add up float error; snapping to lastPos
            // applies the exact full offset, including z.
            myTransform.localPosition = lastPos;
        }
        else if(toPos >= 5) {
            jackMovePos = jackPosPoint[toPos].localPosition - myTransform.localPosition;
            Vector3 lastPos = myTransform.localPosition + jackMovePos;
            for (int i = 0; i < tFrame; ++i) {
                myTransform.localPosition += new Vector3(jackMovePos.x / tFrame, jackMovePos.y / tFrame, 0);
                yield return 0;
            }
            myTransform.localPosition = lastPos;
        }
        else {
            // Crossing segments below the end takes two straight legs; for example, 17 to 34
            // glides to point 3, then four tenths toward point 4.
            jackMovePos = jackPosPoint[toPos].localPosition - myTransform.localPosition;
            Vector3 lastPos = myTransform.localPosition + jackMovePos;
            for (int i = 0; i < tFrame; ++i) {
                myTransform.localPosition += new Vector3(jackMovePos.x / tFrame, jackMovePos.y / tFrame, 0);
                yield return 0;
            }
            myTransform.localPosition = lastPos;
            jackMovePos = (jackPosPoint[toPos + 1].localPosition - jackPosPoint[toPos].localPosition) / 10 * (float)remainder;
            lastPos = myTransform.localPosition + jackMovePos;
            for (int i = 0; i < tFrame; ++i) {
                myTransform.localPosition += new Vector3(jackMovePos.x / tFrame, jackMovePos.y / tFrame, 0);
                yield return 0;
            }
            myTransform.localPosition = lastPos;
        }
        jackAni.state.SetAnimation(0, jackMsg_Ani[3], jackAni.loop);

        yield return new WaitForSeconds(0.5f);
        
        // Messages appear only when the character is above point 1's height and below this
        // threshold; then half the time idle stays, otherwise Range(0, 3) picks one of the first
        // three animations.
        if(jackPosPoint[1].localPosition.y < myTransform.localPosition.y) {
            if ((jackPosPoint[5].localPosition.y - jackPosPoint[4].localPosition.y/2) > myTransform.localPosition.y){
                int percent = UnityEngine.Random.Range(0, 100);
                if (percent >= 50){
                    jackAni.state.SetAnimation(0, jackMsg_Ani[3], jackAni.loop);
                }else{
                    int randomMsg = UnityEngine.Random.Range(0, 3);
                    jackAni.state.SetAnimation(0, jackMsg_Ani[randomMsg], jackAni.loop);
                }
            }
        }

        yield return new WaitForSeconds(4.0f);
        jackAni.state.SetAnimation(0, jackMsg_Ani[3], jackAni.loop);
    }

    public Transform[] jackPosPoint;

    /// <summary>
    /// Indices 0 to 2 are messages, 3 is idle and 4 is the move animation.
    /// </summary>
    string[] jackMsg_Ani = { "message_1", "message_2", "message_3", "character_idle", "character_move" };
}
