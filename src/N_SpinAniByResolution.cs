/*
 * Loops one of two Spine animations, chosen by screen shape. On enable it finds the
 * SkeletonAnimation if none is assigned and waits frame by frame until its state exists. It then
 * plays ani4x3Name when N_Utils reports a 4:3 resolution, and ani16x9Name otherwise.
 */
using UnityEngine;
using System.Collections;

public class N_SpinAniByResolution : MonoBehaviour
{
    public string ani16x9Name;
    public string ani4x3Name;
    public Spine.Unity.SkeletonAnimation ani;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        if (ani == null)
        {
            ani = GetComponent<Spine.Unity.SkeletonAnimation>();
        }

        StartCoroutine(waitForAniState());
    }

    IEnumerator waitForAniState()
    {
        while (ani.state == null)
        {
            yield return 0;
        }

        if (N_Utils.is4x3Resolution())
        {
            ani.state.SetAnimation(0, ani4x3Name, true);
        }
        else
        {
            ani.state.SetAnimation(0, ani16x9Name, true);
        }
    }
}
