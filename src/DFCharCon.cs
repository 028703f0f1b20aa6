/*
 * Plays the character's Spine animations on track 0, each call replacing whatever is playing,
 * while a few queue follow-ups with AddAnimation. Levels are played by number, so idx 3 loops "3"
 * and its break plays "3_break" once. The break calls also play a sound through
 * DFSlotManager.sndPlayer: Level_5Wild_Start for level 5 and Level_UpStart for any other.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using Holoville.HOTween;


public class DFCharCon : MonoBehaviour {

	public SkeletonAnimation charAni;
	Transform myTransform;
	Tweener moveTween;
	public DFSlotManager slotManager;

	void Start () {
	}

	void Update () {
	}

	public void initStartColdCon()
	{
		// Loops level one's animation, the same as StartColdCon(1).
		charAni.state.SetAnimation(0, "1", true);
	}

	public void StartColdCon(int idx){
		charAni.state.SetAnimation(0,string.Format("{0}",idx),true);
	}
	public void StartColdBreakCon(int idx){
		if(idx == 5) DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.Level_5Wild_Start);
		else DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.Level_UpStart);
		charAni.state.SetAnimation(0,string.Format("{0}{1}",idx,"_break"),false);
	}

	public void StartColdBreakCon2(int idx){
		if(idx == 5) DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.Level_5Wild_Start);
		else DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.Level_UpStart);
		charAni.state.SetAnimation(0,string.Format("{0}{1}",idx, "_break"),false);
	}

	public void StartColdFreezeCon2(){
		charAni.state.SetAnimation(0,"freeze",false);
	}
	
	public void StartColdChakeCon(){
		charAni.state.SetAnimation(0,"shake",false);
	}
	
	public void StartFreezyInitCon(){
		charAni.state.SetAnimation(0,"freeze_idle",false);
	}
	
	public void StartFreezyAddIdleCon(){
		charAni.state.SetAnimation(0, "freeze_idle", true);
	}
	
	public void StartFreezyBreakCon(){
		charAni.state.SetAnimation(0, "break", false);
	}
	
	public void StartFreezyShakeCon(){
		charAni.state.SetAnimation(0, "freeze_shake", false);
	}


	public void StartFreezyFirstCon2(){
		charAni.state.SetAnimation(0, "freeze_start", false);
	}

	public void StartFreezyIdleCon(){
		charAni.state.SetAnimation(0, "idle", true);
	}

	public void StartFreezyMagicCon(){
		charAni.state.SetAnimation(0, "magic", false);
		DFSlotManager.sndPlayer.playSound((int)DFSlotManager.eSoundIndex.Item_B_Special);
	}

	public void NewBreakIdleCon()
	{
		charAni.state.SetAnimation(0, "break", false);
		// AddAnimation with delay 0 starts the looping idle once the break has finished, so the
		// character settles without another call.
		charAni.state.AddAnimation(0, "idle", true, 0);
	}

	public void NewMagicIdleCon()
	{
		// Idle plays once, then magic, then idle loops; unlike StartFreezyMagicCon, this plays no
		// sound.
		charAni.state.SetAnimation(0, "idle", false);
		charAni.state.AddAnimation(0, "magic", false, 0);
		charAni.state.AddAnimation(0, "idle", true, 0);
	}


	public void NewFreezyIdleFreezyStart()
	{
		// Ends on freeze_start played once, with nothing queued after it.
		charAni.state.SetAnimation(0, "idle", false);
		charAni.state.AddAnimation(0, "freeze_start", false, 0);
	}
}
