/*
 * Controls one reel symbol: its sprite, highlight markers, falling into place and destruction.
 * moveCount collects how many rows the symbol must fall. moveDown(float, float) or directMoveDown
 * then consumes it as an accelerated fall or an instant jump. The destroy paths mark the symbol as
 * directly destroyable, wait, then spawn a detached effect, destroy the object and play a sound.
 * Because moveDown(int) stops every coroutine on the symbol, starting a fall cancels any pending
 * destroy.
 */
using UnityEngine;
using System.Collections;

public class PandaSymbolMover : MonoBehaviour
{

    Transform myTransform;

    public int moveCount = 0;

    /// <summary>
    /// Each row is 140 units, so a fall of n rows lowers y by 140 * n.
    /// </summary>
    float moveOneDis = -140;
    float moveTimePerOneDis = 0.2f;

    public static float explosionTime = 0.66f;
    public static float destroyTime = 1.85f;
    public static float destoryEffTime = 0.83f;
    public static float destroyExpendTime = 2.5f;

    public Spine.Unity.SkeletonAnimation skeletonAni;

    public GameObject sprObj;
    public GameObject effectAni;

    public int approachSndIndex = 0;

    public Vector3 targetPos;

    public GameObject winBg;
    public GameObject expendAni;

    public int symbolIndex;

    Transform aniObj;
    Transform symbolBoxObj;

    /// <summary>
    /// Symbol ids 0 to 11 index this table. Ids 0 to 3 use sprite collection 0, and the rest use
    /// collection 1.
    /// </summary>
    public static string[] symbolSprNames = { "low_144x124_2", "low_144x124_3", "low_144x124_4", "low_144x124_5", "panda_mid_5", "panda_mid_6", "panda_mid_7", "panda_high_8", "panda_high_9", "panda_special_10", "panda_special_11", "panda_special_12" };
    public static string symbolDummy = "low_144x124_1";
    // Use this for initialization
    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The marker's depth rises with the column and row. For example, x = 2 and y = 3 give 2 * 5 +
    /// 3 * 1.2 + 40 = 53.6 units toward -z, so later cells draw in front.
    /// </summary>
    public void showAni(int p_type, int p_xPos, int p_yPos)
    {
        sprObj.SetActive(false);

        // Markers from an earlier call are removed first, so a symbol carries at most one set.
        if (aniObj != null)
        {
            Destroy(aniObj.gameObject);
        }

        if (symbolBoxObj)
        {
            Destroy(symbolBoxObj.gameObject);
        }


        PandaSlotRillManager tmanager = FindObjectOfType<PandaSlotRillManager>();
        aniObj = tmanager.makeRillMarkEff(symbolId);

        aniObj.gameObject.SetActive(true);
        aniObj.parent = myTransform;
        aniObj.localPosition = Vector3.back * (p_xPos * 5 + p_yPos * 1.2f+ markerAniAddDepth);
        aniObj.localScale = Vector3.one;

        symbolBoxObj = tmanager.makeSymbolMarkEff();
        symbolBoxObj.gameObject.SetActive(true);
        symbolBoxObj.parent = aniObj;
        symbolBoxObj.localPosition = Vector3.back * 15 ;
        symbolBoxObj.localScale = Vector3.one;

    }

    public void showDestroyAni()
    {
        StartCoroutine(showDestroyAniInterval());
    }

    public void showDestroyExpendAni()
    {
        StartCoroutine(showDestroyExpendAniInterval());
    }

    public IEnumerator showDestroyExpendAniInterval()
    {
        // From this point, showDestroyDirect can skip the waits by destroying at once.
        isCanDirectDestroy = true;
        yield return new WaitForSeconds(destroyTime);
        destroySymbol();
    }

    IEnumerator showDestroyAniInterval()
    {
        isCanDirectDestroy = true;
        yield return new WaitForSeconds(destroyTime);
        destroySymbol();
    }

    public void destroySymbol(bool isDirect = false)
    {
        StartCoroutine(destroySymbolInterval(isDirect));
    }

