/*
 * Drives two Spine queens for win presentations. A win call picks which queen attacks; the
 * coroutine plays her attack clip and sounds, waits for the hit, flashes whiteFader, then plays
 * the other queen's "04_damage", and both fall back to the looping "01_basic". On Start both
 * character roots are placed 1400 units up and tweened to zero over 1.5 s while their backgrounds
 * play "02_appear". Awake picks queen positions and scale by resolution: 4:3 keeps the scene's
 * values, other layouts use fixed positions and 0.63. The intro sound uses the scene's
 * N_SoundPlayer, while attack sounds go through the static EQManager.sndPlayer.
 */
using UnityEngine;
using System.Collections;

public class EQAniCon : MonoBehaviour {
	
	public Spine.Unity.SkeletonAnimation fQueenAni;
	public Spine.Unity.SkeletonAnimation wQueenAni;

	public Transform fQueenTran;
	public Transform wQueenTran;

	Vector3 fFirstPos;
	Vector3 wFirstPos;
	/// <summary>
	/// Overwritten in both branches of Awake, so 0.75 never reaches the intro.
	/// </summary>
	float firstScale = 0.75f;

    N_SoundPlayer sndPlayer;

	public N_tk2dSpriteFader whiteFader;

    public Transform wChar;
    public GameObject wBg2;

    public Transform fChar;
    
    public Spine.Unity.SkeletonAnimation wBgAni;
    public Spine.Unity.SkeletonAnimation fBgAni;


    // 스켈리톤 데이터 테스트
    public Spine.Unity.SkeletonAnimation wChaAni;
    public Spine.Unity.SkeletonAnimation fChaAni;

	void Awake () {

		


		if(N_Utils.is4x3Resolution()){
            fFirstPos = fQueenTran.localPosition;
			wFirstPos = wQueenTran.localPosition;
            // Only the x component is read; the move coroutines apply it to all three axes.
            firstScale = fQueenTran.localScale.x;
        }
        else{
            firstScale = 0.63f;
            fFirstPos = new Vector3(536.4407f , -100f,0);
		    wFirstPos = new Vector3(-558.9133f , -75.95232f,0);
        }
        // Start plays a sound through this at once, so the scene must contain an N_SoundPlayer.
        sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
	}
	
	// Use this for initialization
	void Start () {
		showUpAni();
	}

    void showUpAni() {
        sndPlayer.playSound(0);

        // Hide Chas
		wChar.localPosition = Vector3.up*1400;
		// StartCoroutine runs the move coroutine up to its first yield immediately, so the queen's
		// position, scale and move tween are set before the next line runs.
		moveOutFCha(fFirstPos , firstScale);
		fChar.localPosition = Vector3.up*1400 ;
        moveOutWCha(wFirstPos, firstScale);
    }
	
	void Update () {
	
	}

    /// <summary>
    /// p_type 1 makes wQueen attack; any other value makes fQueen attack.
    /// </summary>
    public void bigWinAni(byte p_type) {
        if (p_type == 1) {
            StartCoroutine(wAttack(true));
        }
        else {
            StartCoroutine(fAttack(true));
        }
    }
    /// <summary>
    /// Same selection as bigWinAni, using the "02_attack1" clips and shorter waits.
    /// </summary>
    public void smallWinAni(byte p_type) {
        if (p_type == 1)
        {
            StartCoroutine(wAttack(false));
        }
        else {
            StartCoroutine(fAttack(false));
        }
    }

    /// <summary>
    /// The mapping is the reverse of the win methods: 0 selects wCoin, anything else fCoin, and
    /// both only wait one frame.
    /// </summary>
    public void coinAni(int p_type) {
        if (p_type == 0)
        {
            StartCoroutine(wCoin());
        }
        else {
            StartCoroutine(fCoin());
        }
    }

    IEnumerator wCoin() {
        yield return 0;
    }
    IEnumerator fCoin() {
        yield return 0;
    }

