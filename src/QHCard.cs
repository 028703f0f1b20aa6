/*
 * Drives one playing-card sprite, either showing a card byte's face at once or through a flip
 * animation. SetFrontCard only resolves and stores the face sprite name. TurnCard squeezes the
 * card to zero width, OnChangeCardImg swaps in the stored name and widens it again, and
 * OnCompleteTurn ends that chain. The move methods animate position through HotweenAnimation, and
 * SetFromMove and SetMoveTurn start the flip once the move time has passed. The edge and fold
 * overlays stay active and are shown or hidden through their MeshRenderers.
 */
using System;
using System.Collections;
using UnityEngine;

public class QHCard : MonoBehaviour
{
    public enum CARD_TYPE {
		eCardType_None = 0,
        eCardType_User,
        eCardType_Table_0,
        eCardType_Table_1,
        eCardType_Table_2,
        eCardType_Table_3,
        eCardType_Table_4,
	};
    public CARD_TYPE _eCardType;

    private GameObject _goEventObject;
	public Vector3 _posStart;

    public tk2dSprite _sprCard;
    public tk2dSprite _sprEdge;
    public tk2dSprite _sprFold;
    /// <summary>
    /// Full flip duration. The shrink and grow halves each take half of it, 0.1 s at this default.
    /// </summary>
    private float _fTurnTime = 0.2f;
    /// <summary>
    /// Face sprite name that the flip shows at its midpoint. SetFrontCard overwrites it, and
    /// InitCard leaves it unchanged.
    /// </summary>
    private string _strFrontFileName = "card_back";
    private byte _bCardNum;
    private MeshRenderer _sprEdgeRenderer;
    private MeshRenderer _sprFoldRenderer;


    /// <summary>
    /// Example: 14 gives 0 and 13 gives 12. For 0 the C# remainder keeps the sign and gives -1.
    /// SetFrontCard calls CardDefine.CX_CARD_NUMBER, not this method.
    /// </summary>
    public int CX_CARD_NUMBER(int x) { return ((x - 1) % 13); }

    private Transform myTrans;
    /// <summary>
    /// The cached transform is used by the position and flip methods, so they rely on Awake having
    /// run first.
    /// </summary>
    void Awake() {
        myTrans = transform;
    }

    void Start()
    {
        // The overlay objects are switched on here with their renderers off, so later code only
        // toggles renderer.enabled. InitCard runs from here, so a skipInitialize set before Start
        // is used up by this call.
        _sprEdge.gameObject.SetActive(true);
        _sprEdgeRenderer  = _sprEdge.gameObject.GetComponent<MeshRenderer>();
        _sprEdgeRenderer.enabled = false;
        _sprFold.gameObject.SetActive(true);
        _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
        _sprFoldRenderer.enabled = false;
        InitCard();
        goEventObject = gameObject;
    }

    IEnumerator TestCode() {
        yield return new WaitForSeconds(5.0f);
        TurnCard();
    }

    #region property
	public Vector3 posStart {
		set { _posStart = value; }
	}

    public GameObject goEventObject {
        set { _goEventObject = value; }
    }
    public byte bCardNum {
        get { return _bCardNum; }
    }
    #endregion property

    /// <summary>
    /// One-shot flag. The next InitCard call only clears it, so the card keeps its current sprite
    /// and position that one time.
    /// </summary>
    private bool _skipInitialize;
    public bool skipInitialize {
        set { _skipInitialize = value; }
    }

    /// <summary>
    /// 카드를 초기화 한다.
    /// </summary>
    public void InitCard() {
        if(_skipInitialize) {
            _skipInitialize = false;
            return;
        }

        _sprCard.SetSprite("card_back");
        // The renderer is fetched on demand because InitCard can be called from outside before
        // Start has cached it.
        if(_sprFoldRenderer == null) {
            _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
        }
        _sprFoldRenderer.enabled = false;
        transform.localScale = new Vector3(1f,1f,1f);
        // This sets the world position, while SetCard sets localPosition.
        myTrans.position = _posStart;
        SetEdgeReset();
    }

    public void setInitCardNum() {
        _bCardNum = 0;
    }

