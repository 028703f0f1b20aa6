/*
 * Shows a baccarat-style result for a player hand and a banker hand, either instantly or as a
 * timed coroutine of NGUI sprite moves, HOTween tweens and Spine reveal animations. Both entry
 * points first call InitCards to hide and reset every card and label. They then turn card numbers
 * into sprite names with GetTextureName and into points with CardToInt, keeping each hand's total
 * modulo 10 in the pCardSum and bCardSum fields. The higher total wins and equal totals tie; the
 * outcome selects a win sprite, a sound chosen by the ClientInfo language type, and a WinAni
 * animation. Only the coroutine shows the pair sprites and reports back through callback when it
 * finishes.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class BC5Result : MonoBehaviour {

	/// <summary>
	/// Receives the pair flags that BaccaratCardOpenAnimation was started with, after its result
	/// display has held for two seconds.
	/// </summary>
	public delegate void AnimationCallback(bool isPP, bool isBP);
	/// <summary>
	/// Three card sprites per hand: index 0 and 1 are the first two cards and index 2 the optional
	/// third. InitCards and the final loop of the coroutine touch all three, so each array needs
	/// three entries.
	/// </summary>
	public UISprite[] pCard;
	public UISprite[] bCard;


	/// <summary>
	/// Sprite names for the current round, rebuilt by each show method; slot 2 stays null when the
	/// hand has no third card.
	/// </summary>
	public string[] pCardName;
	public string[] bCardName;

	/// <summary>
	/// Two overlays, index 0 for the player hand and 1 for the banker hand, shown briefly while
	/// that hand's first card is turned over during the squeeze step.
	/// </summary>
	public UISprite[] card_blinder;

	/// <summary>
	/// Local slots for a hand: 0 is the first card, 2 the second card of a two-card hand, and 1
	/// where the second card goes once it slides aside; a third card takes slot 2. Both hands take
	/// their positions from these pCardPos slots.
	/// </summary>
	public Vector3[] pCardPos;
	public Vector3[] bCardPos;
	public Vector3[] pCardDropPos;
	public Vector3[] bCardDropPos;

	public Vector3 srcPos;
	public Vector3 endPos;

	/// <summary>
	/// World position each card is snapped to in InitCards and the point a third card is dealt
	/// from.
	/// </summary>
	public Transform tSrcPos;

	/// <summary>
	/// Its localPosition is where a hand's parent transform is moved, at double scale, while that
	/// hand's cards are revealed.
	/// </summary>
	public Transform tViewPos;

	/// <summary>
	/// Spine skeletons, index 0 for the player's third card and 1 for the banker's. The animation
	/// played is the one named like the card's sprite name, for example "hq".
	/// </summary>
	public Spine.Unity.SkeletonAnimation[] cardOpenAni;

	/// <summary>
	/// Local positions the player and banker card groups return to, at scale 1, after each
	/// close-up.
	/// </summary>
	public Vector3 PlayerPos = Vector3.zero;
	public Vector3 BankerPos = Vector3.zero;

	public UISprite spr_pCardSum;
	public UISprite spr_bCardSum;

	public UISprite spr_playerWin;
	public UISprite spr_bankerWin;
	public UISprite spr_tieWin;

	public UISprite spr_playerPairWin;
	public UISprite spr_bankerPairWin;

	public BC5WinAni WinAni;

	public Camera bankerCam;
	public Camera playerCam;

	/// <summary>
	/// Running point totals. They accumulate with +=, so InitCards must zero them before each
	/// round. Each is reduced modulo 10 before the winner is compared.
	/// </summary>
	private int pCardSum;
	private int bCardSum;

	/// <summary>
	/// Optional listener invoked once near the end of BaccaratCardOpenAnimation; when it is null,
	/// nothing is notified.
	/// </summary>
	public AnimationCallback callback = null;

	/// <summary>
	/// Starts a HOTween tween of the transform's localScale to dest over timeScale seconds after
	/// delay. It returns at once, so the coroutine waits with WaitForSeconds to let the tween play
	/// out.
	/// </summary>
	void ScaleToAnimation(Transform tran, Vector3 dest, float delay, EaseType ease, float timeScale)
	{
		TweenParms parms = new TweenParms();
		parms.Prop ("localScale", dest);
		parms.Delay(delay);
		parms.Ease(ease);
		
		HOTween.To (tran, timeScale, parms);
		HOTween.Play();
	}
	
	/// <summary>
	/// Same as ScaleToAnimation but tweens localPosition, so dest is relative to the transform's
	/// parent.
	/// </summary>
	void MoveToAnimation(Transform tran, Vector3 dest, float delay, EaseType ease, float timeScale)
	{
		TweenParms parms = new TweenParms();
		parms.Prop ("localPosition", dest);
		parms.Delay(delay);
		parms.Ease(ease);
		
		HOTween.To (tran, timeScale, parms);
		HOTween.Play();
	}
	
	private void RotateAnimation(Transform tran, Vector3 dst, float delay, EaseType ease, float timeScale)
	{
		TweenParms parms = new TweenParms();
		parms.Prop ("localScale", dst);
		parms.Delay(delay);
		parms.Ease(ease);
		
		HOTween.To (tran, timeScale, parms);
		HOTween.Play();
	}

	/// <summary>
	/// Fades the sprite's alpha to 0 and tags the tween with the id "FlashAnimation", so HOTween
	/// can address it by that id.
	/// </summary>
	private void FlashAnimation(UISprite sprite, float delay, EaseType ease, float timeScale)
	{
		TweenParms parms = new TweenParms();
		parms.Prop ("alpha", 0);
		parms.Delay(delay);
		parms.Ease(ease);
		
		parms.Id ("FlashAnimation");
		HOTween.To (sprite, timeScale, parms);
		HOTween.Play();
	}
	
	void OnGUI()
	{
	}
		
	/// <summary>
	/// Returns everything to the start state. Cards are hidden, snapped to tSrcPos, set to scale 1
	/// and turned face down. Sum labels are hidden and show 0, and the totals are zeroed. Win and
	/// pair sprites are hidden with alpha 1, so one faded earlier shows fully next time.
	/// </summary>
	void InitCards()
	{
		pCard [0].gameObject.SetActive (false);
		pCard [1].gameObject.SetActive (false);
		pCard [2].gameObject.SetActive (false);

		bCard [0].gameObject.SetActive (false);
		bCard [1].gameObject.SetActive (false);
		bCard [2].gameObject.SetActive (false);

		pCard [0].transform.position = tSrcPos.position;
		pCard [1].transform.position = tSrcPos.position;
		pCard [2].transform.position = tSrcPos.position;

		bCard [0].transform.position = tSrcPos.position;
		bCard [1].transform.position = tSrcPos.position;
		bCard [2].transform.position = tSrcPos.position;

		for (int i=0; i<3; i++) 
		{
			pCard[i].transform.localScale = Vector3.one;
			bCard[i].transform.localScale = Vector3.one;
		}

		CloseImage (pCard [0]);
		CloseImage (pCard [1]);
		CloseImage (pCard [2]);
		
		CloseImage (bCard [0]);
		CloseImage (bCard [1]);
		CloseImage (bCard [2]);

		spr_pCardSum.gameObject.SetActive (false);
		spr_bCardSum.gameObject.SetActive (false);

		spr_pCardSum.spriteName = "room_num0";
		spr_bCardSum.spriteName = "room_num0";
		
		spr_pCardSum.MakePixelPerfect ();
		spr_bCardSum.MakePixelPerfect ();
		
		pCardSum = 0;
		bCardSum = 0;

		spr_playerWin.alpha = 1;
		spr_bankerWin.alpha = 1;
		spr_tieWin.alpha = 1;

		spr_playerPairWin.alpha = 1;
		spr_bankerPairWin.alpha = 1;
		
		spr_playerWin.gameObject.SetActive (false);
		spr_bankerWin.gameObject.SetActive (false);
		spr_tieWin.gameObject.SetActive (false);
		
		spr_playerPairWin.gameObject.SetActive (false);
		spr_bankerPairWin.gameObject.SetActive (false);
	}

	/// <summary>
	/// Converts a card number to points using n % 13: remainders 1 to 9 score their face value, and
	/// 0, 10, 11 and 12 score 0. For example, 22 gives 9 and scores 9, 23 gives 10 and scores 0,
	/// and 26 gives 0 and scores 0.
	/// </summary>
	private int CardToInt(int n)
	{
		int rank = (n % 13);
		int point = 0;
		if(rank >= 1 && rank <=9)
		{
			point = rank;
		}
		else
		{
			point = 0;
		}
		return point;
	}

	/// <summary>
	/// Builds the sprite name from a suit letter and a rank. The suit letter comes from the block
	/// of 13 that n falls in (1-13, 14-26, 27-39, 40-52). The rank comes from n % 13: 0 is "k", 1
	/// "a", 2 to 10 the number, 11 "j", 12 "q". For example, 25 lies in the second block and 25 %
	/// 13 is 12, giving "hq"; 13 gives "ck".
	/// </summary>
	private string GetTextureName(int n)
	{
		string suit = string.Empty;
		string rankName = string.Empty;

		int mod = (n % 13);

		// Outside 1 to 52 only a log line is written and the suit stays empty, so 0 yields "k". A
		// negative n leaves both parts empty, because C# % keeps the sign and no rank branch
		// matches.
		if(n >= 1 && n <= 13)
		{
			suit = "c";
		}
		else if(n >= 14 && n <= 26)
		{
			suit = "h";
		}
		else if(n >= 27 && n <= 39)
		{
			suit = "d";
		}
		else if(n >= 40 && n <= 52)
		{
			suit = "s";
		}
		else
		{
			Debug.Log ("Error!!");
		}

		if(mod == 0)
		{
			rankName = "k";
		}
		else if(mod == 1)
		{
			rankName = "a";
		}
		else if(mod >= 2 && mod <=10)
		{
			rankName = mod.ToString();
		}
		else if(mod == 11)
		{
			rankName = "j";
		}
		else if(mod == 12)
		{
			rankName = "q";

		}

		return suit + rankName;

	}

	/// <summary>
	/// Shows the final layout of a round at once: it resets, opens every dealt card face up, sets
	/// the sum labels and plays the result. Both arrays need three entries; a value of 128 in slot
	/// 2 means that hand shows only two cards. Unlike the coroutine, it shows no pair sprites and
	/// does not invoke callback.
	/// </summary>
	public void ShowCardsWithoutAnimation(int[] _pCard, int[] _bCard)
	{
		InitCards ();

		pCardName = new string[3];
		bCardName = new string[3];

		for (int i=0; i<2; i++) 
		{
			pCardName[i] = GetTextureName (_pCard[i]);
			bCardName[i] = GetTextureName (_bCard[i]);

			pCardSum += CardToInt(_pCard[i]);
			bCardSum += CardToInt(_bCard[i]);
		}
		// Reducing after the first two cards gives the same final value as one reduction of all
		// three, since (a+b)%10+c and a+b+c agree modulo 10. For example, 7 and 8 give 5; a third
		// card of 9 then gives 14, which reduces to 4.
		pCardSum = pCardSum % 10;
		bCardSum = bCardSum % 10;

		pCard [0].gameObject.SetActive (true);
		pCard [1].gameObject.SetActive (true);
		
		bCard [0].gameObject.SetActive (true);
		bCard [1].gameObject.SetActive (true);

		OpenImage (pCard [0], pCardName [0]);
		OpenImage (pCard [1], pCardName [1]);
		OpenImage (bCard [0], bCardName [0]);
		OpenImage (bCard [1], bCardName [1]);


		// With two cards, the second sits in slot 2 and slot 1 stays empty. The branch below moves
		// it to slot 1 when a third card fills slot 2.
		pCard [0].transform.localPosition = pCardPos [0];
		pCard [1].transform.localPosition = pCardPos [2];
		bCard [0].transform.localPosition = pCardPos [0];
		bCard [1].transform.localPosition = pCardPos [2];

		if (_pCard [2] != 128)
		{
			pCard [2].gameObject.SetActive (true);
			pCardSum += CardToInt(_pCard [2]);
			pCardName [2] = GetTextureName (_pCard [2]);
			OpenImage (pCard [2], pCardName [2]);

			pCard [1].transform.localPosition = pCardPos [1];
			pCard [2].transform.localPosition = pCardPos [2];
		}

		if (_bCard [2] != 128)
		{
			bCard [2].gameObject.SetActive (true);
			bCardSum += CardToInt(_bCard [2]);
			bCardName [2] = GetTextureName (_bCard [2]);
			OpenImage (bCard [2], bCardName [2]);

			bCard [1].transform.localPosition = pCardPos [1];
			bCard [2].transform.localPosition = pCardPos [2];
		}
		
		pCardSum = pCardSum % 10;
		bCardSum = bCardSum % 10;

		spr_pCardSum.gameObject.SetActive (true);
		spr_bCardSum.gameObject.SetActive (true);

		spr_pCardSum.spriteName =  "room_num" + (pCardSum % 10).ToString();
		spr_bCardSum.spriteName =  "room_num" + (bCardSum % 10).ToString();
		
		spr_pCardSum.MakePixelPerfect ();
		spr_bCardSum.MakePixelPerfect ();

		// The higher total wins and equal totals tie; for example, 4 against 4 plays the tie
		// branch. WinAni types 0, 1 and 2 go with player, banker and tie in that order. The sound
		// id depends on the language type: types 2 and 4 share a sound, and any other type plays
		// none.
		if (pCardSum > bCardSum)
		{
			spr_playerWin.gameObject.SetActive(true);

			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (35);
				break;
			case 2:
				AudioManager.Instance.SetSound(54);
				break;
			case 4:
				AudioManager.Instance.SetSound(54);
				break;
			case 3:
				AudioManager.Instance.SetSound(83);
				break;

			}

			WinAni.PlayAnimationType(0);
		}
		else if (pCardSum < bCardSum)
		{
			spr_bankerWin.gameObject.SetActive(true);

			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (33);
				break;
			case 2:
				AudioManager.Instance.SetSound(53);
				break;
			case 4:
				AudioManager.Instance.SetSound(53);
				break;
			case 3:
				AudioManager.Instance.SetSound(82);
				break;
				
			}
			WinAni.PlayAnimationType(1);
		}
		else
		{
			spr_tieWin.gameObject.SetActive(true);
			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (36);
				break;
			case 2:
				AudioManager.Instance.SetSound(55);
				break;
			case 4:
				AudioManager.Instance.SetSound(55);
				break;
			case 3:
				AudioManager.Instance.SetSound(84);
				break;
				
			}
			WinAni.PlayAnimationType(2);
		}
	}


	/// <summary>
	/// Coroutine that deals and reveals a round step by step; it must be run with StartCoroutine.
	/// The sequence lasts several seconds, and a second run started before it ends would work on
	/// the same cards and totals. The pair flags only choose the pair sprites and are passed to
	/// callback; they are not derived from the cards. A value of 128 in slot 2 skips that hand's
	/// third card.
	/// </summary>
	public IEnumerator BaccaratCardOpenAnimation (int[] _pCard, int[] _bCard, bool isPPair, bool isBPair)
	{
		InitCards ();

		yield return new WaitForSeconds (0.5f);
		
		pCardName = new string[3];
		bCardName = new string[3];
		
		bool isPP = isPPair;
		bool isBP = isBPair;
		
		for (int i=0; i<2; i++) 
		{
			pCardName[i] = GetTextureName (_pCard[i]);
			bCardName[i] = GetTextureName (_bCard[i]);
			
			pCardSum += CardToInt(_pCard[i]);
			bCardSum += CardToInt(_bCard[i]);
		}		
		// Labels are set from the two-card total here but stay hidden until each hand's reveal
		// finishes.
		spr_pCardSum.spriteName =  "room_num" + (pCardSum % 10).ToString();
		spr_bCardSum.spriteName =  "room_num" + (bCardSum % 10).ToString();
		
		spr_pCardSum.MakePixelPerfect ();
		spr_bCardSum.MakePixelPerfect ();
		
		pCardSum = pCardSum % 10;
		bCardSum = bCardSum % 10;
		
		yield return new WaitForSeconds (0.25f);
		
		EaseType cardEase = EaseType.EaseInQuint;
		
		AudioManager.Instance.SetSound (28);
		// Deals in the order player, banker, player, banker, each card growing from 0.1 scale as
		// it flies to its slot. The first card of each hand stays face down; the second is dealt
		// face up.
		pCard [0].gameObject.SetActive (true);
		pCard [0].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		CloseImage (pCard [0]);
		
		MoveToAnimation (pCard [0].transform, pCardPos [0], 0, cardEase, 0.5f);
		ScaleToAnimation (pCard [0].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.5f);
		
		yield return new WaitForSeconds (0.3f);
		
		AudioManager.Instance.SetSound (28);
		bCard [0].gameObject.SetActive (true);
		bCard [0].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		CloseImage (bCard [0]);
		
		MoveToAnimation (bCard [0].transform, pCardPos [0], 0, cardEase, 0.5f);
		ScaleToAnimation (bCard [0].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.5f);
		
		yield return new WaitForSeconds (0.3f);
		
		AudioManager.Instance.SetSound (28);
		pCard [1].gameObject.SetActive (true);
		pCard [1].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		OpenImage (pCard [1], pCardName [1]);
		
		MoveToAnimation (pCard [1].transform, pCardPos [2], 0, cardEase, 0.5f);
		ScaleToAnimation (pCard [1].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.5f);
		
		yield return new WaitForSeconds (0.3f);
		
		AudioManager.Instance.SetSound (28);
		bCard [1].gameObject.SetActive (true);
		bCard [1].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
		OpenImage (bCard [1], bCardName [1]);
		
		MoveToAnimation (bCard [1].transform, pCardPos [2], 0, cardEase, 0.5f);
		ScaleToAnimation (bCard [1].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.5f);
		
		yield return new WaitForSeconds (0.5f);
		
		// Moving and scaling the cards' parent carries every card under it, so the whole hand
		// zooms to tViewPos together.
		Transform tcards = pCard[0].transform.parent;

		MoveToAnimation( tcards, tViewPos.localPosition, 0, EaseType.Linear, 0.2f);
		ScaleToAnimation( tcards, new Vector3(2f,2f,2f), 0, EaseType.Linear,0.2f);
		
		AudioManager.Instance.SetSound (10);
		
		yield return new WaitForSeconds(0.5f);
		
		// Squeeze reveal: the face-up second card slides onto the first, then to half a card width
		// right of it. The blinder is shown and the first card is opened under it. Finally the
		// second card moves to slot 1 beside it.
		MoveToAnimation (pCard [1].transform, pCardPos [0], 0, EaseType.EaseOutExpo, 0.5f);
		yield return new WaitForSeconds (0.5f);
		MoveToAnimation (pCard [1].transform, pCardPos [0] + new Vector3 (pCard [0].width / 2, 0, 0), 0, EaseType.EaseOutSine, 0.5f);
		
		card_blinder [0].gameObject.SetActive (true);
		OpenImage (pCard [0], pCardName [0]);
		yield return new WaitForSeconds (0.5f);
		
		MoveToAnimation (pCard [1].transform, pCardPos [1], 0.1f, EaseType.EaseOutExpo, 0.5f);
		yield return new WaitForSeconds (0.5f);
		card_blinder [0].gameObject.SetActive (false);
		
		yield return new WaitForSeconds (0.5f);
		spr_pCardSum.gameObject.SetActive (true);
		
		yield return new WaitForSeconds (0.2f);
		
		// PlayerPos is applied as localPosition, so it is relative to the group's own parent.
		MoveToAnimation( tcards, PlayerPos, 0, EaseType.Linear, 0.2f);
		ScaleToAnimation( tcards, new Vector3(1f,1f,1f), 0, EaseType.Linear,0.2f);
		
		yield return new WaitForSeconds (0.5f);
		
		Transform bcards = bCard[0].transform.parent;
		MoveToAnimation( bcards, tViewPos.localPosition, 0, EaseType.Linear, 0.2f);
		ScaleToAnimation( bcards, new Vector3(2f,2f,2f), 0, EaseType.Linear,0.2f);
		
		AudioManager.Instance.SetSound (10);
		
		yield return new WaitForSeconds(0.5f);
		
		MoveToAnimation (bCard [1].transform, pCardPos [0], 0, EaseType.EaseOutExpo, 0.5f);
		yield return new WaitForSeconds (0.5f);
		MoveToAnimation (bCard [1].transform, pCardPos [0] + new Vector3 (bCard [0].width / 2, 0, 0), 0, EaseType.EaseOutSine, 0.5f);
		
		card_blinder [1].gameObject.SetActive (true);
		OpenImage (bCard [0], bCardName [0]);
		yield return new WaitForSeconds (0.5f);
		
		MoveToAnimation (bCard [1].transform, pCardPos [1], 0.1f, EaseType.EaseOutExpo, 0.5f);
		yield return new WaitForSeconds (0.5f);
		card_blinder [1].gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		spr_bCardSum.gameObject.SetActive (true);
		
		MoveToAnimation( bcards, BankerPos, 0, EaseType.Linear, 0.2f);
		ScaleToAnimation( bcards, new Vector3(1f,1f,1f), 0, EaseType.Linear,0.2f);
		
		yield return new WaitForSeconds(0.5f);
		
		yield return new WaitForSeconds (0.1f);
		
		// The third card is dealt from tSrcPos to slot 2, then hidden while the Spine skeleton,
		// placed at the same spot, plays the reveal named after the card. After 1.5 seconds the
		// skeleton is hidden and the static face-up sprite returns.
		if (_pCard [2] != 128)
		{
			MoveToAnimation( tcards, tViewPos.localPosition, 0, EaseType.Linear, 0.2f);
			ScaleToAnimation( tcards, new Vector3(2f,2f,2f), 0, EaseType.Linear,0.2f);
			
			AudioManager.Instance.SetSound (10);
			
			yield return new WaitForSeconds(0.5f);
			
			pCard [2].transform.position = tSrcPos.position;
			
			pCardSum += CardToInt(_pCard [2]);
			pCardName [2] = GetTextureName (_pCard [2]);
			MoveToAnimation (pCard [1].transform, pCardPos [1], 0, EaseType.Linear, 0.5f);
			yield return new WaitForSeconds (0.5f);
			
			AudioManager.Instance.SetSound (28);
			pCard [2].gameObject.SetActive (true);
			
			pCard[2].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			
			MoveToAnimation (pCard [2].transform, pCardPos [2], 0, cardEase, 0.4f);
			ScaleToAnimation (pCard [2].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.4f);
			
			yield return new WaitForSeconds (0.5f);
			
			cardOpenAni[0].gameObject.SetActive(true);
			pCard[2].gameObject.SetActive(false);
			
			Debug.Log ("Sam Baccarat Card Open Test ~~~~~~~~~~~~~~~~~~~~~~~~~~~ : "+pCardName[2]);
			
			cardOpenAni[0].AnimationName = pCardName[2];
			cardOpenAni[0].transform.localPosition = pCard[2].transform.localPosition;
			// Sorting order 2 draws the skeleton above renderers with a lower order.
			cardOpenAni[0].GetComponent<Renderer>().sortingOrder = 2;
			
			cardOpenAni[0].Reset();
			
			yield return new WaitForSeconds(1.5f);
			
			cardOpenAni[0].gameObject.SetActive(false);
			
			AudioManager.Instance.SetSound (60);
			pCard [2].gameObject.SetActive (true);
			OpenImage (pCard [2], pCardName [2]);
			
			spr_pCardSum.spriteName = "room_num" + (pCardSum % 10).ToString();
			spr_pCardSum.MakePixelPerfect ();
			
			// The label above already applies % 10; this keeps the stored total in the range 0 to
			// 9 for the comparison.
			pCardSum = pCardSum % 10;
			
			yield return new WaitForSeconds (0.3f);
			
			MoveToAnimation( tcards, PlayerPos, 0, EaseType.Linear, 0.2f);
			ScaleToAnimation( tcards, new Vector3(1f,1f,1f), 0, EaseType.Linear,0.2f);
		}
		
		// Same third-card sequence for the banker, using cardOpenAni[1] and ending with an extra
		// half-second wait.
		if (_bCard [2] != 128)
		{
			MoveToAnimation( bcards, tViewPos.localPosition, 0, EaseType.Linear, 0.2f);
			ScaleToAnimation( bcards, new Vector3(2f,2f,2f), 0, EaseType.Linear,0.2f);
			
			AudioManager.Instance.SetSound (10);
			
			yield return new WaitForSeconds(0.5f);
			
			bCard[2].transform.position = tSrcPos.position;
			bCardSum += CardToInt(_bCard [2]);
			bCardName [2] = GetTextureName (_bCard [2]);
			MoveToAnimation (bCard [1].transform, pCardPos [1], 0, EaseType.Linear, 0.5f);
			yield return new WaitForSeconds (0.5f);
			
			AudioManager.Instance.SetSound (28);
			bCard [2].gameObject.SetActive (true);
			
			bCard [2].transform.localScale = new Vector3 (0.1f, 0.1f, 1f);
			
			MoveToAnimation (bCard [2].transform, pCardPos [2], 0, cardEase, 0.4f);
			ScaleToAnimation (bCard [2].transform, new Vector3 (1f, 1f, 1f), 0, EaseType.Linear, 0.4f);

			yield return new WaitForSeconds (0.5f);
			
			cardOpenAni[1].gameObject.SetActive(true);
			bCard[2].gameObject.SetActive(false);
			
			Debug.Log ("Sam Baccarat Card Open Test ~~~~~~~~~~~~~~~~~~~~~~~~~~~ : "+bCardName[2]);
			
			cardOpenAni[1].AnimationName = bCardName[2];
			cardOpenAni[1].transform.localPosition = bCard[2].transform.localPosition;
			
			cardOpenAni[1].Reset();
			cardOpenAni[1].GetComponent<Renderer>().sortingOrder = 2;
			yield return new WaitForSeconds(1.5f);
			
			cardOpenAni[1].gameObject.SetActive(false);
			
			AudioManager.Instance.SetSound (60);
			bCard [2].gameObject.SetActive (true);
			OpenImage (bCard [2], bCardName [2]);
			
			spr_bCardSum.spriteName = "room_num" + (bCardSum % 10).ToString();
			spr_bCardSum.MakePixelPerfect ();
			
			bCardSum = bCardSum % 10;
			
			yield return new WaitForSeconds (0.3f);
			
			MoveToAnimation( bcards, BankerPos, 0, EaseType.Linear, 0.2f);
			ScaleToAnimation( bcards, new Vector3(1f,1f,1f), 0, EaseType.Linear,0.2f);
			
			yield return new WaitForSeconds (0.5f);
		}
		
		yield return new WaitForSeconds (0.5f);

		// Both cameras are turned off before the result is shown, and this routine does not turn
		// them back on.
		playerCam.gameObject.SetActive (false);
		bankerCam.gameObject.SetActive(false);

		// Same outcome rules, sounds and WinAni types as in ShowCardsWithoutAnimation.
		if (pCardSum > bCardSum)
		{
			spr_playerWin.gameObject.SetActive(true);

			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (35);
				break;
			case 2:
				AudioManager.Instance.SetSound(54);
				break;
			case 4:
				AudioManager.Instance.SetSound(54);
				break;
			case 3:
				AudioManager.Instance.SetSound(83);
				break;
			}


			WinAni.PlayAnimationType(0);
		}
		else if (pCardSum < bCardSum)
		{
			spr_bankerWin.gameObject.SetActive(true);
			
			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (33);
				break;
			case 2:
				AudioManager.Instance.SetSound(53);
				break;
			case 4:
				AudioManager.Instance.SetSound(53);
				break;
			case 3:
				AudioManager.Instance.SetSound(82);
				break;
				
			}
			WinAni.PlayAnimationType(1);
		}
		else
		{
			spr_tieWin.gameObject.SetActive(true);
			
			switch (ClientInfo.Instance._nLangType) 
			{
			case 1:
				AudioManager.Instance.SetSound (36);
				break;
			case 2:
				AudioManager.Instance.SetSound(55);
				break;
			case 4:
				AudioManager.Instance.SetSound(55);
				break;
			case 3:
				AudioManager.Instance.SetSound(84);
				break;
				
			}
			WinAni.PlayAnimationType(2);
		}
		
		if (isPP) 
		{
			spr_playerPairWin.gameObject.SetActive(true);
		}
		
		if (isBP) 
		{
			spr_bankerPairWin.gameObject.SetActive(true);
		}
		
		yield return new WaitForSeconds (2f);
		
		// Runs after the two-second hold, while the result sprites are still visible; they are
		// hidden right after the callback returns.
		if(callback != null)
		{
			callback(isPP, isBP);
		}
		
		spr_pCardSum.gameObject.SetActive (false);
		spr_bCardSum.gameObject.SetActive (false);
		
		spr_playerWin.gameObject.SetActive (false);
		spr_bankerWin.gameObject.SetActive (false);
		spr_tieWin.gameObject.SetActive (false);
		
		spr_playerPairWin.gameObject.SetActive (false);
		spr_bankerPairWin.gameObject.SetActive (false);
		
		
		// Sends every card, dealt or not, to endPos with zero width and height. The cards stay
		// there until the next InitCards restores their position and scale.
		for (int i=0; i<3; i++) 
		{
			MoveToAnimation(pCard[i].transform, endPos, 0, EaseType.Linear, 0.1f);
			ScaleToAnimation(pCard[i].transform, new Vector3(0,0,1f), 0, EaseType.Linear, 0.1f);
			MoveToAnimation(bCard[i].transform, endPos, 0, EaseType.Linear, 0.1f);
			ScaleToAnimation(bCard[i].transform, new Vector3(0,0,1f), 0, EaseType.Linear, 0.1f);
		}
	}

	/// <summary>
	/// Shows the card face by switching the sprite to the name produced by GetTextureName.
	/// </summary>
	private void OpenImage(UISprite card, string name)
	{
		card.spriteName = name;
	}

	/// <summary>
	/// Every card uses the single sprite "card_back" when face down.
	/// </summary>
	private void CloseImage(UISprite card)
	{
		card.spriteName = "card_back";
	}
}
