/*
 * Holds the state of one baccarat betting button: seat index, button id, the hot and MVP flags,
 * and two chip labels. Setting totalBetChip or betChip stores the amount and shows the matching
 * label with the formatted amount when the amount is above zero, or hides the label otherwise.
 * betValues is static, so all buttons share it.
 */
using UnityEngine;

public class BaccaratBetBtData {
	public sbyte sitIndex;
	private bool _isHotPlayerBetted = false;
	private bool _isMvpPlayerBetted = false;
	public tk2dUIItem uiItem;
	public tk2dTextMesh topChip;
	public tk2dTextMesh bottomChip;
	public FPDefineBC.ME_Button btId;
		
	//받은 총 베팅금
	public long _totalBetChip = 0;
	
	//칩 총 가치 
	public static long[] betValues;
	//건 칩 가치 
	public long _betChip = 0;
	
	public bool isHotPlayerBetted{
		get{
			return _isHotPlayerBetted;
		}
		set{
		}
	}
	public bool isMvpPlayerBetted{
		get{
			return _isMvpPlayerBetted;
		}
		set{
		}
	}
	
	/// <summary>
	/// This is the total bet on the button, shown on topChip. Both labels must be assigned before
	/// either setter runs, because every set touches them.
	/// </summary>
	public long totalBetChip{
		get{
			return _totalBetChip;
		}
		set{
			_totalBetChip = value;
			if(_totalBetChip > 0){
				topChip.gameObject.SetActive(true);
				Debug.Log ("btId "+ btId.ToString()+" active ");
				topChip.text = N_Utils.makeMoneyString(_totalBetChip,3);
			}else{
				topChip.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// This is the amount placed by this client, shown on bottomChip.
	/// </summary>
	public long betChip{
		get{
			return _betChip;
		}
		set{
			_betChip = value;
			if(_betChip > 0){
				bottomChip.gameObject.SetActive(true);
				bottomChip.text = N_Utils.makeMoneyString(_betChip,3);
			}else{
				bottomChip.gameObject.SetActive(false);
			}
		}
	}
}