    /// <summary>
    /// 카드의 앞면을 세팅
    /// </summary>
    /// <param name="bCard">카드 넘버</param>
    public void SetFrontCard(byte bCard) {
        // Zero leaves _bCardNum and the stored sprite name untouched, so a later flip or SetCard
        // shows whatever name was stored before.
        if (bCard == 0) {
            return;
        }

        _bCardNum = bCard;

        int nCard = bCard;

        Debug.Log("Card::SetFrontCard nCardNum:" + nCard + " (bCardNum:" + bCard + ")");
        string strFrontFileName = null;

        // 128 is kept in _bCardNum but maps to the back sprite.
        if (nCard == 128) {
            _strFrontFileName = "card_back";
            return;
        }

        // Ranks other than ace, jack, queen and king are written as rank + 1. For example, a rank
        // of 4 in the HEART suit gives "h5".
        int nCardSuits  = CardDefine.CX_CARD_SUIT(nCard);
        int nCardNumber = CardDefine.CX_CARD_NUMBER(nCard);

        switch (nCardSuits) {
            case (int)HighLow.ResultCardShape.CLOVER:
                switch (nCardNumber) {
                    case (int)HighLow.ResultCardNumber.ACE:
                        strFrontFileName    = string.Format("ca");
                        break;
                    case (int)HighLow.ResultCardNumber.JACK:
                        strFrontFileName    = string.Format("cj");
                        break;
                    case (int)HighLow.ResultCardNumber.QUEEN:
                        strFrontFileName    = string.Format("cq");
                        break;
                    case (int)HighLow.ResultCardNumber.KING:
                        strFrontFileName    = string.Format("ck");
                        break;
                    default:
                        strFrontFileName    = string.Format("c{0}", nCardNumber + 1);
                        Debug.LogWarning("Error nCard:" + nCard);
                        break;
                }
                break;

            case (int)HighLow.ResultCardShape.HEART:
                switch (nCardNumber) {
                    case (int)HighLow.ResultCardNumber.ACE:
                        strFrontFileName    = string.Format("ha");
                        break;
                    case (int)HighLow.ResultCardNumber.JACK:
                        strFrontFileName    = string.Format("hj");
                        break;
                    case (int)HighLow.ResultCardNumber.QUEEN:
                        strFrontFileName    = string.Format("hq");
                        break;
                    case (int)HighLow.ResultCardNumber.KING:
                        strFrontFileName    = string.Format("hk");
                        break;
                    default:
                        strFrontFileName    = string.Format("h{0}", nCardNumber + 1);
                        break;
                }
                break;

            case (int)HighLow.ResultCardShape.DIAMOND:
                switch (nCardNumber) {
                    case (int)HighLow.ResultCardNumber.ACE:
                        strFrontFileName    = string.Format("da");
                        break;
                    case (int)HighLow.ResultCardNumber.JACK:
                        strFrontFileName    = string.Format("dj");
                        break;
                    case (int)HighLow.ResultCardNumber.QUEEN:
                        strFrontFileName    = string.Format("dq");
                        break;
                    case (int)HighLow.ResultCardNumber.KING:
                        strFrontFileName    = string.Format("dk");
                        break;
                    default:
                        strFrontFileName    = string.Format("d{0}", nCardNumber + 1);
                        break;
                }
                break;

            case (int)HighLow.ResultCardShape.SPADE:
                switch (nCardNumber) {
                    case (int)HighLow.ResultCardNumber.ACE:
                        strFrontFileName    = string.Format("sa");
                        break;
                    case (int)HighLow.ResultCardNumber.JACK:
                        strFrontFileName    = string.Format("sj");
                        break;
                    case (int)HighLow.ResultCardNumber.QUEEN:
                        strFrontFileName    = string.Format("sq");
                        break;
                    case (int)HighLow.ResultCardNumber.KING:
                        strFrontFileName    = string.Format("sk");
                        break;
                    default:
                        strFrontFileName    = string.Format("s{0}", nCardNumber + 1);
                        break;
                }
                break;

            // Any suit outside the four cases falls back to the back sprite.
            default:
                strFrontFileName            = "card_back";
                break;
        }

        // The name is only stored here. The visible sprite changes in OnChangeCardImg or SetCard.
        _strFrontFileName   = strFrontFileName;
    }

    public void SetCardType(CARD_TYPE type) {
        _eCardType = type;
    }

    public void TurnCard() {
        if(_sprFoldRenderer == null) {
            _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
        }
        _sprFoldRenderer.enabled = false;

        // Scales x from 1 to 0. When that ends, HotweenAnimation calls OnChangeCardImg, which is
        // why SetFrontCard must run before TurnCard.
        HotweenAnimation.ScaleFromTo(myTrans, Vector3.one, new Vector3(0f, 1f, 1f), 0, _fTurnTime / 2f, Holoville.HOTween.EaseType.EaseOutCirc, OnChangeCardImg);
        AudioManager.Instance.SetSound(4);
    }

    public void OnChangeCardImg() {
        if(_sprFoldRenderer == null) {
            _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
        }
        _sprFoldRenderer.enabled = false;
        // The swap happens while the card has zero width, so the change is not visible. The card
        // then widens back to full scale.
        _sprCard.SetSprite(_strFrontFileName);
        HotweenAnimation.ScaleFromTo(myTrans, new Vector3(0f, 1f, 1f), Vector3.one, 0, _fTurnTime / 2f, Holoville.HOTween.EaseType.EaseOutCirc, OnCompleteTurn);
    }

    public void OnCompleteTurn() {
    }

