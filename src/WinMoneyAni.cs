using UnityEngine;

/// <summary>
/// The label destroys itself 3 s after it starts.
/// </summary>
public class WinMoneyAni : MonoBehaviour {
    public UILabel _lblMoney;

    // Use this for initialization
	void Start () {
        Destroy(gameObject, 3f);
    }
	
    public void SetMoney(long lMoney)
    {
        // Zero or negative amounts show nothing and remove the label at once.
        if(lMoney > 0)
        {
            _lblMoney.text = GameManager.Instance.ToStringMoney(lMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
        else
        {
            Destroy(gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