    /// <summary>
    /// Without isDirect there is another 0.66 s wait, so a timed destroy takes 1.85 + 0.66 s in
    /// total.
    /// </summary>
    IEnumerator destroySymbolInterval(bool isDirect = false)
    {
        if (isDirect == false)
        {
            yield return new WaitForSeconds(0.66f);
        }

        Transform tPre = Instantiate(destroyEffectPre) as Transform;
        tPre.parent = myTransform;
        tPre.localPosition = Vector3.zero;
        tPre.localScale = Vector3.one;
        // The effect is detached so it outlives this symbol and removes itself after 0.83 s.
        tPre.parent = null;
        Destroy(tPre.gameObject, destoryEffTime);





        // Unity destroys the object at the end of the frame, so the sound line below still runs.
        Destroy(gameObject);

        PandaSlotManager.sndPlayer.playSound(2);

    }

    public GameObject spr;

    public PandaComboMaker generator;

    public int symbolId;

    float accelSpd;

    public UnityEngine.Animation symbolAni;


    float moveDownInterval;
    /// <summary>
    /// Saves the acceleration and start delay for moveToTarget. A pending fall then starts, and
    /// moveCount is cleared whether or not a fall was queued.
    /// </summary>
    public void moveDown(float p_accelSpd, float p_interval)
    {
        moveDownInterval = p_interval;
        accelSpd = p_accelSpd;

        if (moveCount > 0)
        {
            moveDown(moveCount);
        }

        moveCount = 0;

    }

    public void directMoveDown()
    {

        if (myTransform == null)
        {
            myTransform = transform;
        }

        // The symbol jumps straight to its final row with no animation. For example, moveCount 3
        // lowers y by 420.
        myTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y + moveOneDis * moveCount, myTransform.localPosition.z);

        moveCount = 0;

    }

    /// <summary>
    /// The target is computed from the current y. For example, y = 0 with 2 blocks gives -280.
    /// </summary>
    public void moveDown(int p_block)
    {
        StopAllCoroutines();
        if (myTransform == null)
        {
            myTransform = transform;
        }


        StartCoroutine(moveToTarget(myTransform.localPosition.y + moveOneDis * p_block));
    }




    /// <summary>
    /// After moveDownInterval, speed starts at 0 and grows by accelSpd each second. Once y passes
    /// the target, it is snapped to the target so an overshoot in the last frame is removed, and
    /// the landing sound plays.
    /// </summary>
    IEnumerator moveToTarget(float p_targetY)
    {
        yield return new WaitForSeconds(moveDownInterval);
        if (myTransform == null)
        {
            myTransform = transform;
        }

        float spd = 0;
        while (myTransform.localPosition.y > p_targetY)
        {
            yield return 0;
            myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
            spd += accelSpd * Time.deltaTime;
        }

        myTransform.localPosition = new Vector3(myTransform.localPosition.x, p_targetY, myTransform.localPosition.z);

        PandaSlotManager.sndPlayer.playSound(1);
    }

    public void dropObj(float p_interval)
    {
        Destroy(gameObject);
    }

    IEnumerator dropObjStart(float p_interval)
    {
        yield return new WaitForSeconds(p_interval);
        if (myTransform == null)
        {
            myTransform = transform;
        }

        float spd = 0;
        accelSpd = 3000;
        while (myTransform.localPosition.y > -510)
        {
            yield return 0;
            myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
            spd += accelSpd * Time.deltaTime;
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// -1 shows the dummy sprite. Other ids pick a collection by the rule on symbolSprNames.
    /// </summary>
    public void changeSpr(int p_symbolId)
    {

        symbolId = p_symbolId;

        tk2dSprite tSpr = spr.GetComponent<tk2dSprite>();

        if (p_symbolId == -1)
        {
            tSpr.SetSprite(generator.commonSymbolCollectionData[0], symbolDummy);
        }
        else
        {
            if (p_symbolId < 4)
            {
                tSpr.SetSprite(generator.commonSymbolCollectionData[0], symbolSprNames[p_symbolId]);
            }
            else
            {
                tSpr.SetSprite(generator.commonSymbolCollectionData[1], symbolSprNames[p_symbolId]);
            }

        }

    }

    float markerAniAddDepth = 40;
    public Transform destroyEffectPre;

    /// <summary>
    /// This has an effect only after a destroy coroutine has set the flag.
    /// </summary>
    public void showDestroyDirect()
    {
        if(isCanDirectDestroy)
        {
            destroySymbol(true);
        }
    }
    public bool isCanDirectDestroy = false;
}
