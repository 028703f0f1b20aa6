using UnityEngine;
using System.Collections;

/// <summary>
/// One chip in a scatter burst. EvtChipUnit_AniStart picks a sprite and a random offset within plus
/// or minus fArea, then moves the chip out over 30% of fMoveTime. At 50% it starts returning over
/// another 50% and fades over 1 s. The renderer is hidden at 70%, so with fMoveTime = 1 it moves
/// out during 0–0.3 s, returns during 0.5–1.0 s, and is hidden at 0.7 s.
/// </summary>
public class QHChipUnit : MonoBehaviour
{
    tk2dSlicedSprite _sprChip;
    MeshRenderer _renderer;
    float _fXPos;
    float _fYPos;
    float _fMoveTime;

    public float _fRandRound = 20f;

    void Awake()
    {
        _sprChip = GetComponent<tk2dSlicedSprite>();
        _renderer = GetComponent<MeshRenderer>();
    }

    // Use this for initialization
    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	    
	}

    public void Show(bool isShow)
    {
        _renderer.enabled = isShow;
    }

    public void OnFinishAnimation()
    {
        Debug.Log("Animation Finish");
    }

    public void EvtChipUnit_AniStart(string strChipName, float fArea, float fMoveTime)
    {
        _fRandRound = fArea;

        _sprChip.SetSprite(strChipName);

        _fMoveTime = fMoveTime;
        _fXPos = Random.Range(-_fRandRound, _fRandRound);
        _fYPos = Random.Range(-_fRandRound, _fRandRound);

        OnChipMove();
        // This coroutine is started by its method name, so the string must match OnMoveBack.
        StartCoroutine("OnMoveBack");
    }
    IEnumerator OnMoveBack()
    {
        yield return new WaitForSeconds(_fMoveTime * 0.5f);
        
        OnChipMoveReverse();
        
        yield return new WaitForSeconds(_fMoveTime * 0.2f);

        Show(false);
    }

    void OnChipMoveReverse()
    {
        // 칩이 본위치로 돌아간다
        HotweenAnimation.MoveFromTo(transform, new Vector3(_fXPos, _fYPos, 0), Vector3.zero, 0, _fMoveTime*0.5f, Holoville.HOTween.EaseType.Linear);

        HotweenAnimation.AlphaFromTo(_sprChip, 1f, 0f, 0, 1f, Holoville.HOTween.EaseType.EaseOutCirc);
    }

    void OnChipMove()
    {
        HotweenAnimation.MoveFromTo(transform, Vector3.zero, new Vector3(_fXPos, _fYPos, 0), 0, _fMoveTime * 0.3f, Holoville.HOTween.EaseType.Linear); 
        // Animating alpha from 1 to 1 holds the chip opaque, undoing an earlier fade.
        HotweenAnimation.AlphaFromTo ( _sprChip, 1f, 1f, 0, 1f, Holoville.HOTween.EaseType.EaseOutCirc ); 
    }

  }
