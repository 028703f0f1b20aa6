/*
 * Shows a money amount as a chip sprite with a label, and animates it toward the pot or a winner.
 * A TotMoney chip has no chip sprite and only prints the amount through the pot string.
 * SetDefaultPos must set the home position before SetMoney, SetInitPos or MovePot use it. Start
 * must build the sprite-name table before SetMoney is given a positive amount.
 */
using UnityEngine;

public class QHChip : MonoBehaviour
{
    public enum eChipType
    {
        Normal = 0,
        Pot,
        TotMoney,
    }

    private const int iMaxChipCnt = 13;

    public eChipType _ChipType;

    public tk2dTextMeshExt _txtMoney;
    public GameObject _objLabel;
    public tk2dSlicedSprite _background;
    tk2dSlicedSprite _sprChip = null;

    long _lMoney;
    string[] _strChip;
    Vector3 _posDefault;
    public byte _bServerSeatNum = 0;

    private Transform myTrans;

    public byte bServerSeatNum
    {
        set { _bServerSeatNum = value; }
    }

    public long lMoney
    {
        get { return _lMoney; }
    }

    void Awake()
    {
        myTrans = transform;

        if (_ChipType != eChipType.TotMoney)
        {
            _sprChip = GetComponent<tk2dSlicedSprite>();
        }
    }

    void Start() {
        // The array has 15 slots, but only chip_0 to chip_12 are filled. GetChipFileName never
        // returns an index above 12.
        _strChip = new string[iMaxChipCnt+2];
        for(int i = 0; i< iMaxChipCnt; i++){
            _strChip[i] = string.Format("chip_{0:0}",i);
        }
    }

    /// <summary>
    /// FadeOut, and through it MoveWinner and MovePot, use _sprChip, which Awake fetches only for
    /// Normal and Pot chips.
    /// </summary>
    public void FadeOut(float fTime)
    {
        HotweenAnimation.AlphaFromTo(_sprChip, 1f, 0f, 0, fTime, Holoville.HOTween.EaseType.EaseOutCirc);
    }

    public void SetInitPos() {
        myTrans.localPosition = _posDefault;
    }

    public void SetDefaultPos(Vector3 pos) {
        _posDefault = pos;
    }
    
    public void SetServerSeat(Vector3 pos) {
        Move(myTrans.localPosition, pos, 1f);
    }

    public void Move(Vector3 pStart, Vector3 pEnd, float fTime) {
        HotweenAnimation.MoveFromTo(myTrans, pStart, pEnd, 0, fTime, Holoville.HOTween.EaseType.EaseOutCirc);
        // Only Normal chips play sound 9, and only while their sprite is enabled, so a chip hidden
        // by SetMoney(0) moves silently.
        if (_ChipType == eChipType.Normal)
        {
            if (_sprChip.enabled)
                AudioManager.Instance.SetSound(9);
        }
    }

    public void MoveWinner(Vector3 posPot, Vector3 posTarget) {
        _objLabel.SetActive(false);
        FadeOut(0.5f);
        Move(posPot, posTarget, 0.5f);
    }

    // 팟으로 칩을 보낸다.
    public void MovePot(Vector3 posPot) {
        _objLabel.SetActive(false);
        FadeOut(0.3f);
        Move(_posDefault, posPot, 0.3f);
    }

    public void MoveFadeIn(Vector3 pStart, Vector3 pEnd, float fTime) {

    }

    public void SetMoney(long lMoney)
    {
        // The amount is stored even when it is zero or negative, and the chip is then hidden.
        _lMoney = lMoney;

        // 칩이 0이면 안보인다.
        if (lMoney > 0)
        {
            Show();
            // The chip snaps back to its home position, and alpha is reset to 1 to undo an earlier
            // FadeOut.
            transform.localPosition = _posDefault;
            if (_ChipType != eChipType.TotMoney)
            {
                _sprChip.color = new Color(_sprChip.color.r, _sprChip.color.g, _sprChip.color.b, 1);
                _sprChip.SetSprite(GetChipFileName(lMoney));
            }
            if (_ChipType == eChipType.TotMoney)
                _txtMoney.text = string.Format(StringPack.STRING_POT, GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
            else
                _txtMoney.text = GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            // The background width follows the text, with 20 units of padding.
            _background.dimensions = new Vector2(_txtMoney.width + 20f, _background.dimensions.y);
        }
        else
        {
            Hide();
        }
    }

    public void BetChipAni(Vector3 pStart, Vector3 pEnd, float fArea)
    {
    }

    public bool IsAnimation()
    {
        return true;
    }

    public void MoveFadeOut(Vector3 pStart, Vector3 pEnd, float fTime) {

    }

    private void Show()
    {
        _objLabel.SetActive(true);
        if (_ChipType != eChipType.TotMoney)
        {
            _sprChip.enabled = true;
            _sprChip.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    private void Hide()
    {
        _objLabel.SetActive(false);
        if (_ChipType != eChipType.TotMoney)
        {
            _sprChip.enabled = false;
            _sprChip.gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    string GetChipFileName(long lMoney)
    {
        long lValue = 10;
        int   res = 0;

        // The index is the digit count minus one, capped at 12. For example, 5 gives chip_0, and
        // 150 fails at 10 and 100 and stops at 1000, giving chip_2. Any amount of 10^13 or more
        // gives chip_12.
        for (int i = 0; i < iMaxChipCnt; i++)
        {
            res = i;
            if (lMoney < lValue)
                break;
            lValue = lValue  * 10;
        }

        return _strChip[res];
    }
}
