/*
 * Manages one cell of a bingo board: its number label and the marker objects spawned on top of it.
 * showNotice and showTension add markers at most once each, and checkJackpotNum adds a jackpot
 * marker. Setting isSended to true swaps the notice and tension markers for a check mark and
 * reports jackpot cells to boardManager. Setting it to false clears every marker. Null checks on
 * these Transforms rely on Unity reporting destroyed objects as null.
 */
using UnityEngine;

//빙고판 안의 셀 클래스
public class BingoCell : MonoBehaviour {
    //몇번째 빙고판일까
    public byte boardIndex;
    //빙고판의 몇번째 셀일까
    public byte cellIndex;
    //스크린의 텍스트 메쉬 레퍼
    tk2dTextMesh numTxt;
    //텐션 오브젝트
    Transform tensionObj;
    //텐션 프리팹
    public Transform tensionPre;
    //이 셀의 넘버
    int _num;
    //이 셀이 서버로 보내졌냐.
    bool _isSended;
    //넘버 공지 프리팹
    public Transform noticePre;
    //잭팟 넘버 공지 프리팹
    public Transform jackpotNoticePre;
    //공지 오브젝트
    Transform noticeObj;
    //체크 프리팹
    public Transform checkPre;
    //체크 오브젝트
    Transform checkObj;
    //매니저 레퍼
    public BingoBoardManager boardManager;
    //잭팟 공지 오브젝트
    Transform jackpotNoticeObj;

    /// <summary>
    /// Setting true acts only while no check mark exists, so repeated true assignments do nothing.
    /// </summary>
    public bool isSended {
        get {
            return _isSended;
        }
        set {
            _isSended = value;

            if (_isSended) {
                // The jackpot marker is kept; when it exists the board manager is told the cell's
                // number, for example showJackpotBallEff(23) for a cell holding 23.
                if (checkObj == null) {
                    if (noticeObj != null) {
                        Destroy(noticeObj.gameObject);
                    }

                    if (tensionObj != null) {
                        Destroy(tensionObj.gameObject);
                    }

                    checkObj = Instantiate(checkPre) as Transform;
                    checkObj.parent = transform;
                    checkObj.localPosition = Vector3.back * 0.1f;
                    
                    if (jackpotNoticeObj != null) {
                        boardManager.showJackpotBallEff(num);
                    }
                }
            } else {
                // Resetting to false clears all four markers, returning the cell to a bare number.
                if (checkObj != null) {
                    Destroy(checkObj.gameObject);
                }

                if (noticeObj != null) {
                    Destroy(noticeObj.gameObject);
                }

                if (tensionObj != null) {
                    Destroy(tensionObj.gameObject);
                }

                if(jackpotNoticeObj != null) {
                    Destroy(jackpotNoticeObj.gameObject);
                }
            }
        }
    }

    public bool isHasNotice() {
        return noticeObj != null;
    }
    //몇번 숫자가 저장된 셀일까. 비구독시 오브젝트 없는데 임시로 갖고 있어보자
    public int num {
        get {
            return _num;
        }
        set {
            _num = value;
            // The label is looked up under the child path "graph/num" on first assignment and
            // cached; without that child the lookup throws.
            if(numTxt == null) {
                numTxt = transform.Find("graph/num").GetComponent<tk2dTextMesh>();
            }
            numTxt.text = _num.ToString();
        }
    }

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	
	}

    void Update () {
	
	}

    public void showNotice() {
        // Returns early when a notice already exists, so repeated calls add no duplicate.
        if (noticeObj != null) {            //리프레쉬 시 재공지 방지
            return;
        }

        noticeObj = Instantiate(noticePre) as Transform;
        noticeObj.parent = transform;
        noticeObj.localPosition = Vector3.back * 0.1f;
    }

    public void checkJackpotNum() {
        jackpotNoticeObj = Instantiate(jackpotNoticePre) as Transform;
        jackpotNoticeObj.parent = transform;
        // Placed forward in z, opposite to the other markers, which sit 0.1 back.
        jackpotNoticeObj.localPosition = Vector3.forward * 0.1f;
    }

    public void showTension() {
        if (tensionObj != null) {
            return;
        }
        tensionObj = Instantiate(tensionPre) as Transform;
        tensionObj.parent = transform;
        tensionObj.localPosition = Vector3.back * 0.1f;
    }

    public void removeNotice(byte p_num) {
        // Removes the notice only when the given number matches this cell's, e.g. 23 against a
        // cell holding 23.
        if(p_num == num && noticeObj != null) {
            Destroy(noticeObj.gameObject);
        }
    }

    public void removeNotice() {
        if(noticeObj != null) {
            Destroy(noticeObj.gameObject);
        }
    }
}
