/*
 * Plays the top win money Spine effect on a right object and an optional left one, with animation
 * names built from a level number. StartAni plays the level once and then its loop, and EndAni
 * switches to "1" and hides the objects 0.01 s later through ReleaseAni.
 */
using UnityEngine;

public class BlazingTopWinMoney : MonoBehaviour
{
    public GameObject goLeftAni;
    public GameObject goRightAni;

    Spine.Unity.SkeletonAnimation skaLeft;
    Spine.Unity.SkeletonAnimation skaRight;

    // Use this for initialization
    void Start ()
    {
        // References are cached in Start, so StartAni and EndAni work only after Start has run.
        skaLeft = goLeftAni.GetComponent<Spine.Unity.SkeletonAnimation>();
        skaRight = goRightAni.GetComponent<Spine.Unity.SkeletonAnimation>();

        skaLeft.gameObject.SetActive(false);
        skaRight.gameObject.SetActive(false);
    }

    //@param _isLeftAniOn 왼쪽 연출도 재생할지 여부, _nAniLevel 재생할 애니메이션 단계
    public void StartAni(bool _isLeftAniOn, int _nAniLevel)
    {
        if (_isLeftAniOn)
        {
            skaLeft.state.SetAnimation(0, _nAniLevel.ToString(), false);
            // Queued with delay 0 after the intro, so level 2 plays "2" once and then "2_loop"
            // repeatedly.
            skaLeft.state.AddAnimation(0, _nAniLevel + "_loop", true, 0);
            goLeftAni.SetActive(true);
        }

        skaRight.state.SetAnimation(0, _nAniLevel.ToString(), false);
        skaRight.state.AddAnimation(0, _nAniLevel + "_loop", true, 0);
        goRightAni.SetActive(true);
    }

    public void EndAni()
    {
        if (skaLeft.gameObject.activeSelf)
        {
            skaLeft.state.SetAnimation(0, "1", false);
        }
        if (skaRight.gameObject.active)
        {
            skaRight.state.SetAnimation(0, "1", false);
        }
        
        // ReleaseAni is called by name, so renaming it stops the hiding with no compile error.
        Invoke("ReleaseAni", 0.01f);        
    }

    private void ReleaseAni()
    {
        if (skaLeft.gameObject.activeSelf)
        {
            goLeftAni.SetActive(false);
        }

        goRightAni.SetActive(false);         
    }
}
