/*
 * Shows fire effects on a 5x3 grid of reel cells and a single burst effect. Awake caches each
 * cell's start position and its child Spine burst, and hides them. SetFire checks the reel
 * manager's result symbols row by row. For each cell whose symbol is 12, it restarts that cell's
 * burst and sends the next wild-light effect from that cell toward the chosen end position.
 * SetBurst plays the single burst and notifies the top UI; StartBurstEnd hides the burst when its
 * animation completes.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class BlazingFireEff : MonoBehaviour
{

    public BlazingWildLightEffect[] arrFireEff;

    public Transform[] arrTrsEndPos;

    private BlazingRillManager rillManager;

    private Transform[,] arrTrsStartPos = new Transform[5, 3];

    private SkeletonAnimation[,] arrSkaStartBurst = new SkeletonAnimation[5, 3];

    public SkeletonAnimation skaStartBurst;

    private BlazingTopUI TopUI;

    void Awake()
    {
        rillManager = FindObjectOfType<BlazingRillManager>();
        TopUI = FindObjectOfType<BlazingTopUI>();

        //불꽃
        Transform trsPos = transform.FindChild("Pos");
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Children are named by 1-based row then column, so i=0, j=2 looks up "13".
                arrTrsStartPos[i, j] = trsPos.FindChild(string.Format("{0}{1}", ( i + 1 ), ( j + 1 )));
                arrSkaStartBurst[i, j] = arrTrsStartPos[i, j].GetChild(0).GetComponent<SkeletonAnimation>();
                arrSkaStartBurst[i, j].gameObject.SetActive( false );
            }
        }

        //폭발

        skaStartBurst = arrTrsEndPos[1].FindChild("BoomEffect").GetComponent<SkeletonAnimation>();
        // Hiding the burst on completion is what lets SetBurst's activeSelf guard accept the next
        // play.
        skaStartBurst.state.Complete += StartBurstEnd;
        skaStartBurst.gameObject.SetActive(false);
    }

    public void StartBurstEnd(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        skaStartBurst.gameObject.SetActive( false );
    }

    public void SetFire(int _nEndPos)
    {
        // j counts matching cells across the whole grid, so arrFireEff needs one effect per match,
        // up to 15.
        int j = 0;
        for (int i=0;i<5;i++)
        {
            for (int k = 0; k < 3; k++)
            {
            
                if (rillManager.rillLines[i].resultSymbols[k] == 12)
                {
                    arrSkaStartBurst[i, k].Reset();
                    arrSkaStartBurst[i, k].gameObject.SetActive(true);
                    arrFireEff[j].Set(arrTrsStartPos[i, k], arrTrsEndPos[_nEndPos],this);
                    ++j;
                }
            }
        }
    }

    public void SetBurst()
    {
        // Returns while the burst is still showing, so a repeat call neither restarts it nor
        // notifies the top UI again.
        if ( skaStartBurst.gameObject.activeSelf ) return;

        skaStartBurst.Reset();
        skaStartBurst.gameObject.SetActive( true );

        TopUI.SetFeverOnParam();
    }

}
