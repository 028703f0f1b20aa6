/*
 * Flicks a wheel's pointer. Each collision with a new segment collider named "WheelColl" plays a
 * tick sound, rotates the ticker to 55 and then back to 0, and the rotation is faster the more
 * negative nWheel.nowSpd is.
 */
using Holoville.HOTween;
using UnityEngine;

public class RL_WheelTicker : N_WheelRot
{
    /// <summary>
    /// Last segment number hit; it starts at -1 so the first contact always ticks.
    /// </summary>
    int hitName = -1;
    public N_WheelRot nWheel;
    Tweener tweenAni;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.transform.name != "WheelColl")
        {
            return;
        }

        // The segment number comes from the parent's name; a non-numeric name throws.
        int hitNum = int.Parse(coll.transform.parent.name);

        if (hitName != hitNum)
        {
            RouletteManager.sndPlayer.playSound(SOUND_INDEX.SND606);
            tickAni(nWheel.nowSpd);
        }

        hitName = hitNum;
    }


    void tickAni(float p_tickPow)
    {
        if (tweenAni != null)
        {
            HotweenAnimation.DestoryAnimation(tweenAni);
        }

        // For example, nowSpd -0.5 falls in the middle band and rotates over 0.3 s; -0.1 takes 0.5
        // s and -0.9 takes 0.1 s.
        if (p_tickPow > -0.2f)
        {
            tweenAni = HotweenAnimation.RotRotateTo(this, 55f, 0f, 0.5f, EaseType.Linear, tickBack);
        }
        else if (p_tickPow > -0.7f)
        {
            tweenAni = HotweenAnimation.RotRotateTo(this, 55f, 0f, 0.3f, EaseType.Linear, tickBack);
        }
        else
        {
            tweenAni = HotweenAnimation.RotRotateTo(this, 55f, 0f, 0.1f, EaseType.Linear, tickBack);
        }
    }

    public void tickBack()
    {
        // The forward tween is destroyed before the 0.1 s return to 0 starts.
        if (tweenAni != null)
        {
            HotweenAnimation.DestoryAnimation(tweenAni);
        }

        tweenAni = HotweenAnimation.RotRotateTo(this, 0f, 0f, 0.1f, EaseType.Linear, null);
    }
}
