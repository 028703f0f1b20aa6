using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// One blackjack hand at a betting spot: its cards (dealt from the deck, laid out from trsCard),
/// its bet chips and its score badge. After a split the spot has two of these.
/// </summary>
public class BJBundle : MonoBehaviour
{
	/// <summary>
	/// A card of the hand: its object and its server card code.
	/// </summary>
	public class Card
	{
		public Transform t;
		public byte card;
	}

	// Where the cards of the hand are laid out; the hand's chips and score go with it.
	public Transform trsCard;
	public BJBetChipBundle chipbundle;
	public BJScore score;
	// The distance from one card to the next, and the score badge's place over the last card.
	public Vector3 cardStep;
	public Vector3 scoreOffset;
	// Scale of the hand while it is being played, and while it waits on the table.
	public Vector3 playScale = Vector3.one;
	public Vector3 groundScale = Vector3.one;
	public int baseSortingOrder;

	public List<Card> Cards = new List<Card>();

	Transform deck;
	Transform trash;
	int sortingOffset;

	public void Init(Transform p_deck, Transform p_trash, int p_baseSortingOrder)
	{
		deck = p_deck;
		trash = p_trash;
		baseSortingOrder = p_baseSortingOrder;
		sortingOffset = 0;
	}

	public void Clear()
	{
		foreach (Card c in Cards)
		{
			if (c.t != null)
				Destroy(c.t.gameObject);
		}
		Cards.Clear();
		chipbundle.Clear();
		chipbundle.gameObject.SetActive(true);
		score.SetScore(0, 0);
		sortingOffset = 0;
	}

	Transform makeCard(byte p_card, int p_index)
	{
		Transform trs = ((GameObject)Instantiate(BJManager.instance.BJCard)).transform;
		trs.Find("front").GetComponent<tk2dSprite>().SetSprite(p_card.ToString());
		setCardOrder(trs, p_index);
		return trs;
	}

	// Later cards draw over earlier ones; the front one above its back.
	void setCardOrder(Transform p_trs, int p_index)
	{
		int order = baseSortingOrder + sortingOffset + p_index * 2;
		p_trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = order + 1;
		p_trs.Find("back").GetComponent<tk2dSprite>().SortingOrder = order;
	}

	/// <summary>
	/// A card comes from the deck to the next place of the hand, and the score follows.
	/// </summary>
	public void DealCard(byte p_card)
	{
		BJManager.instance.sndPlayer.playSound(3);
		Card c = new Card();
		c.card = p_card;
		c.t = makeCard(p_card, Cards.Count);
		c.t.parent = deck;
		c.t.localPosition = Vector3.zero;
		c.t.localRotation = Quaternion.Euler(Vector3.zero);
		c.t.localScale = Vector3.one;
		MoveCard(c.t, trsCard, cardStep * Cards.Count, 0f, 0.6f);
		Cards.Add(c);
		updateScore();
		StartCoroutine(reposScoreInterval(0.6f));
	}

	/// <summary>
	/// The cards of a hand already dealt (a game rejoined) are put in place at once.
	/// </summary>
	public void AddCards(byte[] p_cards, byte p_cardCnt)
	{
		for (int i = 0; i < p_cardCnt && i < p_cards.Length; i++)
		{
			Card c = new Card();
			c.card = p_cards[i];
			c.t = makeCard(p_cards[i], Cards.Count);
			c.t.parent = trsCard;
			c.t.localPosition = cardStep * Cards.Count;
			c.t.localRotation = Quaternion.Euler(Vector3.zero);
			c.t.localScale = Vector3.one;
			Cards.Add(c);
		}
		updateScore();
		ReposScore();
	}

	// Aces count 1, or 11 while that keeps the hand at 21 or under.
	void updateScore()
	{
		int low = 0;
		bool hasAce = false;
		foreach (Card c in Cards)
		{
			int s = FPDefineBJ.CardScore(c.card);
			low += s;
			if (s == 1)
				hasAce = true;
		}
		score.SetScore(low, hasAce ? low + 10 : 0);
	}

