/*
 * Drives one pickable box in the panda bonus round. Reset returns it to the looping idle animation
 * with its collider on and reward text hidden. Open turns the collider off, and IsOpen reads that
 * back as the opened state. Open picks a Spine animation from the reward type and whether this box
 * was the player's pick, then for a non-zero value starts a coroutine that shows the reward text
 * after a short delay.
 */
using UnityEngine;
using System.Collections;

public class PandaBonusBox : MonoBehaviour
{

    public Spine.Unity.SkeletonAnimation ani;
    /// <summary>
    /// Read by position in Reset and Open: 0 idle, 1 empty result, 2 and 4 play once before looping
    /// 3 and 5 for picked type 1 and type 2 rewards, and 6 and 7 are the unpicked versions.
    /// </summary>
    public static string[] aniNames = { "idle", "bomb", "freespin", "freespin_loop", "money", "money_loop", "freespin_fail", "money_fail" };
    public tk2dTextMesh txtReward;
    public BoxCollider collider;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Reset()
    {
        ani.AnimationName = aniNames[0];
        ani.loop = true;
        ani.Reset();
        // The collider is fetched lazily here, in IsOpen and in Open, so any of the three may be
        // the first call.
        if(collider == null)
        {
            collider = gameObject.GetComponent<BoxCollider>();
        }
        collider.enabled = true;
        txtReward.gameObject.SetActive(false);
        transform.localScale = Vector3.one;
        transform.gameObject.SetActive(true);
    }

    public bool IsOpen()
    {
        if (collider == null)
        {
            collider = gameObject.GetComponent<BoxCollider>();
        }
        // No separate flag is stored: a disabled collider means Open has run since the last Reset.
        return !collider.enabled;
    }

    public void Open(byte p_type, long p_value, bool p_isSelect = false)
    {
        if (collider == null)
        {
            collider = gameObject.GetComponent<BoxCollider>();
        }
        collider.enabled = false;

        Debug.Log("Open Type " + p_type);
        // A value of 0 plays the one-shot empty animation whatever the type, and the reward text
        // coroutine below is skipped.
        if (p_value == 0)
        {
            ani.AnimationName = aniNames[1];
            ani.loop = false;
            ani.Reset();
        }
        else
        {
            // A non-zero value with a type other than 1 or 2 leaves the current animation as it
            // is.
            if (p_type == 1)
            {
                if (p_isSelect)
                {
                    ani.state.SetAnimation(0, aniNames[2], false);
                    ani.state.AddAnimation(0, aniNames[3], true, 0);
                }
                else
                {
                    ani.state.SetAnimation(0, aniNames[6], false);
                }
            }
            else if (p_type == 2)
            {
                if (p_isSelect)
                {
                    ani.state.SetAnimation(0, aniNames[4], false);
                    ani.state.AddAnimation(0, aniNames[5], true, 0);
                    QuestManager.Instance.CheckCompleteQuest(473, 1);
                }
                else
                {
                    ani.state.SetAnimation(0, aniNames[7], false);
                }
            }
        }

        if (p_value != 0)
            StartCoroutine(OpenItem(p_type, p_value, p_isSelect));
    }

    /// <summary>
    /// Waits 0.333 s, then shows a type 1 value formatted as money and a type 2 value as a
    /// multiplier such as "x3". A picked box gets white text and a sound, while an unpicked one
    /// gets grey text at half brightness. Other types show nothing.
    /// </summary>
    IEnumerator OpenItem(byte p_type, long p_value, bool p_isSelect = false)
    {
        yield return new WaitForSeconds(0.333f);

        if (p_type == 1)
        {
            txtReward.gameObject.SetActive(true);
            txtReward.text = GameManager.Instance.ToStringMoney(p_value);
            if (p_isSelect)
            {
                txtReward.color = new Color(1f, 1f, 1f);
                PandaSlotManager.sndPlayer.playSound(13);
            }
            else
            {
                txtReward.color = new Color(0.5f, 0.5f, 0.5f);
            }
            HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0.0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine, 0, Holoville.HOTween.LoopType.Yoyo);
        }
        else if (p_type == 2)
        {
            txtReward.gameObject.SetActive(true);
            txtReward.text = "x" + p_value;
            if (p_isSelect)
            {
                txtReward.color = new Color(1f, 1f, 1f);
                PandaSlotManager.sndPlayer.playSound(14);
            }
            else
            {
                txtReward.color = new Color(0.5f, 0.5f, 0.5f);
            }

            HotweenAnimation.AlphaFromTo(txtReward, 0f, 1f, 0.0f, 0.5f, Holoville.HOTween.EaseType.EaseInSine, 0, Holoville.HOTween.LoopType.Yoyo);
        }
    }
}
