/*
 * Runs a timed shooting bonus round followed by a box-picking reward. The first background tap
 * starts a 20-second countdown and an enemy spawner, and each tap or hit spends one of seven
 * bullets. When bullets or time run out, the hit count goes to the game server and the round waits
 * for setResult to store the reply. That reply fills the boxes the player opens, and a single
 * result packet is sent at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;

public class WWBonusGame : MonoBehaviour
{
    private WWObjManager objManager;
    private WWManager wwManager;

    /// <summary>
    /// Keeps the result packet from being sent twice; it is cleared at the start of each round.
    /// </summary>
    private bool sent;

    public GameObject commonUIObj;
    public GameObject readyUIObj;
    public GameObject rewardUIObj;
    public GameObject gameOverUIObj;

    /// <summary>
    /// Every shot, hit or miss, spends one of the 7 bullets, and reaching 0 ends the round.
    /// </summary>
    private int remainBulletCount;
    private int hitCount;
    public Spine.Unity.SkeletonAnimation revolver;

    public tk2dTextMesh txtTime;
    public tk2dTextMesh txtCollectedOpenableBoxCount;

    /// <summary>
    /// Once set, taps neither shoot nor count hits.
    /// </summary>
    private bool bTimeout;

    public Transform bonusEnemyPref;
    public WWBonusBox[] boxes;

    private List<WWBonusEnemy> enemyList = new List<WWBonusEnemy>();

    private void Awake()
    {
        objManager = FindObjectOfType<WWObjManager>();
        wwManager = FindObjectOfType<WWManager>();
    }

    void OnEnable()
    {
        StartCoroutine(ReadyForGameAni());
    }

    IEnumerator ReadyForGameAni()
    {
        WWManager.sndPlayer.stopBGM();
        WWManager.sndPlayer.playSound(14);

        sent = false;

        commonUIObj.SetActive(false);
        readyUIObj.SetActive(false);
        rewardUIObj.SetActive(false);
        gameOverUIObj.SetActive(false);

        StartCoroutine(wwManager.RescaleBackground(1f, 0f, 1.5f, false));

        // The 1.6 s wait lets the 1.5 s background rescale finish before the ready UI appears.
        yield return new WaitForSeconds(1.6f);

        commonUIObj.SetActive(true);
        readyUIObj.SetActive(true);

        readyUIObj.transform.Find("text").GetComponent<SysFontText>().Text = StringPack.STRING_CLICK_YOUR_SCREEN;

        txtTime.text = "20";

        // This is the preview shown before any hit; setResult later overwrites it with the
        // server's count.
        remainOpenableBoxCount = 1;
        remainBulletCount = 7;
        hitCount = 0;
        txtCollectedOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;

        revolver.AnimationName = "ready";
        revolver.loop = false;
        revolver.Reset();
    }

    public void OnClickBackground()
    {
        // While the ready screen is up, a tap starts the round; after that, a tap fires a missed
        // shot until time runs out.
        if (readyUIObj.activeSelf)
        {
            WWManager.sndPlayer.playSound(1);

            readyUIObj.SetActive(false);
            WWManager.sndPlayer.playBGM(23);
            StartCoroutine(CountDown());
        }
        else if (commonUIObj.activeSelf)
        {
            if (!bTimeout)
            {
                Shoot();
            }
        }
    }

    public void OnClickOffender()
    {
        // Hits map to a previewed box count: 1-2 hits give 2, 3-4 give 3, 5-6 give 4 and 7 give 5.
        // The shot below is attempted even when the hit is not counted.
        if ((remainBulletCount > 0) && (hitCount < 7) && !bTimeout)
        {
            hitCount++;
            if (hitCount == 7)
            {
                remainOpenableBoxCount = 5;
            }
            else if (hitCount > 4)
            {
                remainOpenableBoxCount = 4;
            }
            else if (hitCount > 2)
            {
                remainOpenableBoxCount = 3;
            }
            else if (hitCount > 0)
            {
                remainOpenableBoxCount = 2;
            }
            txtCollectedOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;
        }
        Shoot();
    }

    private void Shoot()
    {
        if (remainBulletCount > 0)
        {
            if (!bTimeout)
            {
                remainBulletCount--;
                WWManager.sndPlayer.playSound(10);

                // After the decrement, the first shot plays "fire_1" and the seventh plays
                // "fire_7".
                revolver.AnimationName = string.Format("fire_{0}", 7 - remainBulletCount);
                revolver.loop = false;
                revolver.Reset();

                if (remainBulletCount == 0)
                {
                    // Ends CountDown and the CreateEnemy chain so the timer cannot end the round a
                    // second time.
                    StopAllCoroutines();
                    StartCoroutine(GameOverUIObj());
                }
            }
        }
    }

    IEnumerator CountDown()
    {
        bTimeout = false;

        StartCoroutine(CreateEnemy());

        // Counts 20 down to 0 inclusive, which is 21 ticks about a second apart; values below 10
        // are zero-padded, e.g. 9 shows as "09".
        int time = 20;
        while (time >= 0)
        {
            if (time < 10)
            {
                txtTime.text = string.Format("0{0}", time);
            }
            else
            {
                txtTime.text = string.Empty + time;
            }
            yield return new WaitForSeconds(1f);
            time--;
        }

        bTimeout = true;

        StopAllCoroutines();
        StartCoroutine(GameOverUIObj());
    }

    IEnumerator CreateEnemy()
    {
        // Waits a random 0.5 to 1.5 s, then adds at most one enemy while fewer than 6 exist.
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));

        if (enemyList.Count < 6)
        {
            int pos = 0;
            bool found = false;

            do
            {
                yield return 0;

                // Slot weights are 1 at 35%, 2 at 25%, 3 at 15%, and 5 and 6 at 12.5% each, so
                // prob 0.7 gives slot 3. A slot already held by a live enemy is redrawn on the
                // next frame.
                float prob = Random.Range(0f, 1f);
                found = false;

                if (prob < 0.35f)
                {
                    pos = 1;
                }
                else if (prob < 0.6f)
                {
                    pos = 2;
                }
                else if (prob < 0.75f)
                {
                    pos = 3;
                }
                else if (prob < 0.875f)
                {
                    pos = 5;
                }
                else
                {
                    pos = 6;
                }

                foreach (WWBonusEnemy e in enemyList)
                {
                    if (e.pos == pos)
                    {
                        found = true;
                        break;
                    }
                }
            } while (found);

            Transform enemy = Instantiate(bonusEnemyPref) as Transform;
            WWBonusEnemy ee = enemy.GetComponent<WWBonusEnemy>();
            ee.pos = pos;
            enemyList.Add(ee);
            ee.StartEnemy();
        }

        // Restarts itself, so spawning goes on until StopAllCoroutines ends the chain.
        StartCoroutine(CreateEnemy());
    }

    MPSC_SL67_BONUS_INFO pck = null;

    IEnumerator GameOverUIObj()
    {
        // Cleared before the request so a reply from an earlier round cannot end the wait below.
        pck = null;
        NetworkManager.SendPacketToGame(new MPCS_SL67_BONUS_INFO_REQ
            {
                HWord = FPPacketSL67.HPD_SL67,
                LWord = FPPacketSL67.MPCS_SL67_BONUS_INFO_REQ_TAG,
                bHitsCnt = (byte) hitCount
            }
        );

        yield return new WaitForSeconds(1f);

        WWManager.sndPlayer.stopBGM();

        // Walks backwards because DestroyEnemy removes each entry from enemyList.
        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            DestroyEnemy(enemyList[i]);
        }

        commonUIObj.SetActive(false);
        gameOverUIObj.SetActive(true);

        yield return new WaitForSeconds(3f);

        // Polls every 0.2 s until setResult has stored the reply.
        while (pck == null)
        {
            yield return new WaitForSeconds(0.2f);
        }

        gameOverUIObj.SetActive(false);
        rewardUIObj.SetActive(true);

        if (boxes != null)
        {
			foreach (WWBonusBox box in boxes)
			{
				box.Reset();
			}
        }
    }

    int remainOpenableBoxCount;
    public tk2dTextMesh txtRemainOpenableBoxCount;

    /// <summary>
    /// Storing pck releases the wait in GameOverUIObj, and the picks left reset to the server's
    /// bPresentCnt.
    /// </summary>
    public void setResult(MPSC_SL67_BONUS_INFO pck)
    {
        this.pck = pck;
        remainOpenableBoxCount = pck.bonusInfo.bPresentCnt;
        txtRemainOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;
    }

    private object oncloselock = new object();

    void OnClickBox(tk2dUIItem item)
    {
        if (remainOpenableBoxCount == 0)
        {
            return;
        }

        WWBonusBox box = item.gameObject.GetComponent<WWBonusBox>();
        if (box.IsOpen() == true)
            return;

        // The reward index is bPresentCnt minus the picks left, so with bPresentCnt 3 the picks
        // use entries 0, 1 and 2 in order, whichever box is tapped. The payout is dwBetMoney times
        // that entry's multiplier, computed as a long.
        if (pck.bonusInfo.bPresentCnt - remainOpenableBoxCount < 0)
            return;

        WWManager.sndPlayer.playSound(1);
        box.Open((MS_BONUS_INFO.BONUS_TYPE) pck.bonusInfo.bPresentType[pck.bonusInfo.bPresentCnt - remainOpenableBoxCount],
                (long) pck.bonusInfo.dwBetMoney * pck.bonusInfo.bPresentMultiply[pck.bonusInfo.bPresentCnt - remainOpenableBoxCount]);
        remainOpenableBoxCount--;

        txtRemainOpenableBoxCount.text = string.Empty + remainOpenableBoxCount;

        WWManager.sndPlayer.playOneSound(17, 0.8f);
        StartCoroutine(OnOpenBoxAni(item));
    }

    IEnumerator OnOpenBoxAni(tk2dUIItem item)
    {
        yield return new WaitForSeconds(1.833f);

        // Only the animation that finds no picks left and nothing sent goes on to reveal the other
        // boxes and send the result.
        lock (oncloselock)
        {
            // 셀렉트가 끝이나고 3초후에 결과요청
            if (!sent && remainOpenableBoxCount == 0)
            {
                yield return new WaitForSeconds(1f);

                // Unpicked boxes take entries from index bPresentCnt onward, in the order of the
                // boxes array.
                int idx = pck.bonusInfo.bPresentCnt;
                foreach (WWBonusBox box in boxes)
                {
                    if (!box.IsOpen())
                    {
						//상자 오픈
						box.NonChoiceBoxOpen((MS_BONUS_INFO.BONUS_TYPE)pck.bonusInfo.bPresentType[idx],
                                (long)pck.bonusInfo.dwBetMoney * pck.bonusInfo.bPresentMultiply[idx]);
						idx++;
                    }
                }

                yield return new WaitForSeconds(1.833f);

                if (!sent)
                {
                    sent = true;
                    NetworkManager.SendPacketToGame(new MPCS_SL67_BONUS_RESULT
                        {
                            HWord = FPPacketSL67.HPD_SL67,
                            LWord = FPPacketSL67.MPCS_SL67_BONUS_RESULT_TAG
                        }
                    );

                    yield return new WaitForSeconds(4f);

                    rewardUIObj.SetActive(false);
                    StartCoroutine(CloseGameAni());
                }
            }
        }

        yield return 0;
    }

    #region Enemy
    /// <summary>
    /// Removing the enemy from the list frees the slot and the count that the spawner checks.
    /// </summary>
    public void DestroyEnemy(WWBonusEnemy e)
    {
        enemyList.Remove(e);
        Destroy(e.gameObject);
    }
    #endregion

    /// <summary>
    /// Notifies the manager and rescales the background, then after 1.6 s hides this object and
    /// restores the main UI.
    /// </summary>
    IEnumerator CloseGameAni()
    {
        wwManager.OnCloseBonusGame();

        StartCoroutine(wwManager.RescaleBackground(1.5f, 0f, 1.5f, false));

        yield return new WaitForSeconds(1.6f);

        gameObject.SetActive(false);

        objManager.Reload(0);
        objManager.AllUIShow();
    }
}