	// After a split the hand keeps one card, which becomes its first.
	public void SetFirstCard()
	{
		for (int i = 0; i < Cards.Count; i++)
		{
			Cards[i].t.parent = trsCard;
			MoveCard(Cards[i].t, trsCard, cardStep * i, 0f, 0.3f);
			setCardOrder(Cards[i].t, i);
		}
		updateScore();
		ReposScore();
	}

	/// <summary>
	/// At the end of the round the cards go to the trash one after another and are removed.
	/// </summary>
	public IEnumerator Trash()
	{
		score.SetScore(0, 0);
		float step = 0f;
		foreach (Card c in Cards)
		{
			MoveCard(c.t, trash, Vector3.zero, step, 0.6f);
			step += 0.05f;
		}
		yield return new WaitForSeconds(step + 0.6f);
		foreach (Card c in Cards)
		{
			if (c.t != null)
				Destroy(c.t.gameObject);
		}
		Cards.Clear();
	}

	// The hand comes forward to be played; false when it has no cards.
	public bool MoveToPlay()
	{
		if (Cards.Count == 0)
			return false;
		HotweenAnimation.ScaleTo(trsCard, playScale, 0f, 0.3f, EaseType.EaseOutQuad);
		return true;
	}

	public void MoveToGround()
	{
		HotweenAnimation.ScaleTo(trsCard, groundScale, 0f, 0.3f, EaseType.EaseOutQuad);
	}

	IEnumerator reposScoreInterval(float p_delay)
	{
		yield return new WaitForSeconds(p_delay);
		ReposScore();
	}

	// The score badge sits over the last card.
	public void ReposScore()
	{
		if (Cards.Count == 0)
			return;
		Transform last = Cards[Cards.Count - 1].t;
		score.transform.position = last.position + scoreOffset;
	}

	// The hand's cards follow a moving holder; the score goes with them.
	public void OnMoveCard2Update()
	{
		ReposScore();
	}

	public void MoveScore(Transform p_score, Transform p_to)
	{
		MoveCard(p_score, p_to, Vector3.zero, 0f, 0.3f);
	}

	public void SetParent(Transform p_parent)
	{
		transform.parent = p_parent;
		trsCard.parent = transform;
		chipbundle.transform.parent = transform;
	}

	// Moves the hand's cards up or down against the other hand of a split.
	public void SetSortingOrder(int p_offset)
	{
		sortingOffset = p_offset;
		for (int i = 0; i < Cards.Count; i++)
		{
			setCardOrder(Cards[i].t, i);
		}
	}

	// A won hand: the payout shows on the chips and the chips grow to it.
	public void GainMoney(long p_payMoney)
	{
		chipbundle.GainEffect(p_payMoney - chipbundle.Total);
		chipbundle.SetTotal(p_payMoney);
		chipbundle.HideAmount();
	}

	public void MoveCard(Transform trs, Transform to, float delay, float duration)
	{
		MoveCard(trs, to, Vector3.zero, null, delay, duration);
	}

	public void MoveCard(Transform trs, Transform to, Vector3 offset, float delay, float duration)
	{
		MoveCard(trs, to, offset, null, delay, duration);
	}

	/// <summary>
	/// The object is moved under its new parent to the offset, its scale and turn set back.
	/// </summary>
	public void MoveCard(Transform trs, Transform to, Vector3 offset, TweenDelegate.TweenCallback callback, float delay, float duration)
	{
		trs.parent = to;
		HotweenAnimation.MoveTo(trs, offset, delay, duration, EaseType.EaseOutQuad, callback);
		HotweenAnimation.ScaleTo(trs, Vector3.one, delay, duration, EaseType.EaseOutQuad);
		HotweenAnimation.RotationTo(trs, Vector3.zero, delay, duration, EaseType.EaseOutQuad);
	}
}