    public void SetFrom(Vector3 pStart, float fMove) {
        _sprCard.gameObject.SetActive(true);
        // The target is Vector3.zero and fMove is the duration. Sound 10 plays as the move starts.
        HotweenAnimation.MoveTo(myTrans, Vector3.zero, 0, fMove, Holoville.HOTween.EaseType.EaseOutCirc);
        AudioManager.Instance.SetSound(10);
    }

    public void SetFromMove(Vector3 pStart, float fMove){
        SetFrom(pStart, fMove);
        // The coroutine is started by its name as a string, so renaming OnReservationTurn breaks
        // this call without a compile error. The flip starts when the fMove-second move ends.
        StartCoroutine("OnReservationTurn", fMove);
    }

    public void SetMove(Vector3 pEnd, float fMove){
        _sprCard.gameObject.SetActive(true);
        HotweenAnimation.MoveTo(myTrans, pEnd, 0, fMove, Holoville.HOTween.EaseType.EaseOutCirc);
        AudioManager.Instance.SetSound(10);
    }

	public void SetWinner()
	{
		// Raises the card 10 units above its current local y and keeps x and z. myTrans and
		// transform refer to the same component.
		Vector3 pEnd = new Vector3 (myTrans.localPosition.x, 
		                            transform.localPosition.y + 10.0f, 
		                            transform.localPosition.z);

		HotweenAnimation.MoveTo(myTrans, pEnd, 0, 0.5f, Holoville.HOTween.EaseType.EaseOutCirc);

	}

    public void SetMoveTurn(Vector3 pEnd, float fMove){
        SetMove(pEnd, fMove);
        StartCoroutine("OnReservationTurn", fMove);
    }

    public void SetMoveToDealer(){
        _sprCard.gameObject.SetActive(true);
        // The scale drops to 0.6 at once. The move to zero and the fade to alpha 0 both take 0.5
        // s, so the card becomes invisible on arrival.
        myTrans.localScale = new Vector3(0.6f, 0.6f, 1f);
        HotweenAnimation.MoveTo(myTrans, Vector3.zero, 0, 0.5f, Holoville.HOTween.EaseType.Linear);
        HotweenAnimation.AlphaTo(_sprCard, 0f, 0, 0.5f);
    }

    IEnumerator OnReservationTurn(float fMove){
        // Waits the full move duration, then begins the flip.
        yield return new WaitForSeconds(fMove + 0f);
        TurnCard();
    }

    public void SetCard(Vector3 pPos, byte nCard) {
        Debug.Log("SetCard pPos:" + pPos + " nCard:" + nCard);

        // A zero card hides the sprite object. Otherwise the face is resolved and applied
        // immediately at the local position, with no animation.
        _sprCard.gameObject.SetActive(nCard != 0);
        SetFrontCard(nCard);
        Debug.Log("____" + _strFrontFileName);
        _sprCard.SetSprite(_strFrontFileName);
        myTrans.localPosition = pPos;
    }

    public void SetEdge()
    {
        // With ranks shown, only a face-up card (sprite not named card_back) gets its edge shown
        // and fold hidden, and a face-down card stays unchanged. With ranks off, only the fold is
        // hidden and the edge keeps its state.
        if (AssignManager.Instance.bShowRankOn == true)
        {
            if (!_sprCard.CurrentSprite.name.Equals("card_back"))
            {
                if (_sprEdgeRenderer == null)
                {
                    _sprEdgeRenderer = _sprEdge.gameObject.GetComponent<MeshRenderer>();
                }
                if (_sprFoldRenderer == null)
                {
                    _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
                }
                _sprFoldRenderer.enabled = false;
                _sprEdgeRenderer.enabled = true;
            }
        }
        else
        {
            if (_sprFoldRenderer == null)
            {
                _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
            }
            _sprFoldRenderer.enabled = false;
        }
    }

    public void SetEdgeReset(){
        if(_sprEdgeRenderer == null) {
            _sprEdgeRenderer = _sprEdge.gameObject.GetComponent<MeshRenderer>();
        }
        _sprEdgeRenderer.enabled = false;
    }

    public void SetFold() {
        Debug.Log("Card::SetFold");
        if(_sprFoldRenderer == null) {
            _sprFoldRenderer = _sprFold.gameObject.GetComponent<MeshRenderer>();
        }
        // InitCard, TurnCard, OnChangeCardImg and SetEdge switch this fold overlay off again.
        _sprFoldRenderer.enabled = true;
    }

    public void SetScale(float scale){
    }

    public void Hide()
    {
        // Hide and Show toggle only the card sprite object. The edge and fold renderers keep their
        // state.
        _sprCard.gameObject.SetActive(false);
    }

    public void Show()
    {
        _sprCard.gameObject.SetActive(true);
    }

    public bool IsAnimation()
    {
        return true;
    }
}