    IEnumerator wAttack(bool p_isBig) {
        if (p_isBig)
        {
            wQueenAni.state.SetAnimation(0, "03_attack2", false);
        }
        else {
            wQueenAni.state.SetAnimation(0, "02_attack1", false);
        }
        // With delay 0, AddAnimation queues the loop to start when the attack clip finishes
        // instead of cutting it off.
        wQueenAni.state.AddAnimation(0, "01_basic", true, 0);

        if (p_isBig)
        {
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.WAIN_ATTACK_BIG);
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.F_DAMAGE_BIG , 1f);
        }
        else {
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.WAIN_ATTACK_SMALL);
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.F_DAMAGE_SMALL, 1f);
            
        }
        if (p_isBig)
        {
            // Hit timing: the damage clip starts 2.333 + 0.133 = 2.466 s after a big attack, or
            // 1.63 + 0.133 = 1.763 s after a small one.
            yield return new WaitForSeconds(2.333f);
        }
        else {
            yield return new WaitForSeconds(1.63f);
        }
        whiteFader.setFadeAni(1, 10);
        yield return new WaitForSeconds(0.133f);

		fQueenAni.state.SetAnimation(0, "04_damage", false);
        fQueenAni.state.AddAnimation(0, "01_basic", true, 0);
        EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.W_ATTACK_HIT);


    }
    /// <summary>
    /// Mirror of wAttack with the queens swapped; the big wait is 2.633 s, so wQueen's damage
    /// starts 2.766 s after the call.
    /// </summary>
    IEnumerator fAttack(bool p_isBig) {
        if (p_isBig)
        {
            fQueenAni.state.SetAnimation(0, "03_attack2", false);
        }
        else {
            fQueenAni.state.SetAnimation(0, "02_attack1", false);
        }
        fQueenAni.state.AddAnimation(0, "01_basic", true, 0);
        if (p_isBig)
        {
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.W_DAMAGE_BIG, 1f);
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.FIRE_ATTACK_BIG);
        }
        else {
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.W_DAMAGE_SMALL, 1f);
            EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.FIRE_ATTACK_SMALL);
        }

        if (p_isBig)
        {
            yield return new WaitForSeconds(2.633f);
        }
        else {
            yield return new WaitForSeconds(1.63f);
        }
        whiteFader.setFadeAni(1, 10);
        yield return new WaitForSeconds(0.133f);
		wQueenAni.state.SetAnimation(0, "04_damage", false);
        wQueenAni.state.AddAnimation(0, "01_basic", true, 0);
        EQManager.sndPlayer.playSound((int)EQ_SND_TYPE.F_ATTACK_HIT);


    }

    /// <summary>
    /// Queues the loop on both queens after their current clips rather than interrupting them.
    /// </summary>
    public void queenSetBasic() {
        wQueenAni.state.AddAnimation(0 , "01_basic" , true , 0);
        fQueenAni.state.AddAnimation(0, "01_basic", true, 0);
    }

    /// <summary>
    /// Endless cycle: coinAni(1) after 2 s, coinAni(0) 8 s later, repeating every 16 s.
    /// </summary>
    IEnumerator aniTest() {
        while (true) {
            yield return new WaitForSeconds(2f);
            coinAni(1);
            yield return new WaitForSeconds(6f);

            yield return new WaitForSeconds(2f);
            coinAni(0);
            yield return new WaitForSeconds(6f);
        }
    }

    #region Charactor 등장 퇴장 애니 관련
    void moveOutWCha(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null) {
        StartCoroutine(moveOutWChaInterval(p_targetPos, p_scale, p_callback));
    }

    IEnumerator moveOutWChaInterval(Vector3 p_targetPos, float p_scale, N_APICallBackVoid p_callback = null)
    {
        // wBg2 stays hidden until the appear clip completes and wBgAniComplete shows it.
        wBg2.SetActive(false);
        wQueenTran.localPosition = p_targetPos;
        wQueenTran.localScale = Vector3.one* p_scale;
        HotweenAnimation.MoveTo(wChar, Vector3.zero, 0, 1.5f , Holoville.HOTween.EaseType.AnimationCurve);

        wBgAni.state.SetAnimation(0, "02_appear", false);

        // Removing before adding keeps a single subscription even if the intro runs again.
        wBgAni.state.Complete -= wBgAniComplete;
        wBgAni.state.Complete += wBgAniComplete;
        // The 1.6 s wait outlasts the 1.5 s move before the optional callback runs.
        yield return new WaitForSeconds(1.6f);
        if (p_callback != null) {
            p_callback();
        }

    }

    void moveOutFCha(Vector3 p_targetPos , float p_scale , N_APICallBackVoid p_callback = null) {
        StartCoroutine(moveOutFChaInterval(p_targetPos, p_scale, p_callback));
    }
    IEnumerator moveOutFChaInterval(Vector3 p_targetPos , float p_scale,   N_APICallBackVoid p_callback = null)
    {
        fQueenTran.localPosition = p_targetPos;
        fQueenTran.localScale = Vector3.one * p_scale;
        HotweenAnimation.MoveTo(fChar, Vector3.zero, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve);

        // Unlike the w side, the loop is queued here directly, with no completion handler or
        // second background.
        fBgAni.state.SetAnimation(0, "02_appear", false);
        fBgAni.state.AddAnimation(0, "01_basic", true , 0);
        yield return new WaitForSeconds(1.6f);
        if (p_callback != null)
        {
            p_callback();
        }
    }
    #endregion


    /// <summary>
    /// Unsubscribes itself on the first Complete event, so it acts once per appear; the loop is
    /// queued after the finished clip.
    /// </summary>
    public void wBgAniComplete(Spine.AnimationState state, int trackIndex, int loopCount) {
        wBgAni.state.Complete -= wBgAniComplete;
        wBg2.SetActive(true);
        wBgAni.state.AddAnimation(0, "01_basic", true, 0);
    }
   


}
