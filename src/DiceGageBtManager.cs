/*
 * Runs one dice-throw round for the Dice in diceObjs. OnEnable fills each die's diceNum from
 * sicboManager.diceResult and shows the case, and diceBoxShowInterval reveals the box after 0.8 s
 * and starts the countdown. The seat matching cSeatIdxForDice gets a button: holding it
 * (gageBtDown) swings gageMask through upGage, and releasing it (gageBtUp) sends the power and
 * calls diceRoll. Otherwise Update waits for powerPack or the end of diceWaitTime, then upToRot
 * animates the gauge to sicboManager.defaultDicePow and rolls. A resting die calls
 * showDiceLightAni, which stops the dice and runs diceHideAni to show the result, end the stage
 * and disable this object.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Holoville.HOTween;

public class DiceGageBtManager : MonoBehaviour {

    private GameObject diceBt;

    public GameObject alphaBg;

    /// <summary>
    /// True only after the box has appeared; Update counts down, and gageBtDown accepts presses,
    /// only while it is set.
    /// </summary>
    private bool isCountStart = false;
    private float diceWaitTime = 0;
    /// <summary>
    /// Set by diceRoll so a late upToRotf cannot start a second roll in the same round.
    /// </summary>
    private bool isRolled = false;

    public GameObject diceConMessagePre;
    private GameObject diceConMessageObj;

    private SicboManager sicboManager;

    public GameObject diceViewObj;

    public GameObject diceBox;

	public Dice[] diceObjs;

	public SkeletonAnimation upperCaseAni;
	public SkeletonAnimation lowerCaseAni;

	public SicboDiceTimer diceTimer;

	/// <summary>
	/// True during the 0.8 s box reveal; both button handlers ignore input meanwhile.
	/// </summary>
	private bool isDiceAniPlaying = false;

    public Transform gageMask;

    private void Awake() {
        diceBt = transform.Find( "diceBt" ).gameObject;
        sicboManager = FindObjectOfType<SicboManager>();
        diceObj = sicboManager.transform;
        sndPlayer = FindObjectOfType<N_SoundPlayer>();

		showidleAni();
	}

	private void Start() {

	}



    private void Update() {

        // Either path rolls with sicboManager.defaultDicePow; a byte of 50, for example, becomes a
        // power of 0.5 in upToRot.
        if ( isCountStart ) {
            diceWaitTime -= Time.deltaTime;
            if ( powerPack != null ) {
                upToRot( sicboManager.defaultDicePow );
                isCountStart = false;
                powerPack = null;
            } else {
                if ( diceWaitTime < 0f ) {
                    upToRot( sicboManager.defaultDicePow );
                    isCountStart = false;
                }
            }
            
        }
    }

	/// <summary>
	/// Needs an AudioSource on this object; the volume is refreshed from AudioManager each time
	/// playback starts.
	/// </summary>
	public void playGaugeSound( bool isPlay ) {
		if ( !isPlay ) {
			this.GetComponent<AudioSource>().Stop();
		} else {
			this.GetComponent<AudioSource>().volume = AudioManager.Instance.fVolume;
			this.GetComponent<AudioSource>().Play();
		}
    }

    /// <summary>
    /// Gauge power from 0 to 1, sent to the server as upPow × 100 in a byte.
    /// </summary>
    public float upPow = 0f;

    public MPBT_SB_DICE_POWER powerPack;

	private void OnEnable()
	{

        powerPack = null;
        btDown = false;
        // A fresh message object each activation; the first press or the automatic roll destroys
        // it.
        diceConMessageObj = Instantiate( diceConMessagePre ) as GameObject;

        alphaBg.SetActive( true );

        isRolled = false;
        isCountStart = false;

        // Reads diceResult at the three indices returned by N_Utils.getRandomNumsArr(3).
        int[] nums = N_Utils.getRandomNumsArr( 3 );

        byte[] dice = new byte[3];
        for ( int i=0; i<3; i++ ) {
            dice[i] = sicboManager.diceResult[nums[i]];
        }

        initRollBt( dice );

        // With no shaker seat (-1) the wait is 0.1 s, so the roll starts almost as soon as the
        // countdown does. Example: bSelectTimeForDice 5 and bExtraTimeForDice 2 give the shaker 5
        // s and everyone else 7 s, counted from the end of diceBoxShowInterval.
        if ( sicboManager.cSeatIdxForDice == -1 ) {
            diceWaitTime = 0.1f;
        } else {
            tk2dSprite txt = diceConMessageObj.transform.Find("txt").GetComponent<tk2dSprite>();
            if ( GlobalData.g_bMySeat == sicboManager.cSeatIdxForDice ) {
                diceWaitTime = sicboManager.bSelectTimeForDice;
                txt.spriteId = txt.GetSpriteIdByName( "room_text_clickTheButton" );
            } else {
                diceWaitTime = sicboManager.bSelectTimeForDice + sicboManager.bExtraTimeForDice;
                txt.spriteId = txt.GetSpriteIdByName( "room_text_waitingForDiceshaker" );
            }
        }
	}

    private void initRollBt( byte[] diceNums ) {

        if ( GlobalData.g_bMySeat == sicboManager.cSeatIdxForDice ) {
            diceBt.SetActive( true );
        } else {
            diceBt.SetActive( false );
        }

        diceViewObj.SetActive( true );

        showDiceRollUI();

        // Assumes diceObjs has at least as many entries as diceNums.
        for ( int i=0; i<diceNums.Length; i++ ) {
            diceObjs[i].diceNum = diceNums[i];
        }

        // Cancels any coroutine left from a previous round before the new reveal starts; every
        // StopAllCoroutines here cancels all coroutines on this component.
        StopAllCoroutines();

        gageMask.localEulerAngles = Vector3.zero;

        StartCoroutine( "diceBoxShowInterval" );
    }

	IEnumerator diceBoxShowInterval() {
		isDiceAniPlaying = true;
		yield return new WaitForSeconds( 0.8f );
        diceBox.SetActive( true );
		sndPlayer.playSound( (int)SicboSoundNames.fx_season );
        // One extra frame passes after the box appears before the countdown and button input are
        // enabled.
        yield return 0;
		isCountStart = true;
        diceTimer.gameObject.SetActive( true );
        diceTimer.setTimer( sicboManager.bSelectTimeForDice );

		isDiceAniPlaying = false;
    }

    /// <summary>
    /// Swings the gauge down and up until stopped. While z is between 270 and 360, upPow = (360 −
    /// z) / 90; example: z = 315 gives 0.5, and z = 270 gives 1. At rotSpd 30 a swing from 0 to
    /// full takes 3 s.
    /// </summary>
    IEnumerator upGage() {

        while ( true ) {
            while ( true ) {
                yield return 0;
                gageMask.Rotate( Vector3.forward * -rotSpd * Time.deltaTime );
                if ( gageMask.localEulerAngles.z < 0f ) {
                    if ( gageMask.localEulerAngles.z > -90f ) {
                        upPow = gageMask.localEulerAngles.z / -90f;
                    }
                }

                if ( gageMask.localEulerAngles.z < 360f ) {
                    if ( gageMask.localEulerAngles.z > 270f ) {
                        upPow = ( 360- gageMask.localEulerAngles.z ) / 90f;
                    }
                }

                // The downward swing ends once the angle passes below 270 into the 90–270 range.
                if ( gageMask.localEulerAngles.z < -90f || ( gageMask.localEulerAngles.z > 90f && gageMask.localEulerAngles.z < 270f ) ) {
                    break;
                }
            }

            while ( true ) {
                yield return 0;
                gageMask.Rotate( Vector3.forward * rotSpd * Time.deltaTime );

                if ( gageMask.localEulerAngles.z < 0f ) {
                    if ( gageMask.localEulerAngles.z > -90f ) {
                        upPow = gageMask.localEulerAngles.z / -90f;
                    }
                }

                if ( gageMask.localEulerAngles.z < 360f ) {
                    if ( gageMask.localEulerAngles.z > 270f ) {
                        upPow = ( 360- gageMask.localEulerAngles.z ) / 90f;
                    }
                }

                // The upward swing ends once the angle wraps past 360 into 0–90, after which the
                // downward loop starts again.
                if ( gageMask.localEulerAngles.z > 0f && gageMask.localEulerAngles.z < 90f ) {
				    break;
			    } else if ( gageMask.localEulerAngles.z > 180f  && gageMask.localEulerAngles.z > 360f ) {
				    break;
			    }
            }
        }
    }

    /// <summary>
    /// Used for the automatic roll; after clearing the message and resetting the gauge it animates
    /// to p_pow and then rolls.
    /// </summary>
    public void upToRotf( float p_pow ) {
        if ( isRolled )
            return;

        StopAllCoroutines();

     	if ( diceConMessageObj )
            Destroy( diceConMessageObj );

        diceBt.SetActive( false );
        isCountStart = false;
        btDown = false;
       
        gageMask.localEulerAngles = Vector3.zero;
        StartCoroutine( upToGage( p_pow ) );
		playGaugeSound( true );
    }

    /// <summary>
    /// Example: a byte of 80 becomes 0.8.
    /// </summary>
    public void upToRot ( byte p_pow) {
        upToRotf( (float)p_pow / 100f );
    }

    IEnumerator upToGage( float p_pow ) {
 
        float upSpd = 90f;
        // Example: p_pow 0.5 gives −45; the gauge turns at 90°/s from 0, reads just under 360, and
        // the loop exits once the angle drops below 315, after about 0.5 s. A p_pow of 0 exits on
        // the first turning frame.
        float targetRot = p_pow * -90f;

        while ( true ) {
            yield return 0;
            gageMask.Rotate( Vector3.forward * -upSpd * Time.deltaTime );

            if ( gageMask.localEulerAngles.z < ( targetRot ) ) {
                yield break;
            } else if ( gageMask.localEulerAngles.z > -targetRot && ( gageMask.localEulerAngles.z < 360 + targetRot ) ) {
                break;
            }
        }

        diceRoll( p_pow );
    }

    private N_SoundPlayer sndPlayer;

    public void gageBtDown() {

		// The press sound plays before any check, so it sounds even when the press is ignored.
		sndPlayer.playSound( (int)GSSoundEnum.sic_btn_down );

		if ( !diceBox.activeSelf  ) {
			return;
		}

		if ( !isCountStart || isDiceAniPlaying )
            return;

        // Marks that a valid press began, so gageBtUp acts only on its matching release.
        btDown = true;

        StopAllCoroutines();

		if ( diceConMessageObj )
			Destroy( diceConMessageObj );
                
        gageMask.localEulerAngles = Vector3.zero;
        StartCoroutine( upGage() );
		playGaugeSound( true );
    }

    private bool btDown = false;

    public void gageBtUp() {

		sndPlayer.playSound( (int)GSSoundEnum.sic_btn_up );

		if ( !btDown || isDiceAniPlaying )
			return;

		btDown = false;

		if ( !diceBox.activeSelf  ) {
			return;
		}

        StopAllCoroutines();
        diceBt.SetActive( false );
		// The packet is sent before the local roll, and both use the same upPow.
		sendPacketRollPow();
        diceRoll(upPow);
    }

	public void sendPacketRollPow() {
		// Nothing is sent when the player has no seat.
		if ( GlobalData.g_bMySeat == -1 ) {
			return;
		}

		GlobalData.g_bMySeat = GlobalData.g_bMySeat;

		AudioManager.Instance.SetSound( (int)GSSoundEnum.sic_dice_roll );
		SicboManager sm = FindObjectOfType<SicboManager>();

		MPBT_SB_DICE_POWER p = new MPBT_SB_DICE_POWER();
		p.HWord = FPPacketSB.HPD_SB;
		p.LWord = FPPacketSB.MPBT_SB_DICE_POWER_TAG;
		p.dwTableActionID = sm.dwTableActionID;

		// Example: upPow 0.5 sends 50; the cast truncates, so 0.499 sends 49.
		byte forceForDice = (byte)( upPow * 100f );

		p.bForceForDice = forceForDice;
		Debug.Log("sendPacketRollPow #$$$$ " + forceForDice );

		NetworkManager.SendPacketToGame( p );
	}

    public void gageBtClick() {
        if ( isDiceAniPlaying )
            return;

        StopAllCoroutines();
    }

	public Transform perfectPre;

    public Transform diceObj;

    public void diceRoll( float p_pow ) {
		// Example: the first window is 0.801333 ± 0.0111111, about 0.7902 to 0.8124, so a power of
		// 0.8 shows the effect.
		float[] perfectPowers = new float[] { 80.1333f / 100f, 48.444f / 100f, 19.8333f / 100f };
		float errorValue = 1.11111f / 100f;

		bool isMirakuru = false;
		for ( int i=0; i<perfectPowers.Length; i++ ) {
			if ( p_pow >= perfectPowers[i] - errorValue && p_pow <= perfectPowers[i] + errorValue ) {
				isMirakuru = true;
				break;
			}
		}

		if ( isMirakuru ) {
			Transform perf = Instantiate( perfectPre ) as Transform;
			perf.parent = this.transform;
			perf.localPosition = new Vector3( 12.67999f, 6.199997f, 1f );
            HotweenAnimation.ScaleTo( perf, Vector3.one, 0f, 0.1f, EaseType.AnimationCurve, null );
			perf.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime( 0.3f, 0.5f );
			// The effect starts fading at 0.3 s and is destroyed at 0.8 s.
			GameObject.Destroy( perf.gameObject, 0.8f );
			sndPlayer.playSound( (int)SicboSoundNames.fx_near_win );
		} 

		isRolled = true;

		playGaugeSound( false );
		sndPlayer.playSound( (int)SicboSoundNames.fx_take_dice );

		for ( int i=0; i<diceObjs.Length; i++ ) {
			// Every die gets the same power; each picks its own random direction and spin.
			diceObjs[i].dicePop( p_pow );
        }


		diceTimer.gameObject.SetActive( false );
    }

	public Transform lightAniPre;
	public Transform lightAniParent;

	private Transform lightAniObj;

	public void showDiceLightAni() {

		// Only the first die to come to rest gets past this check; the others are stopped by
		// diceStop below even if still moving. The guard lasts until lightAniObj is destroyed
		// after 2 s.
		if ( lightAniObj != null )
			return;



		lightAniObj = Instantiate( lightAniPre ) as Transform;
		lightAniObj.parent = lightAniParent;
		sndPlayer.playSound( (int)SicboSoundNames.fx_dice_brilliant );

		lightAniObj.localPosition = Vector3.zero;

		for ( int i=0; i<diceObjs.Length; i++ ) {
			diceObjs[i].diceStop();
		}

		GameObject.Destroy( lightAniObj.gameObject, 2f );

		StartCoroutine( diceHideAni() );
	}

	public void showDiceRollUI() {
		upperCaseAni.AnimationName = "01_2";
		upperCaseAni.GetComponent<SkeletonAnimation>().Reset();

		lowerCaseAni.AnimationName = "01_1";
		lowerCaseAni.GetComponent<SkeletonAnimation>().Reset();
	}

	public void hideDiceRollUI() {
		upperCaseAni.AnimationName = "04_2";
		upperCaseAni.GetComponent<SkeletonAnimation>().Reset();

		lowerCaseAni.AnimationName = "04_1";
		lowerCaseAni.GetComponent<SkeletonAnimation>().Reset();
	}

	public void showidleAni() {
		upperCaseAni.AnimationName = "05_1";
		upperCaseAni.GetComponent<SkeletonAnimation>().Reset();
	}

    public float rotSpd = 30f;

	/// <summary>
	/// Timeline after rest: result shown at 1.2 s, case and box hidden at 3.5 s, stage end sent at
	/// 4.5 s, then this object is disabled, ready for the next OnEnable.
	/// </summary>
	IEnumerator diceHideAni() {

		yield return new WaitForSeconds( 1.2f );
        sicboManager.showDiceReuslt();

		yield return new WaitForSeconds( 2.3f );
		hideDiceRollUI();
		diceBox.SetActive( false );
		yield return new WaitForSeconds( 1.0f );

		sicboManager.sendPacketStageEnd();

        diceViewObj.SetActive( false );

		gameObject.SetActive( false );
		alphaBg.SetActive( false );
		showidleAni();
	}
}
