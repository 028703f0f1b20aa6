/*
 * Flies a star effect along an arc toward a constellation target, then plays a boom, recolors the
 * star through CosmicWildConstellationManager and refreshes the constellation before hiding
 * itself. Set stores the flight parameters, reparents the object on first use and starts Throw;
 * isAble is true from Set until the end of Throw. The star name "out" turns off the trail child
 * and its sounds. The exit flag starts the flight from the target's local position instead of the
 * start.
 */
using UnityEngine;
using System.Collections;

public class CosmicStarLightEffect : MonoBehaviour
{
    private Transform myTransform;
    private Transform startTrs;
    private Transform endTrs;
    private CosmicWildConstellationManager ConstellationManager;

    private int nStarPos;
    private bool isMyEffect;
    private float fSpeedRate;

    public bool isAble = false;

    [SerializeField]
    private Spine.Unity.SkeletonAnimation skaBoomEffect;

    private bool isOnEffStar = false;
    private bool isExitEffect = false;

    private string strStarName = string.Empty;

    private bool isFirst = true;

    private readonly string rStrOut = "out";
    
    private void Awake()
    {
        myTransform = transform;

        skaBoomEffect.gameObject.SetActive(false);
    }

    public void Set(Transform startTrs, Transform endTrs, CosmicWildConstellationManager _Manager, int _nStarPos, string _strStarName, bool _isMyEffect, float _fSpeedRate = 1.0f, bool _isExitEffect = false)
	{
		isAble = true;
        isExitEffect = _isExitEffect;
        skaBoomEffect.gameObject.SetActive(false);
        gameObject.SetActive(true);

        // Any name other than "out" counts as a visible star: child 0 is shown and the drop sound
        // plays.
        if(rStrOut != _strStarName)
        {
            isOnEffStar = true; 
        }
        else
        {
            isOnEffStar = false;
        }

        if (isOnEffStar)
        {
            myTransform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            myTransform.GetChild(0).gameObject.SetActive(false);
        }

        // Only the first Set moves the object under the manager; later calls keep that parent even
        // if a different manager is passed.
        if (isFirst)
        {
            myTransform.parent = _Manager.gameObject.transform;
        }
        isFirst = false;

        this.startTrs = startTrs;
        this.endTrs = endTrs;
        this.isMyEffect = _isMyEffect;
        this.ConstellationManager = _Manager;
        this.nStarPos = _nStarPos;
        this.strStarName = _strStarName;
        this.fSpeedRate = _fSpeedRate;

        if (isOnEffStar)
        {
            CosmicWildSlotManager.sndPlayer.playOneSound((int)ME_SND.ME_CosmicWildDropNum1, 0.0f);
        }
        StartCoroutine(Throw());
	}

	private IEnumerator Throw()
	{
        if (!isExitEffect)
        {
            // The flight keeps z at -900 throughout, for both the exit and the normal start.
            myTransform.localPosition = new Vector3(startTrs.localPosition.x, startTrs.localPosition.y, -900.0f);
        }
        else
        {
            myTransform.localPosition = new Vector3(endTrs.localPosition.x, endTrs.localPosition.y, -900.0f);
        }

        myTransform.localScale = Vector3.one;

		Vector3 startPos = myTransform.localPosition;
		float cTime = 0;
		float trajectoryHeight = 100;              

        while (Vector3.Distance(myTransform.localPosition, new Vector3(endTrs.position.x, endTrs.position.y, -900.0f)) > 0.01f)
		{
			yield return 0;
			// With the default speed rate 1 the lerp factor grows by 0.5 per second, so a flight
			// takes about 2 s; a rate of 2 halves it.
			cTime += Time.deltaTime * 0.5f * fSpeedRate;

		    Vector3 currentPos = Vector3.Lerp(startPos, new Vector3(endTrs.position.x, endTrs.position.y, -900.0f) , cTime);
			currentPos.y += trajectoryHeight * Mathf.Sin(Mathf.Clamp01(cTime) * Mathf.PI);

			Vector3 direction = myTransform.localPosition - currentPos;
            myTransform.LookAt(direction.normalized);		            

            

			myTransform.localRotation = Quaternion.Euler(new Vector3(myTransform.localRotation.x, myTransform.localRotation.y, 0f));

			myTransform.localPosition = currentPos;
		}
        myTransform.localPosition = endTrs.position;

        // For the arrival sound, the owner's own effect gets the star-get sound, other visible
        // stars the hit sound, and "out" flights none.
        if (isMyEffect)
        {
            CosmicWildSlotManager.sndPlayer.playOneSound((int)ME_SND.ME_CosmicWildStarGet, 0.0f);
        }
        else if (isOnEffStar)
        {
            CosmicWildSlotManager.sndPlayer.playOneSound((int)ME_SND.ME_CosmicWildHit, 0.0f);
        }        

        skaBoomEffect.gameObject.SetActive(true);
        skaBoomEffect.Reset();

        yield return new WaitForSeconds(0.1f);

        // The star color changes 0.1 s after the boom starts, and the constellation is refreshed
        // 1.0 s after that.
        ConstellationManager.ChangeStarColor(nStarPos, strStarName);
        myTransform.GetChild(0).gameObject.SetActive(false);

        yield return new WaitForSeconds(1.0f);
        
        ConstellationManager.ChangeConstellation();
        yield return new WaitForEndOfFrame();

        myTransform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
        // isAble is cleared last, after the object is hidden, so a caller checking it sees the
        // effect busy until it is fully reset.
        isAble = false;
    }
}
