/*
 * Pops up a level-up notice and fills in the new level and the bonus amount.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour 
{
	public UILabel	_texLevel;
	public UILabel	_texMoney;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void Show()
	{
		this.gameObject.SetActive(true);
		// A new TweenScale grows the object from 0.1 to full size in 0.1 seconds, and that
		// component is destroyed after one second.
		TweenScale script = this.gameObject.AddComponent<TweenScale>();
		
		script.from = new Vector3(0.1F,0.1F,0.1F);
		script.to = new Vector3(1,1,1);
		script.duration = 0.1F;
		Destroy(script, 1.0f);
	}

	public void SetBonusMoney( long lMoney )
	{
		Debug.Log( "SetBonusMoney" );
		_texLevel.text = GlobalData.g_bLevel.ToString();
		_texMoney.text = GameManager.Instance.ToStringMoney( lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
	}
}
