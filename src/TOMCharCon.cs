/*
 * Animates one of two idle characters chosen by type: 0 is a man who switches at random among
 * three idle clips, and any other value is a dog that walks back and forth around its start
 * position. The dog's cycle is a state machine in curDogStep. DogMoveIn walks it in from the left,
 * each finished tween calls dogMoveDone, which sits the dog and starts DogAniAI, and that
 * coroutine waits, queues "move" and calls UpdateDogPos for the next leg. ManUpdateAni,
 * StartManAni, DogMoveIn and UpdateDogPos each destroy moveTween and stop all coroutines first, so
 * only one walk and one timer run at a time.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Holoville.HOTween;

public class TOMCharCon : MonoBehaviour
{
    public SkeletonAnimation charAni;    
    Transform myTransform;
    /// <summary>
    /// Captured in Start before the first move; every target position is an offset from it.
    /// </summary>
    Vector3  firstPos;
    Tweener moveTween;
    public int type;

    void Start()
    {
        myTransform  = transform;
        firstPos     = myTransform.localPosition;
        // Runs once from Start, so type must be set before the object first starts.
        ranMoveIn();
    }
    void OnEnable()
    {
        curDogStep = eDogAniStep.MOVE_CENTER_LEFT;
    }
    void Update()
    {
    }

    public void ranMoveIn()
    {
        if (type == 0)
        {
            StartManAni("ilde");
            return;
        }
        DogMoveIn();
    }  

    eManAniStep curManStep;
    /// <summary>
    /// Waits according to the clip just queued (11 to 15 s after the looping idle, 2 s or 3 s after
    /// the other two), then picks the next clip: 50% "ilde", 25% "ilde2", 25% "ilde3".
    /// </summary>
    IEnumerator ManAniAI()
    {
        while(true)
        {
            float ranTime = UnityEngine.Random.Range(11f, 15f);
            if (curManStep == TOMCharCon.eManAniStep.IDLE1)  
            {
                yield return new WaitForSeconds(ranTime);
            }
            else if (curManStep == TOMCharCon.eManAniStep.IDLE2)
            {
                yield return new WaitForSeconds(2f);
            }
            else if (curManStep == TOMCharCon.eManAniStep.IDLE3)
            {
                yield return new WaitForSeconds(3f);
            }            
            float ran = UnityEngine.Random.Range(0.0f, 1f);
            if (ran >= 0.5f && ran <= 1f)
            {
                // ManUpdateAni stops all coroutines, this loop included, and starts a new one, so
                // only one loop is ever active.
                ManUpdateAni("ilde");
            }
            else if (ran >= 0.25f && ran < 0.5f)
            {
                ManUpdateAni("ilde2");
            }
            else
            {
                ManUpdateAni("ilde3");
            }
        }
    }

    bool isInsertDogAni = false;
    /// <summary>
    /// After a sit it waits 10 s when the dog has just finished a leg to one of the outer targets
    /// and 4 s otherwise, then queues walking and starts the next leg.
    /// </summary>
    IEnumerator DogAniAI()
    {
        if (isInsertDogAni)
        {
            if (curDogStep == eDogAniStep.MOVE_CENTER_RIGHT || curDogStep == eDogAniStep.MOVE_CENTER_LEFT)
            {
                yield return new WaitForSeconds(10f);
            }
            else
            {
                yield return new WaitForSeconds(4f);
            }

            isInsertDogAni = false;
        }

        addDogMotion("move", "move");
        UpdateDogPos();
        yield return new WaitForSeconds(0.1f);        
    }

    public void ManUpdateAni(string aniName)
    {
        if (moveTween != null)
        {
            HotweenAnimation.DestoryAnimation(moveTween);
        }
        charAni.timeScale = 1;
        StopAllCoroutines();
        bool bLoop = false;
        if (aniName.Equals("ilde2"))
        {
            curManStep = eManAniStep.IDLE2;
            bLoop = false;
        }
        else if (aniName.Equals("ilde3"))
        {
            curManStep = eManAniStep.IDLE3;
            bLoop = false;
        }
        else
        {
            curManStep = eManAniStep.IDLE1;
            bLoop = true;
        }
        // Queued with zero delay, so the new clip begins when the current one finishes rather than
        // cutting it off.
        charAni.state.AddAnimation(0,aniName, bLoop,0);
        StartCoroutine(ManAniAI());
    }

    public void StartManAni(string aniName)
    {
        if (moveTween != null)
        {
            HotweenAnimation.DestoryAnimation(moveTween);
        }
        charAni.timeScale = 1;
        StopAllCoroutines();
        charAni.loop = true;
        charAni.state.SetAnimation(0, aniName, true);        
        StartCoroutine(ManAniAI());
    }

    enum eManAniStep
    {
        IDLE1,
        IDLE2,
        IDLE3
    };

    enum eDogAniStep
    {
        MOVE_LEFT_CENTER,
        STOP_CENTER_RIGHT,
        MOVE_CENTER_RIGHT,
        MOVE_RIGHT_CENTER,
        STOP_CENTER_LEFT,
        MOVE_CENTER_LEFT,
    }
    eDogAniStep curDogStep = eDogAniStep.MOVE_CENTER_LEFT;
    public void DogMoveIn()
    {
        curDogStep = eDogAniStep.STOP_CENTER_RIGHT;

        if (moveTween != null)
        {
            HotweenAnimation.DestoryAnimation(moveTween);
        }

        charAni.timeScale = 1;
        StopAllCoroutines();

        charAni.state.SetAnimation(0, "move", true);
        // Starts 260 units left of home, facing the walking direction, and walks home over 2 s.
        myTransform.localPosition = firstPos + Vector3.left * 260f;
        myTransform.localRotation = Quaternion.Euler(new Vector3(myTransform.localRotation.x, 180, myTransform.localRotation.z));
        moveTween  = HotweenAnimation.MoveTo(myTransform, firstPos, 0, 2f, Holoville.HOTween.EaseType.Linear, new Holoville.HOTween.Core.TweenDelegate.TweenCallback(dogMoveDone));
    }
    float dogAniMoveRate = 1f;
    /// <summary>
    /// Both branches give 75 units per second: 300 units take 4 s and 1200 take 16 s, so a 600-unit
    /// leg lasts 8 s.
    /// </summary>
    float GetMoveTimeRate(float totalMove, bool isLeft)
    {
        float aderr = 0f;
        if (isLeft)
        {
            aderr = (4f) * (totalMove / 300f);
        }
        else
        {
            aderr = (16f) * (totalMove / 1200f);
        }
        
        return Mathf.Abs(aderr);
    }

    /// <summary>
    /// Both branches compute |385 + posX|, e.g. posX = 100 gives 485 and posX = -85 gives 300.
    /// </summary>
    float getWidth(float posX)
    {
        float width = 0;
        if (posX >= 0)
        {
            width = 385 + posX;
        }
        else
        {
            width = 385 - Mathf.Abs(posX);
        }
        return Mathf.Abs(width);
    }

    Vector3 tempPos; // 다음 이동할 타겟 포지션
    /// <summary>
    /// Advances the cycle STOP_CENTER_RIGHT, MOVE_CENTER_RIGHT, MOVE_RIGHT_CENTER, MOVE_CENTER_LEFT
    /// and back again; the new step names the leg being started, and its duration comes from the
    /// current x. For example, at x = -85 the right leg lasts GetMoveTimeRate(1200 - 300) = 12 s.
    /// </summary>
    public void UpdateDogPos()
    {
        float rotY = 0f;
        float aderr = 0f;
        if (curDogStep == eDogAniStep.STOP_CENTER_RIGHT)
        {
            curDogStep = eDogAniStep.MOVE_CENTER_RIGHT;
            tempPos = new Vector3(firstPos.x + 1200, firstPos.y, firstPos.z);
            rotY = 180f;                       
            aderr = GetMoveTimeRate(1200f - getWidth(myTransform.localPosition.x), false);
        }
        else if (curDogStep == eDogAniStep.MOVE_CENTER_RIGHT)
        {
            curDogStep = eDogAniStep.MOVE_RIGHT_CENTER;
            tempPos = firstPos;
            rotY = 0;
            aderr = GetMoveTimeRate(getWidth(myTransform.localPosition.x), false);
        }
        else if (curDogStep == eDogAniStep.MOVE_RIGHT_CENTER)
        {
            curDogStep = eDogAniStep.MOVE_CENTER_LEFT;
            tempPos = new Vector3(firstPos.x - 300, firstPos.y, firstPos.z);
            rotY = 0;                       
            aderr = GetMoveTimeRate(300f - getWidth(myTransform.localPosition.x), true);
        }
        else if (curDogStep == eDogAniStep.MOVE_CENTER_LEFT)
        {
            curDogStep = eDogAniStep.STOP_CENTER_RIGHT;
            tempPos = firstPos;
            rotY = 180;
            aderr = GetMoveTimeRate(getWidth(myTransform.localPosition.x), true);
        }
        Debug.Log("dogSpeed time : " + aderr);
        if (moveTween != null)
        {
            HotweenAnimation.DestoryAnimation(moveTween);
        }
        charAni.timeScale = 1;
        // This also stops the DogAniAI run that called this method, which has nothing left to do
        // after this call.
        StopAllCoroutines();

        myTransform.localRotation = Quaternion.Euler(new Vector3(myTransform.localRotation.x, rotY, myTransform.localRotation.z));
        moveTween = HotweenAnimation.MoveTo(myTransform, tempPos, 0, aderr, Holoville.HOTween.EaseType.Linear, new Holoville.HOTween.Core.TweenDelegate.TweenCallback(dogMoveDone));
    }

    /// <summary>
    /// Every walk tween ends here, and so does every sit interruption, through isInsertDogAni,
    /// which makes DogAniAI wait before the next leg.
    /// </summary>
    public void dogMoveDone()
    {
        isInsertDogAni = true;
        moveTween.Pause();
        charAni.timeScale = 1;
        setDogMotion("sit", "sit");
        setDogIdle();
    }    
    
    public void setDogMotion(string p_motion, string p_idle)
    {
        stopDogIdleAni();
        charAni.state.SetAnimation(0, p_motion, true);
    }

    public void addDogMotion(string p_idleName, string p_aniName)
    {
        charAni.state.AddAnimation(0, p_idleName, true, 0);
    }

    public void setDogIdle()
    {
        // DogAniAI is started by name so that this string-based stop can cancel a pending run
        // before a new one begins.
        StopCoroutine("DogAniAI");
        StartCoroutine("DogAniAI");        
    }

    void stopDogIdleAni()
    {
        StopCoroutine("DogAniAI");
    }

    /// <summary>
    /// Steps curDogStep one place back in the UpdateDogPos cycle, so the next UpdateDogPos replays
    /// the interrupted leg toward the same target, timed from wherever the dog stopped.
    /// </summary>
    void SwitchStep()
    {
        if (curDogStep == eDogAniStep.MOVE_CENTER_RIGHT)
        {
            curDogStep = eDogAniStep.STOP_CENTER_RIGHT;
        }
        else if (curDogStep == eDogAniStep.MOVE_RIGHT_CENTER)
        {
            curDogStep = eDogAniStep.MOVE_CENTER_RIGHT;
        }
        else if (curDogStep == eDogAniStep.MOVE_CENTER_LEFT)
        {
            curDogStep = eDogAniStep.MOVE_RIGHT_CENTER;
        }       
        else if (curDogStep == eDogAniStep.STOP_CENTER_RIGHT)
        {
            curDogStep = eDogAniStep.MOVE_CENTER_LEFT;
        }      
    }

    public void OnCliCkDog()
    {
        Debug.Log("OnCliCkDog");
        // Clicks while the dog sits are ignored, so a sit already in progress is not restarted.
        if (charAni.AnimationName == "sit")
        {
            Debug.Log("dog ani is sit => return");
            return;
        }
       
        // The walk tween is destroyed without a completion call, so this handler has to queue the
        // sit and restart DogAniAI itself.
        isInsertDogAni = true;
        if (moveTween != null)
        {
            HotweenAnimation.DestoryAnimation(moveTween);
        }
        float aderr = UnityEngine.Random.Range(0f, 1f);
        if (aderr >= 0.5f)
        {
            TOMSlotManager.sndPlayer.playSound(25);
        }
        else
        {
            TOMSlotManager.sndPlayer.playSound(26);
        }
        SwitchStep();        
        addDogMotion("sit", "sit");
        setDogIdle();
    }
}
