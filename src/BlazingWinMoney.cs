/*
 * Caches the Spine animations of the money objects and hides them at start; OffWinAni sets each to
 * "01" and hides them all after 0.01 s.
 */
using UnityEngine;
using System.Collections;

public class BlazingWinMoney : MonoBehaviour
{
    public GameObject[] arrGoMoney;

    Spine.Unity.SkeletonAnimation[] arrSkaMoney;

    // Use this for initialization
    void Start()
    {
        arrSkaMoney = new Spine.Unity.SkeletonAnimation[arrGoMoney.Length];
        for (int i = 0; i < arrGoMoney.Length; ++i)
        {
            arrSkaMoney[i] = arrGoMoney[i].GetComponent<Spine.Unity.SkeletonAnimation>();
            arrGoMoney[i].SetActive(false);
        }
    }

    public void StartWinAni()
    {
    }

    public void OffWinAni()
    {
        for (int i = 0; i < arrGoMoney.Length; ++i)
        {
            arrSkaMoney[i].state.SetAnimation(0, "01", false);
        }

        // The coroutine is started by name, so renaming OffDelay stops it with no compile error.
        StartCoroutine("OffDelay");
    }

    private IEnumerator OffDelay()
    {
        yield return new WaitForSeconds(0.01f);

        for (int i = 0; i < arrGoMoney.Length; ++i)
        {
            arrSkaMoney[i].gameObject.SetActive(false);
        }
    }
}
