/*
 * Plays one pop-up target in the bonus game. The pos setter picks a spawn lane, and StartEnemy
 * makes it an offender about 70% of the time or a horse otherwise. A coroutine then walks it out,
 * holds, walks it back and hands it to WWBonusGame.DestroyEnemy. A click cancels that timeline,
 * pauses the movement tween, reports the hit to the manager and runs a short hit sequence that
 * also ends in DestroyEnemy. Set pos before StartEnemy, because the setter fills the start, end,
 * scale and facing that StartEnemy applies.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

public class WWBonusEnemy : MonoBehaviour
{
    public enum TYPE
    {
        OFFENDER = 0,
        HORSE
    }

    public TYPE m_type;
    public GameObject m_offender;
    public GameObject m_horse;

    private Transform myTrans;
    private WWBonusGame bonusGameManager;

    private float rotY;
    private int _pos;

    private Vector3 start;
    private Vector3 end;
    private float zoom = 1.0f;

    private SkeletonAnimation ani;
    private Tweener tweener;

    private void Awake()
    {
        // Uses the first WWBonusGame found in the scene; every exit path reports back to it.
        bonusGameManager = FindObjectOfType<WWBonusGame>();
        myTrans = transform;
    }

    public int pos
    {
        get { return _pos; }
        set
        {
            // Values 1 to 6 select fixed lanes. Odd lanes start at positive x and face rotY 180;
            // even lanes start at negative x and face 0. Lower lanes get larger scales, e.g. lane
            // 3 sits at y -480 with scale 0.9 and lane 6 at y -110 with 0.15. Any other value only
            // stores _pos and keeps the previous start, end, zoom and rotation.
            _pos = value;
            switch (_pos)
            {
                case 1:
                    start = new Vector3(530, -324, 849);
                    end = new Vector3(300, -324, 849);
                    zoom = 0.55f;
                    rotY = 180f;
                    break;
                case 2:
                    start = new Vector3(-700, -330, 849);
                    end = new Vector3(-320, -330, 849);
                    zoom = 0.6f;
                    rotY = 0f;
                    break;
                case 3:
                    start = new Vector3(800, -480, 829);
                    end = new Vector3(480, -480, 829);
                    zoom = 0.9f;
                    rotY = 180f;
                    break;
                case 4:
                    start = new Vector3(-800, -480, 829);
                    end = new Vector3(-500, -480, 829);
                    zoom = 0.8f;
                    rotY = 0f;
                    break;
                case 5:
                    start = new Vector3(340, -170, 869);
                    end = new Vector3(200, -170, 869);
                    zoom = 0.26f;
                    rotY = 180f;
                    break;
                case 6:
                    start = new Vector3(-170, -110, 869);
                    end = new Vector3(-75, -110, 869);
                    zoom = 0.15f;
                    rotY = 0f;
                    break;
            }
        }
    }


    public void StartEnemy()
    {
        // Random.Range over 0..1 falls below 0.7 about 70% of the time, giving an offender;
        // otherwise a horse.
        if (Random.Range(0.0f, 1.0f) < 0.7f)
            m_type = TYPE.OFFENDER;
        else
            m_type = TYPE.HORSE;

        m_offender.SetActive(m_type == TYPE.OFFENDER);
        m_horse.SetActive(m_type == TYPE.HORSE);

        myTrans.localPosition = start;
        myTrans.localScale = new Vector3(zoom , zoom , zoom);
        myTrans.localRotation = Quaternion.Euler(new Vector3(0 , rotY , 0));

        if (m_type == TYPE.OFFENDER)
            StartCoroutine(OffenderAni());
        else
            StartCoroutine(HorseAni());
    }


    /// <summary>
    /// Offender timeline: it walks to end in 0.7 s and shoots at 1.4 s with sound 10. It switches
    /// to "back" 2 s later, returns to start in 0.42 s and is destroyed 1.4 s after that, about 4.8
    /// s in all.
    /// </summary>
    private IEnumerator OffenderAni()
    {
        ani = m_offender.GetComponent<SkeletonAnimation>();
        ani.AnimationName = "move";
        ani.loop = true;
        ani.Reset();

        tweener = HotweenAnimation.MoveTo(myTrans, end, 0, 0.7f, EaseType.Linear);

        yield return new WaitForSeconds(1.4f);

        ani.AnimationName = "shot";
        ani.loop = false;
        ani.Reset();

        WWManager.sndPlayer.playOneDumpSound(10 , 1.0f );

        yield return new WaitForSeconds(2);

        ani.AnimationName = "back";
        ani.loop = true;
        ani.Reset();
        
        myTrans.localRotation =
            Quaternion.Euler(new Vector3(myTrans.localRotation.x, myTrans.localRotation.y != 0 ? 180 : 0,
                myTrans.localRotation.z));

        tweener = HotweenAnimation.MoveTo(myTrans, start, 0, 0.42f, EaseType.Linear);

        yield return new WaitForSeconds(1.4f);

        bonusGameManager.DestroyEnemy(this);
    }

    private IEnumerator OffenderHit()
    {
        yield return new WaitForSeconds(1f);

        bonusGameManager.DestroyEnemy(this);
    }

    /// <summary>
    /// Horse timeline: it runs to end in 2 s, back to start in 2 s, and is destroyed after about 4
    /// s.
    /// </summary>
    private IEnumerator HorseAni()
    {
        ani = m_horse.GetComponent<SkeletonAnimation>();
        ani.AnimationName = "move";
        ani.loop = true;
        ani.Reset();

        tweener = HotweenAnimation.MoveTo(myTrans, end, 0, 2, EaseType.Linear);
        WWManager.sndPlayer.playOneDumpSound(15 , 1.5f );
        yield return new WaitForSeconds(2.0f);

        myTrans.localRotation =
            Quaternion.Euler(new Vector3(myTrans.localRotation.x, myTrans.localRotation.y != 0 ? 180 : 0,
                myTrans.localRotation.z));

        tweener = HotweenAnimation.MoveTo(myTrans, start, 0, 2, EaseType.Linear);
        yield return new WaitForSeconds(2);

        bonusGameManager.DestroyEnemy(this);
    }

    private IEnumerator HorseAniAfterHit()
    {
        // After a hit, the horse waits 2.267 s, plays sound 16, runs back to start in 2 s and is
        // then destroyed.
        yield return new WaitForSeconds(2.267f);

        WWManager.sndPlayer.playOneDumpSound(16 , 1.5f );
        tweener = HotweenAnimation.MoveTo(myTrans, start, 0, 2, EaseType.Linear);
        yield return new WaitForSeconds(2);

        bonusGameManager.DestroyEnemy(this);
    }

    private void OnClick()
    {
        // Stopping every coroutine cancels the pending timeline, so only the hit sequence started
        // below calls DestroyEnemy. Pausing the tweener freezes the figure where it was clicked.
        StopAllCoroutines();
        HOTween.Pause(tweener);

        WWManager.sndPlayer.playSound(10);

        if (m_type == TYPE.OFFENDER)
        {
            // Disables the collider on the offender object so it stops receiving clicks during the
            // 1 s before it is destroyed.
            BoxCollider col = m_offender.GetComponent<BoxCollider>();
            col.enabled = false;

            bonusGameManager.OnClickOffender();

            StartCoroutine(OffenderHit());
            WWManager.sndPlayer.playSound(19);

            ani.AnimationName = "damage";
            ani.loop = false;
            ani.Reset();
        }
        else if (m_type == TYPE.HORSE)
        {
            ani.AnimationName = "damage";
            ani.loop = false;
            ani.Reset();

            StartCoroutine(HorseAniAfterHit());

            // A hit horse is reported to the manager as a background click, not as an offender
            // hit.
            bonusGameManager.OnClickBackground();
        }
        else
        {
            bonusGameManager.OnClickBackground();
        }
    }
}
