/*
 * Fills a player profile popup with the player's name and level, fixed text for the ranking and
 * hand statistics, and the player's portrait texture sized to cover a 120 by 120 area.
 */
using UnityEngine;

public class BCPopupProfile : MonoBehaviour {
    public UITexture portrait;
    public UILabel lbl_userName;
    public UILabel lbl_userLevel;
    public UILabel lbl_userRanking;
    public UILabel lbl_handsPlayed;
    public UILabel lbl_handsWon;
    public UILabel lbl_biggestWon;

	public void SetPlayerInfo(BC5Player player)
	{
		lbl_userName.text = player.userName;
		lbl_userLevel.text = player.userLv.ToString();
		
		lbl_userRanking.text = "1";
		lbl_handsPlayed.text = "100";
		lbl_handsWon.text = "5%";
		lbl_biggestWon.text = "$355M";

        // Texture resizing by ratio
        int baseHeight = player.portrait.height;
        int baseWidth = player.portrait.width;
        float heightRatio = 120.0f / baseHeight;
        float widthRatio = 120.0f / baseWidth;

        // Taking the larger ratio brings the shorter side to 120. For example, a 240×180 portrait
        // gives ratios 0.5 and 0.667, so it is drawn at 160×120.
        float ratio = Mathf.Max(widthRatio, heightRatio);
		
        int wid = (int)(ratio * baseWidth);
        int hei = (int)(ratio * baseHeight);
        portrait.mainTexture = player.portrait.mainTexture;
        portrait.width = wid;
        portrait.height = hei;
		
	}
	
    private void OnClickExit()
    {
        gameObject.SetActive(false);

    }
	
}
