/*
 * Shows a social-point ranking list in 12 fixed row slots found by child name, filling one slot
 * per server entry and hiding unranked ones. Awake records the starting position and builds the
 * slots. Each board update returns the list to that position and the top of its scroll before
 * filling rows. The total-points property updates its label whenever it is assigned.
 */
using System.Collections.Generic;
using UnityEngine;


	public class BCSocialBoardList : MonoBehaviour {
		private Transform myTransform;
	
		public UISprite socialPointBar;		
		public UILabel persentSocialPoint;			
		public UILabel totalSocialPoint;
		List <BCSocialBoardItem> boardItems = new List<BCSocialBoardItem>();
		private Vector3 firstPos;
	
		public long n64TargetSocialPoint = 100;
		private long _n64TotialSocialPoint;
		public long n64TotialSocialPoint{	
			get{ return _n64TotialSocialPoint;}
			// Formatting goes through GameManager, so every assignment rewrites the label,
			// including the 0 from socialRankHideAll.
			set{ _n64TotialSocialPoint = value; totalSocialPoint.text = GameManager.Instance.ToStringMoney(_n64TotialSocialPoint,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);  }
		}
	
		public UIScrollView scorllList;
		public UIScrollBar scrollbar;
	
		public GameObject socialGuidePop;
	
		void Awake(){
			myTransform = transform;
			firstPos = myTransform.localPosition;
		
			initBoardItem();
		}
	
		void initBoardItem(){
			// The slots are children named "socialItem0" to "socialItem11", each with
			// "txtNickName" and "txtWinRate" children. If one is missing, Find returns null and
			// the chained call throws.
			for (int i = 0 ; i < 12 ; i++) {
				BCSocialBoardItem item = new BCSocialBoardItem ();
			
				item.itemObj		= myTransform.Find ("socialItem" + i).gameObject;
				item.userName		= item.itemObj.transform.Find ("txtNickName").GetComponent<N_SysFontText>();
				item.pointlabel		= item.itemObj.transform.Find ("txtWinRate").GetComponent<UILabel>();
			
				boardItems.Add(item);
				item.itemObj.SetActive(false);
			}
		
			scrollbar.gameObject.SetActive(false);
		}
	
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}
	
		public void socialRankHideAll(){
			for (int i = 0 ; i < boardItems.Count ; i++ ) {
				boardItems[i].itemObj.SetActive(false);
			}
		
			n64TotialSocialPoint = 0;
		}
	
	
		public void setUserSicialBoard(MS_SOCIALBOARD[] rSocialBoard){
			// The scroll resets to the top and the list moves back to its Awake position before
			// refilling.
			scorllList.SetDragAmount(0,0,true);
			myTransform.localPosition = firstPos;
		
			bool bScrollbarActive = false;
		
			// Entry i fills slot i, so the array can hold at most 12 entries.
			for ( int i = 0 ; i< rSocialBoard.Length ; i++ ) {
				Debug.Log("rSocialBoard[" + i + "].bRank " + rSocialBoard[i].bRank + " point  " + rSocialBoard[i].n64SocialPoint);

				// A rank of 0 or less hides the slot.
				if(rSocialBoard[i].bRank > 0){
                    boardItems[i].itemObj.SetActive(true);
					// The local user's row is shown in yellow and every other row in white.
					if(rSocialBoard[i].nUserNo == GlobalData.g_iMyUserNo){
						boardItems[i].userName.FontColor = Color.yellow;
					}else{
						boardItems[i].userName.FontColor = Color.white;
					}
					boardItems[i].pointlabel.text = N_Utils.makeMoneyString(rSocialBoard[i].n64SocialPoint, 4, 0);
					boardItems[i].userName.Text = rSocialBoard[i].osNickName;
				
					// The scrollbar appears only when a ranked entry sits at index 3 or later.
					if(i >= 3)
						bScrollbarActive = true;

				}else{
                    boardItems[i].itemObj.SetActive(false);
                }
			}
		
			scrollbar.gameObject.SetActive(bScrollbarActive);
        }

        private void onScrollCange() {
		
		}
	
		public void showSocialGuide(){
			socialGuidePop.SetActive(true);
		}
}

public class BCSocialBoardItem{
	public GameObject itemObj;
	public N_SysFontText  userName;
	public UILabel pointlabel;
}
