/*
 * Floats a win amount. Start moves the object toward (0, 80, 0) and fades the text to zero alpha
 * with the same timing values, then destroys the object 1.3 seconds after the move ends. SetMoney
 * with zero or less destroys it at once.
 */
using UnityEngine;

public class QHWinMoneyAni : MonoBehaviour
{
    public tk2dTextMesh _lblMoney;

	// Use this for initialization
	void Start ()
    {
        HotweenAnimation.MoveTo(transform, new Vector3(0, 80, 0), 0.7f, 1.0f, Holoville.HOTween.EaseType.AnimationCurve, OnFinishedMove);
        HotweenAnimation.AlphaTo(_lblMoney, 0, 0.7f, 1.0f, Holoville.HOTween.EaseType.AnimationCurve);
    }

    public void SetMoney(long lMoney)
    {
        if (lMoney > 0)
        {
            _lblMoney.text = GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnFinishedMove()
    {
        Destroy(gameObject, 1.3f);
    }

}
