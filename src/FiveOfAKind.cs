/*
 * Plays a short banner each time the object is enabled: an optional sound, a scale pop, a
 * two-second hold, then a slide to the right. OnEnable kills leftover tweens and clears the quest
 * index before starting the playFOAK coroutine. A quest index that FiveOfAKindQuestComplete stores
 * while the banner runs is reported to QuestManager after the slide. OnDisable pushes the object
 * 200 units back along z.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class FiveOfAKind : MonoBehaviour
{
    /// <summary>
    /// Holds the pop tween, the settle tween and the slide tween, so OnEnable can destroy any that
    /// are still running from an earlier showing.
    /// </summary>
    Tweener[] tweeners = new Tweener[3];
    int questIdx = -1;
    
    // Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnEnable()
    {
        // The index is cleared before the coroutine starts. To be reported, it has to arrive
        // during the roughly 2.7 s run (0.2 + 2 + 0.5).
        questIdx = -1;
        for (int i = 0; i < tweeners.Length; ++i)
        {
            if (tweeners[i] != null)
            {
                HotweenAnimation.DestoryAnimation(tweeners[i]);
            }
            tweeners[i] = null;
        }
        StartCoroutine("playFOAK");
    }

    public void FiveOfAKindQuestComplete(int p_questIdx)
    {
        questIdx = p_questIdx;
    }

    IEnumerator playFOAK()
    {
        // The sound plays only when clip slot 0 is assigned.
        if(transform.GetComponent<N_SoundPlayer>().soundClips[0] != null)
        {
            transform.GetComponent<N_SoundPlayer>().playSound(0);
        }

        yield return new WaitForSeconds(0.2f);
        // Resetting the position undoes the slide-out of the previous showing before the pop
        // starts.
        transform.localPosition = Vector3.zero;
        tweeners[0] = HotweenAnimation.ScaleFromTo(transform, Vector3.one * 3.5f, Vector3.one * 0.95f, 0f, 0.1f, EaseType.Linear, null, 0, LoopType.Yoyo);
        tweeners[1] = HotweenAnimation.ScaleTo(transform, Vector3.one, 0.16f, 0.05f, EaseType.Linear);

        yield return new WaitForSeconds(2f);

        // The banner slides 1200 units to the right in 0.5 s, and the wait below matches that
        // time.
        tweeners[2] = HotweenAnimation.MoveTo(transform, Vector3.right * 1200, 0f, 0.5f, EaseType.Linear);
        yield return new WaitForSeconds(0.5f);

        // -1 means no quest was reported during this showing.
        if (questIdx != -1)
        {
            Debug.Log("ggggggg"+questIdx);
            QuestManager.Instance.CheckCompleteQuest(questIdx);
        }
    }

    void OnDisable()
    {
        transform.localPosition = Vector3.back * 200;
    }
}
