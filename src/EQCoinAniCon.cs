/*
 * Runs a coin-spin Spine animation that speeds up, spins, then slows and settles on one face.
 * startCoinAni chains clips "01" and "02" through payArrAniComplete and ramps timeScale up, then
 * counts spinTIme down. stopSpin records which face to end on and ramps timeScale down once
 * spinTIme reaches zero. After that slowdown sets coinSpinEnd, the handler stops on "03" for water
 * or "04" otherwise when the alternating index matches, and notifies the grandparent with
 * onCoinAniComplete.
 */
using UnityEngine;
using System.Collections;

public class EQCoinAniCon : MonoBehaviour {

	Spine.Unity.SkeletonAnimation ani;

	bool isWaterCoin;
	/// <summary>
	/// Seconds of full-speed spin, counted down in place by timeScaleUp and awaited by
	/// timeScaleAni; after a finished spin it holds zero or less.
	/// </summary>
	public float spinTIme;

	bool coinSpinEnd;
	
	static string[] coinSpinNames = new string[] { "01" , "02" , "03" , "04" };
	// Use this for initialization
	void Awake () {

		ani = GetComponent<Spine.Unity.SkeletonAnimation>();	
	}
	
	void Start () {
	
	}

	void Update () {
	
	}
	int aniValue = 0;

	/// <summary>
	/// Each enable resets the alternation index and shows face "03" looping.
	/// </summary>
	void OnEnable () {
		aniValue = 0;
		ani.state.SetAnimation(0, coinSpinNames[2], true);
	}

	// 방아쇠
	public void startCoinAni() {
		aniValue = 0;
        ani.state.SetAnimation(0, coinSpinNames[0], false);

        ani.state.Complete -= payArrAniComplete;
		ani.state.Complete += payArrAniComplete;
		StartCoroutine(timeScaleUp());
	}

	IEnumerator timeScaleUp() {
		coinSpinEnd = false;
		// timeScale climbs by 2/3 per frame: after 30 frames it is 2 + 30 × 2/3 = 22, the value
		// the slowdown starts from.
		float aniScaleValue = 2f;
		for (int i = 0; i < 30; i++)
		{
			aniScaleValue += 2f/3f;
			ani.timeScale = aniScaleValue;
			yield return 0;
		}
		while (spinTIme > 0f)
		{
			spinTIme -= Time.deltaTime;	
			yield return 0;
		}
	}

	//stopSpin
	
	public void stopSpin(bool p_isWater) {
		isWaterCoin = p_isWater;
		StartCoroutine(timeScaleAni( p_isWater));
	}


	IEnumerator timeScaleAni(bool p_isWaterCoin)
	{
		while (spinTIme > 0f)
		{
			yield return 0;
		}
		float aniScaleValue = 22f;
		for (int i = 0; i < 120; i++)
		{
			// Drops by 1/6 per frame: 22 − 120/6 = 2, so the slowdown takes about 120 frames
			// whether the break or the loop cap ends it.
			aniScaleValue -= 1f/6f;
			ani.timeScale = aniScaleValue;
			if (aniScaleValue < 2f)
            {
                break;
            }
            yield return 0;
		}

		// Set only after the slowdown; until then payArrAniComplete keeps chaining clips.
		coinSpinEnd = true;
	} 
	
	public void payArrAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        ani.state.Complete -= payArrAniComplete;
        aniValue++;
        // %= writes back, so aniValue toggles 1, 0, 1…: when the first "01" completes, index 1
        // plays "02", then index 0 plays "01".
        int ani01 = aniValue %= 2;
        if (ani01 == 0 && isWaterCoin && coinSpinEnd)
        {
            ani.state.SetAnimation(0, coinSpinNames[2], true);
            // 애니가 끝났다는 메세지보냄.
            transform.parent.parent.SendMessage("onCoinAniComplete");
        }
        else if (ani01 == 1 && !isWaterCoin && coinSpinEnd)
        {
            ani.state.SetAnimation(0, coinSpinNames[3], true);
            // 애니가 끝났다는 메세지보냄.
            transform.parent.parent.SendMessage("onCoinAniComplete");
        }
        else {
            ani.state.SetAnimation(0, coinSpinNames[ani01], false);
            // Resubscribes so the next clip's completion keeps the chain going.
            ani.state.Complete -= payArrAniComplete;
            ani.state.Complete += payArrAniComplete;
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.COIN_MOVE);
        }
        
      

    }
}
