/*
 * Plays Spine thunder effects on a five-reel, three-row slot grid and turns marked symbols into
 * wilds. StartThunderEffect stores the reel manager and the end callback, collects each cell
 * marked thunder or wild, shuffles them, and then runs a coroutine. That coroutine strikes each
 * collected symbol half a second apart and finally invokes the callback with true. Effect objects
 * come from two fixed pools in which an inactive GameObject counts as free, so every effect must
 * deactivate its object when it is done. A separate free-spin path strikes one given wild and
 * shakes a set of target symbols.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using Spine.Unity;

public class ZeusThunderManager : MonoBehaviour
{

    [SerializeField]
    private SkeletonAnimation[] arrSkaThuderChangeEff;
    [SerializeField]
    private SkeletonAnimation[] arrSkaThuderChangeLineEff;
    [SerializeField]
    private SkeletonAnimation skaAllThunderEff;

    private readonly string rStrLeft = "left";
    private readonly string rStrRight = "right";

    /// <summary>
    /// Symbols picked for conversion. CheckChangeThunderSymbol appends to it without clearing it
    /// first, and only the end of ThunderEffect empties it, so a second start before the first
    /// sequence finishes adds to the same list.
    /// </summary>
    private List<ZeusSymbol> liChangeWildSymbol = new List<ZeusSymbol>();

    /// <summary>
    /// Overwritten by each StartThunderEffect call, so only the latest caller is notified.
    /// </summary>
    private Action<bool> actEnd;

    private ZeusRillManager RillManager;

    void Awake()
    {

    }

    public void StartThunderEffect(Action<bool> _EffectEndAction, ZeusRillManager _RillManager, Transform _trsThunderSymbol)
    {
        RillManager = _RillManager;
        actEnd = _EffectEndAction;
        // The list must be filled before the coroutine starts, because the coroutine iterates over
        // it.
        CheckChangeThunderSymbol();
        // The coroutine is started by name, so StopCoroutine with the same string can halt it.
        StartCoroutine("ThunderEffect", _trsThunderSymbol);
    }

    /// <summary>
    /// Timeline: 1 s for the line effect, 0.5 s for the full-screen flash, 0.5 s per converted
    /// symbol, then 2.5 s before the callback. With four symbols that is 1 + 0.5 + 2 + 2.5 = 6 s.
    /// </summary>
    IEnumerator ThunderEffect(Transform _trsThunderSymbol)
    {
        SkeletonAnimation skaThunderLineAni= GetThunderLineAnimation();
        // The symbol's world x and y are written as a local position, with a fixed z of -149.
        skaThunderLineAni.transform.localPosition = new Vector3(_trsThunderSymbol.position.x, _trsThunderSymbol.position.y, -149);
        skaThunderLineAni.gameObject.SetActive(true);
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.THUNDER_START);
        yield return new WaitForSeconds(1f);

        skaThunderLineAni.gameObject.SetActive(false);

        // Reset rebuilds the Spine state so the flash plays from its start on every use.
        skaAllThunderEff.Reset();
        skaAllThunderEff.gameObject.SetActive(true);
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.THUNDER_START_1);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < liChangeWildSymbol.Count; ++i)
        {
            StartEffectSymbolChangeEff(liChangeWildSymbol[i]);
            yield return new WaitForSeconds(0.5f);
        }

        skaAllThunderEff.gameObject.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        // Clearing the list before the callback leaves it empty for the next round.
        liChangeWildSymbol.Clear();
        actEnd(true);
    }
    void CheckChangeThunderSymbol()
    {
        int cnt = 0;
        // Scans a fixed five-by-three block of the result's marked-symbol table.
        for (int x = 0; x < 5; ++x)
        {
            for (int y = 0; y < 3; ++y)
            {
                if (RillManager.resultInfoPck.bMarkedSymbols[x, y] == (int)ME_SL86_SPECIAL_SYMBOL.THUNDER || RillManager.resultInfoPck.bMarkedSymbols[x, y] == (int)ME_SL86_SPECIAL_SYMBOL.WILD)
                {
                    liChangeWildSymbol.Add(RillManager.rillLines[x].GetShowMark(y));
                    // The symbol's id becomes wild here, but its sprite only changes later in
                    // ThunderLineEff.
                    liChangeWildSymbol[liChangeWildSymbol.Count - 1].symbolId = (int)ME_SL86_SPECIAL_SYMBOL.WILD;
                    cnt++;
                }
            }
        }
        Debug.LogWarning("nChangeCnt == " + cnt);
        // Five or more conversions report progress on quest 516.
        if (cnt >= 5)
            QuestManager.Instance.CheckCompleteQuest(516, 1);

        // Swaps each slot with a random slot from the whole list, so the strike order changes
        // every round.
        for (int i = 0; i < liChangeWildSymbol.Count; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, liChangeWildSymbol.Count);
            //Swapping
            ZeusSymbol tmp = liChangeWildSymbol[randomIndex];
            liChangeWildSymbol[randomIndex] = liChangeWildSymbol[i];
            liChangeWildSymbol[i] = null;
            liChangeWildSymbol[i] = tmp;
        }
    }
    void StartEffectSymbolChangeEff(ZeusSymbol _symbol)
    {
        // A strike effect and a line effect are both taken from the pools now, and they stay
        // active until ThunderLineEff hides them. Each getter returns null once all of its pool
        // entries are busy.
        SkeletonAnimation skaThunderAni = GetThunderAnimation();
        SkeletonAnimation skaThunderLineAni = GetThunderLineAnimation();

        skaThunderAni.transform.localPosition = new Vector3(_symbol.transform.position.x, _symbol.transform.position.y, -150);
        skaThunderLineAni.transform.localPosition = new Vector3(_symbol.transform.position.x, _symbol.transform.position.y, -149);

        // The strike direction comes from the reel that holds the symbol.
        skaThunderAni.AnimationName = CheckSymbolThunderDirection(_symbol);
        skaThunderAni.Reset();

        skaThunderAni.gameObject.SetActive(true);
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.THUNDER_EVENT);
        _symbol.StartCoroutine("ShakeSymbol");
        StartCoroutine(ThunderLineEff(_symbol, skaThunderLineAni, skaThunderAni));
    }
    /// <summary>
    /// Symbols whose parent is named rillLine0, rillLine2 or rillLine4 get "right"; every other
    /// parent name gets "left".
    /// </summary>
    private string CheckSymbolThunderDirection(ZeusSymbol _symbol)
    {
        string name = _symbol.transform.parent.gameObject.name;
        if (name.CompareTo("rillLine0") == 0 || name.CompareTo("rillLine2") == 0 || name.CompareTo("rillLine4") == 0)
        {
            return rStrRight;
        }
        else
            return rStrLeft;
    }
    /// <summary>
    /// After a 0.2 s wait, the looping first line animation plays for 0.5 s. It then switches to
    /// the non-looping second one, the sprite becomes wild 0.2 s later, and both effects hide after
    /// another 1 s, 1.9 s in all.
    /// </summary>
    IEnumerator ThunderLineEff(ZeusSymbol _symbol,SkeletonAnimation _skaLineEff,SkeletonAnimation _skaThuderChangeEff)
    {
        yield return new WaitForSeconds(0.2f);
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.THUNDER_START);
        _skaLineEff.loop = true;
        _skaLineEff.AnimationName = "animation";
        _skaLineEff.gameObject.SetActive(true);

        _skaLineEff.Reset();

        yield return new WaitForSeconds(0.5f);
        _skaLineEff.loop = false;
        _skaLineEff.AnimationName = "animation2";
        
        _skaLineEff.Reset();
        yield return new WaitForSeconds(0.2f);
        _symbol.changeSpr((int)ME_SL86_SPECIAL_SYMBOL.WILD);


        yield return new WaitForSeconds(1f);
        _skaThuderChangeEff.gameObject.SetActive(false);
        _skaLineEff.gameObject.SetActive(false);
    }
    public void StartThunderEffectToFreeSpin(ZeusSymbol _WildSymbol, ZeusSymbol[] _arrSymbolPos)
    {
        // The line effect is taken from the pool now; the coroutine keeps it active for 1.7 s.
        StartCoroutine(StartEffectSymbolChangeEffToFreeSpin(_WildSymbol, GetThunderLineAnimation(), _arrSymbolPos));
    }
    IEnumerator StartEffectSymbolChangeEffToFreeSpin(ZeusSymbol _symbol,SkeletonAnimation _skaLineEff, ZeusSymbol[] _arrSymbolPos)
    {
        _skaLineEff.transform.localPosition = new Vector3(_symbol.transform.position.x, _symbol.transform.position.y, -149);
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.THUNDER_START);
        _skaLineEff.loop = true;
        _skaLineEff.AnimationName = "animation";
        _skaLineEff.Reset();
        _skaLineEff.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        _skaLineEff.loop = false;
        _skaLineEff.Reset();
        _skaLineEff.AnimationName = "animation2";
        yield return new WaitForSeconds(1.2f);
        _skaLineEff.gameObject.SetActive(false);

        int nCntSymbolPos = 0;
        ZeusSlotManager.sndPlayer.playSound((int)ZeusSlotManager.eSND.GETFREE);
        // 썬더 연출.
        for (int a = 0; a < _arrSymbolPos.Length; ++a)
        {
            // Each target gets its own strike effect, and EndFreeSpinThunder frees each one 1.5 s
            // later.
            SkeletonAnimation skaThunderAni = GetThunderAnimation();
            skaThunderAni.transform.localPosition = new Vector3(_arrSymbolPos[a].transform.position.x, _arrSymbolPos[a].transform.position.y, -150);
            // The direction follows the wild's reel rather than the target's, so every strike in
            // one call faces the same way.
            skaThunderAni.AnimationName = CheckSymbolThunderDirection(_symbol);
            skaThunderAni.Reset();

            skaThunderAni.gameObject.SetActive(true);
            _arrSymbolPos[a].StartCoroutine("ShakeSymbol");
            StartCoroutine(EndFreeSpinThunder(skaThunderAni));
        }
    }
    IEnumerator EndFreeSpinThunder(SkeletonAnimation _skaThunderEff)
    {
        yield return new WaitForSeconds(1.5f);
        _skaThunderEff.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns the first pooled strike effect whose GameObject is inactive, or logs a warning and
    /// returns null when all are busy.
    /// </summary>
    private SkeletonAnimation GetThunderAnimation()
    {
        for (int a = 0; a < arrSkaThuderChangeEff.Length; ++a)
        {
            if (arrSkaThuderChangeEff[a].gameObject.activeSelf == true)
                continue;
            return arrSkaThuderChangeEff[a];
        }
        Debug.LogWarning("GetThunderAnimation Null Exception ");
        return null;
    }
    /// <summary>
    /// Does the same lookup over the line-effect pool.
    /// </summary>
    private SkeletonAnimation GetThunderLineAnimation()
    {
        for (int a = 0; a < arrSkaThuderChangeLineEff.Length; ++a)
        {
            if (arrSkaThuderChangeLineEff[a].gameObject.activeSelf == true)
                continue;
            return arrSkaThuderChangeLineEff[a];
        }
        Debug.LogWarning("GetThunderAnimation Null Exception ");
        return null;
    }
}
