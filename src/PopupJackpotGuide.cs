/*
 * Shows a jackpot guide popup in one of three layouts and marks the player's bet step on its
 * scale. initText picks the layout from msg and type. setMyBetPos moves the marker and stores the
 * step in the static preStep, so a later instance starts at the same step in Start.
 */
using UnityEngine;

public class PopupJackpotGuide : MonoBehaviour {
	public Transform myMarkTran;
	public static byte preStep;
	
	/// <summary>
	/// Marker heights for bet steps 0 to 3; setMyBetPos indexes this array directly with the step.
	/// </summary>
	private float[] myMarkYpos = new float[] {-77.46445f , -36.57663f , 4.411148f, 41.8f};
	
	// Use this for initialization
	void Start () {
		setMyBetPos(preStep);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDestroy()
	{
		// Sets the popup camera's depth to 90 when this popup is destroyed.
		PopupManager.Instance.transform.FindChild("Camera").GetComponent<Camera>().depth = 90;
	}
	public void OnClickClose()
	{
		Destroy (gameObject );
	}
	
	private void SetDynamicPos()
	{
		float height = transform.parent.GetComponent<Camera>().pixelHeight / 6;
	}
	
	public void initText(int type , string msg , long jackpotMoney , long maxBetMoney , long[] betMoney = null)
	{
		// An empty or null msg shows the payout table (bg0); otherwise type 1 shows bg1 and any
		// other type shows bg2, each with msg as its text. Only the bg0 and bg1 branches reparent
		// under PanelTopUIMenu at (0, -360, 0).
		if(string.IsNullOrEmpty(msg))
		{
			transform.FindChild("bg0").gameObject.SetActive(true);
			transform.FindChild("bg1").gameObject.SetActive(false);
			transform.FindChild("bg2").gameObject.SetActive(false);
			transform.parent = GameObject.Find("PanelTopUIMenu").transform;
			transform.localPosition = new Vector3(0 , -360 , 0);
			
			float[] jackpot_rate = new float[4] {0.04f , 0.09f , 0.2f , 0.45f};
			for(int i = 0 ; i < betMoney.Length ; i++)
			{	
				// Each row's payout is the jackpot times the rate at the same index, truncated to
				// a whole number; with a jackpot of 1,000,000, row 2 shows 200,000.
				long jackpot_res = (long)(jackpotMoney * jackpot_rate[i]);
				transform.FindChild("bg0/" + string.Format("jackpot{0}" , i)).GetComponent<UILabel>().text = ("" + GameManager.Instance.ToStringMoney( jackpot_res , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
				transform.FindChild("bg0/" + string.Format("bet{0}" , i)).GetComponent<UILabel>().text = ("" + GameManager.Instance.ToStringMoney( betMoney[i] , GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
			}
		}
		else if(type == 1)
		{
			transform.FindChild("bg0").gameObject.SetActive(false);
			transform.FindChild("bg1").gameObject.SetActive(true);
			transform.FindChild("bg2").gameObject.SetActive(false);
			transform.parent = GameObject.Find("PanelTopUIMenu").transform;
			transform.localPosition = new Vector3(0 , -360 , 0);
			transform.FindChild("bg1/comment").GetComponent<N_SysFontText>().Text = msg;
		}
		else
		{
			transform.FindChild("bg0").gameObject.SetActive(false);
			transform.FindChild("bg1").gameObject.SetActive(false);
			transform.FindChild("bg2").gameObject.SetActive(true);
			transform.FindChild("bg2/comment").GetComponent<N_SysFontText>().Text = msg;
		}
	}
	
	public void setMyBetPos(int p_betStep)
	{
		preStep = (byte)p_betStep;
		myMarkTran.localPosition = new Vector3(myMarkTran.localPosition.x , myMarkYpos[p_betStep] , myMarkTran.localPosition.z);
	}
	
	private void enableObject()
	{
	}
}
