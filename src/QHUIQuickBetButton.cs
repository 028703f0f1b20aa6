/*
 * A quick-bet button for a fixed amount that lights up its background while a bet slider sits on
 * exactly that amount. Its owner sets lMoney and calls UpdateSliderValue as the slider moves.
 * _isLight records whether the highlight has already faded in, so the same fade is not started
 * again on every update. Disable dims the button's up-state sprite and stops any highlight changes
 * until it is enabled again.
 */
using UnityEngine;

public class QHUIQuickBetButton : MonoBehaviour {

    #region Inspector
    public GameObject _objActiveBG;
    #endregion

    #region Member
    private long _lMoney = 0;
    private bool _isLight = false;
    private bool _isDisable = false;

    public long lMoney 
    { 
        get { return _lMoney; } 
        set
        {
            _lMoney = value;
            // Assigning an amount runs a 0 to 0 alpha tween on the background, which leaves the
            // highlight invisible.
            HotweenAnimation.AlphaFromTo(_objActiveBG.GetComponent<tk2dSprite>(), 0.0f, 0.0f, 0.0f, 0.1f, Holoville.HOTween.EaseType.EaseInStrong, 0, Holoville.HOTween.LoopType.Yoyo);
        }
    } 
    #endregion

    #region Member Method


    public bool isDisable { get { return _isDisable; } }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Disabling fades the up-state sprite from 1 to 0.3 over 0.3 seconds. Enabling fades it from 0
    /// to 1 over 0.1 seconds.
    /// </summary>
    public void Disable(bool isDisable)
    {
        if (isDisable)
        {
            HotweenAnimation.AlphaFromTo(gameObject.GetComponent<tk2dUIUpDownButton>().upStateGO.GetComponent<tk2dSprite>(), 1.0f, 0.3f, 0.0f, 0.3f, Holoville.HOTween.EaseType.EaseInStrong);
        }
        else
        {
            HotweenAnimation.AlphaFromTo(gameObject.GetComponent<tk2dUIUpDownButton>().upStateGO.GetComponent<tk2dSprite>(), 0.0f, 1.0f, 0.0f, 0.1f, Holoville.HOTween.EaseType.EaseInStrong);
        }
        
        _isDisable = isDisable;
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
        // Switching the button on or off also re-enables it, so a shown button never starts
        // disabled.
        Disable(false);
    }


    public void UpdateSliderValue(long Money)
    {
        // While disabled the highlight is left as it is, even if the slider value changes.
        if (_isDisable)
        {
            return;
        }
        // Exact match only: a slider value one unit off counts as different and fades the
        // highlight out.
        if (_lMoney == Money)
        {
            if (!_isLight)
            {
                Debug.Log("UpdateSliderValue _lMoney:" + _lMoney + " ");
                _isLight = true;
                HotweenAnimation.AlphaFromTo(_objActiveBG.GetComponent<tk2dSprite>(), 0.0f, 1.0f, 0.0f, 0.3f, Holoville.HOTween.EaseType.EaseInStrong, 0, Holoville.HOTween.LoopType.Yoyo);
            }
        }
        else
        {
            if (_isLight)
            {
                _isLight = false;
                HotweenAnimation.AlphaFromTo(_objActiveBG.GetComponent<tk2dSprite>(), 1f, 0.0f, 0.0f, 0.3f, Holoville.HOTween.EaseType.EaseInStrong, 0, Holoville.HOTween.LoopType.Yoyo);
            }
        }
    }
    #endregion
}
