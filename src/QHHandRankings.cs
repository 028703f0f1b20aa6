/*
 * Drives a poker hand-ranking chart panel. SetHandRanking turns a hand code into a spot on the
 * chart and moves the goSelect marker there, or hides the marker when the code matches no case.
 * Show and Hide slide the whole panel between two fixed positions and switch goCollision on or off
 * with it, and isShow records which of the two was called last.
 */
using UnityEngine;

public class QHHandRankings : MonoBehaviour
{

    #region Inspector
    public GameObject goSelect;
    public GameObject goCollision;
    #endregion

    #region Member
    private bool _isShow = false;
    public bool isShow
    {
        get { return _isShow; }
        set { _isShow = value; }
    }

    /// <summary>
    /// Local-space target for Hide; MoveTo slides the panel's transform here over 0.3 seconds.
    /// </summary>
    public Vector3 vecHide = new Vector3(-827.0f, 0.0f, 0.0f);
    public Vector3 vecShow = new Vector3(-448.0f, 0.0f, 0.0f);
    #endregion

    #region Member Function
    void Start () {
	}

    /// <summary>
    /// The chart has two columns, x -270 for the left and -94 for the right, and five rows from y
    /// 180 down to -208. Each code picks one cell: for example, 0x00000100 puts the marker at (-94,
    /// 82), the right column of the second row.
    /// </summary>
    public void SetHandRanking(uint uiHand)
    {
        Vector3 vcPos = new Vector3(0.0f, 0.0f, 0.0f);

        switch (uiHand)
        {
            case 0x00000800://Royal Flush 
                goSelect.SetActive(true);
                vcPos = new Vector3(-270f, 180f, 0f);
                break;
            case 0x00000400://Straigh Flush
                goSelect.SetActive(true);
                vcPos = new Vector3(-94f, 179f, 0f);
                break;
            case 0x00000200://FourOfAKind
                goSelect.SetActive(true);
                vcPos = new Vector3(-270f, 82f, 0f);
                break;
            case 0x00000100://FullHouse
                goSelect.SetActive(true);
                vcPos = new Vector3(-94f, 82.0f, 0.0f);
                break;
            case 0x00000080://Flush
                goSelect.SetActive(true);
                vcPos = new Vector3(-270f, -15.0f, 0.0f);
                break;
            case 0x00000040://Stright
                goSelect.SetActive(true);
                vcPos = new Vector3(-94f, -15.0f, 0.0f);
                break;
            case 0x00000020://Three Of AKind
                goSelect.SetActive(true);
                vcPos = new Vector3(-270.0f, -112.0f, 0.0f);
                break;
            case 0x00000010://Two PAir
                goSelect.SetActive(true);
                vcPos = new Vector3(-94.0f, -112.0f, 0.0f);
                break;
            case 0x00000008://One Pair
                goSelect.SetActive(true);
                vcPos = new Vector3(-270.0f, -208.0f, 0.0f);
                break;
            case 0x00000000://Hig Card
                goSelect.SetActive(true);
                vcPos = new Vector3(-94.0f, -208.0f, 0.0f);
                break;
            // Any other code, including combinations of these bits, hides the marker instead of
            // placing it.
            default:
                goSelect.SetActive(false);
                break;
        }

        // Runs on every path, so for an unknown code the hidden marker is also reset to the local
        // origin.
        goSelect.transform.localPosition = vcPos;


    }

    public void Show()
    {
        isShow = true;
        HotweenAnimation.MoveTo(gameObject.transform, vecShow, 0.0f, 0.3f, Holoville.HOTween.EaseType.Linear);
        // goCollision follows the panel, active only while it is shown.
        goCollision.SetActive(true);
    }
    public void Hide()
    {
        isShow = false;
        HotweenAnimation.MoveTo(gameObject.transform, vecHide, 0.0f, 0.3f, Holoville.HOTween.EaseType.Linear);
        goCollision.SetActive(false);
    }


    #endregion
}
