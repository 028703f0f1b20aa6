/*
 * Animates the characters of the slot scene. Alice and the rabbit walk repeatedly along a fixed
 * path of eight local points, and on demand a large Alice grows in while the potion table and gate
 * slide aside. Start records the table, gate and character positions and then starts the walk
 * loop. moveLeft restarts the loop and aliceStop halts every coroutine. potionTableBack tweens the
 * table and gate back to the positions saved in Start, so Start must have run first.
 */
using UnityEngine;
using System.Collections;

public class AliceSlotCharCon : MonoBehaviour {

    public Spine.Unity.SkeletonAnimation aliceAni;
    public Spine.Unity.SkeletonAnimation rabitAni;

    public Transform[] aniTrans;

    public Vector3[] startPos = new Vector3[2];

    /// <summary>
    /// Waypoints walked in order at 100 units per second. The first leg, from (621,114) to
    /// (444,83), is about 180 units long and takes roughly 1.8 seconds.
    /// </summary>
    Vector2[] movePosArr = new Vector2[8]
    {
new Vector2(621f, 114f),
 new Vector2(444f, 83f) ,
new Vector2(239f, 40f) ,
new Vector2(26f, 64f) ,
new Vector2(-169f, 94f),
new Vector2(-369f, 89f),
new Vector2(-550f, 75f),
new Vector2(-719f, 95f)
    };

    Vector3 potionTableFirstPos, gateTranFirstPos;

    AliceSlotManager slotManager;

    public Transform bigAliceP;

    public bool isAliceChanging = false;

    public Spine.Unity.SkeletonAnimation backAliceBig;
    public Spine.Unity.SkeletonAnimation frontAliceBig;

    public Transform potionTableTran;
    public Transform gateTran;

	// Use this for initialization
	void Start () 
    {
        // Every aspect other than 4:3 shrinks the big Alice to 90 percent scale.
        if (!N_Utils.is4x3Resolution())
        {
            bigAliceP.localScale = Vector3.one * 0.9f;
        }

        slotManager = FindObjectOfType<AliceSlotManager>();

        potionTableFirstPos = potionTableTran.localPosition;
        gateTranFirstPos = gateTran.localPosition;

        startPos[0] = aniTrans[0].localPosition;
        startPos[1] = aniTrans[1].localPosition;

		moveLeft();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void moveLeft()
    {
        aliceAni.state.SetAnimation(0, "alice", true);
        rabitAni.state.SetAnimation(0, "rabit", true);

        // Stopping all three loops by name before restarting makes a repeat call begin cleanly
        // from the start positions instead of stacking walks.
        StopCoroutine("rabitMoveToPoints");
        StopCoroutine("aliceMoveToPoints");
        StopCoroutine("moveLeftInterval");

        StartCoroutine("moveLeftInterval");
    }

    IEnumerator moveLeftInterval()
    {
        float moveTerm = 7f;

        while (true)
        {

            StartCoroutine("rabitMoveToPoints");
            // Only Alice's walk is awaited. After she reaches the last point the loop waits 7
            // seconds and then starts both walks again.
            yield return StartCoroutine("aliceMoveToPoints");
            yield return new WaitForSeconds(moveTerm);
        }

    }

    IEnumerator aliceMoveToPoints()
    {
        aniTrans[0].localPosition = startPos[0];

        // Alice starts 2 seconds after the rabbit, which starts at once.
        yield return new WaitForSeconds(2f);

        for (int i = 0; i < movePosArr.Length; i++)
        {
            Vector3 tTargetPos = new Vector3(movePosArr[i].x, movePosArr[i].y, aniTrans[0].localPosition.z);

            // MoveTowards never overshoots its target, so the distance reaches zero and the loop
            // moves on to the next point.
            while (Vector3.Distance(tTargetPos, aniTrans[0].localPosition) > 0.001f)
            {
                aniTrans[0].localPosition = Vector3.MoveTowards(aniTrans[0].localPosition
                    , tTargetPos, Time.deltaTime * 100f);
                yield return 0;
            }
        }
    }

    IEnumerator rabitMoveToPoints()
    {
        aniTrans[1].localPosition = startPos[1];

        for (int i = 0; i < movePosArr.Length; i++)
        {
            Vector3 tTargetPos = new Vector3(movePosArr[i].x, movePosArr[i].y, aniTrans[1].localPosition.z); ;

            while (Vector3.Distance(tTargetPos, aniTrans[1].localPosition) > 0.001f)
            {
                aniTrans[1].localPosition = Vector3.MoveTowards(aniTrans[1].localPosition
                    , tTargetPos, Time.deltaTime * 100f);
                yield return 0;
            }
        }
    }

    public void aliceStop()
    {
        // This also halts showBigAliceInterval, which leaves isAliceChanging unchanged.
        StopAllCoroutines();
    }

    public void disAppearAll()
    {
        aliceAni.state.SetAnimation(0, "alice_bomb", false);
        rabitAni.state.SetAnimation(0, "rabit_bomb", false);

        showBigAlice();
    }

    public void showBigAlice()
    {
        StopCoroutine("showBigAliceInterval");

        StartCoroutine("showBigAliceInterval");
    }

    public void potionTableBack()
    {
        slotManager.rillManager.rillLines[5].hideMark(-1);
        slotManager.rillManager.rillLines[5].BroadcastMessage("spriteFadeOut");

        HotweenAnimation.MoveTo(potionTableTran
            , potionTableFirstPos
            , 0f, 1f, Holoville.HOTween.EaseType.Linear);

        HotweenAnimation.MoveTo(gateTran
            , gateTranFirstPos
            , 0f, 1f, Holoville.HOTween.EaseType.Linear);
    }

    /// <summary>
    /// Runs about 9.5 seconds in all (1 + 2 + 1.16667 + 5.3333) before it hides the back Alice and
    /// clears isAliceChanging.
    /// </summary>
    IEnumerator showBigAliceInterval()
    {
        slotManager.rillManager.copyLastRill();

        yield return new WaitForSeconds(1f);

        // The table and gate slide to fixed x positions of 800 and 640, keeping their y and z
        // values.
        HotweenAnimation.MoveTo(potionTableTran
            , new Vector3(800f, potionTableTran.localPosition.y, potionTableTran.localPosition.z)
            , 0f, 1f, Holoville.HOTween.EaseType.Linear);

        HotweenAnimation.MoveTo(gateTran
            , new Vector3(640f, gateTran.localPosition.y, gateTran.localPosition.z)
            , 0f, 1f, Holoville.HOTween.EaseType.Linear);

        slotManager.rillManager.rillLines[5].BroadcastMessage("spriteFadeIn");
        backAliceBig.gameObject.SetActive(true);
        frontAliceBig.gameObject.SetActive(false);

        AliceSlotManager.sndPlayer.playSound(13);

        backAliceBig.state.SetAnimation(0, "grow", false);

        yield return new WaitForSeconds(2f);

        // The front layer appears only after the 2 second grow, and the back and front play their
        // move animations together.
        frontAliceBig.gameObject.SetActive(true);

        backAliceBig.state.SetAnimation(0, "move", false);

        frontAliceBig.state.SetAnimation(0, "move2", false);

        yield return new WaitForSeconds(1.16667f);

        AliceSlotManager.sndPlayer.playSound(14);

        yield return new WaitForSeconds(5.3333f);

        backAliceBig.gameObject.SetActive(false);
        isAliceChanging = false;
    }
}
