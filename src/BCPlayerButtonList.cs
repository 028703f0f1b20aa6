/*
 * Pops up profile, add-friend and gift buttons beside a seated player and opens the profile or
 * gift popup for that player. ShowButtons stores targetPlayer, places the buttons from
 * BC5StaticValue.PlayerButtonListPos for the player's userPos and scales them in one after
 * another. The click handlers read targetPlayer, so ShowButtons must run first. HideButtons scales
 * the buttons back to zero, while a click hides them at once.
 */
using UnityEngine;


public class BCPlayerButtonList : MonoBehaviour {
    [SerializeField]
    private BCGameManager gameManager;

    public BC5Player targetPlayer;  // 팝업이 띄워진 target 플레이어;
    
	[SerializeField]
    private GameObject btn_profile;
    [SerializeField]
    private GameObject btn_gift;
    [SerializeField]
    private GameObject btn_addFriend;

    [SerializeField]
    private BCPopupProfile popupProfile;
    [SerializeField]
    private BCPopupGift popupGift;

    public bool isEnabled;

	/// <summary>
	/// userPos must be 0–11, the first dimension of PlayerButtonListPos.
	/// </summary>
	public void ShowButtons(BC5Player player) {
        int pos = player.userPos;
        targetPlayer = player;

        btn_profile.transform.localPosition = BC5StaticValue.PlayerButtonListPos[pos,0];
        btn_addFriend.transform.localPosition = BC5StaticValue.PlayerButtonListPos[pos, 1];
        btn_gift.transform.localPosition = BC5StaticValue.PlayerButtonListPos[pos, 2];



        // Setting zero scale before activation stops the buttons from appearing at full size
        // before their tweens begin.
        btn_profile.transform.localScale = Vector3.zero;
        btn_gift.transform.localScale = Vector3.zero;
        btn_addFriend.transform.localScale = Vector3.zero;

        btn_profile.SetActive(true);
        btn_gift.SetActive(true);
        btn_addFriend.SetActive(true);

        Debug.Log(pos + " is selected !");
        // The three tweens differ only in the values 0.05, 0.25 and 0.45, which are 0.2 apart and
        // stagger the buttons.
        HotweenAnimation.ScaleTo(btn_profile.transform, Vector3.one, 0.05f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);               // 1
        HotweenAnimation.ScaleTo(btn_addFriend.transform, Vector3.one, 0.25f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);              // 2
        HotweenAnimation.ScaleTo(btn_gift.transform, Vector3.one, 0.45f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);               // 3

        isEnabled = true;
     }

    public void HideButtons()
    {
        // The buttons stay active at zero scale; ShowButtons resets the scale before tweening them
        // in again.
        HotweenAnimation.ScaleTo(btn_profile.transform, Vector3.zero, 0.05f, 0.2f, Holoville.HOTween.EaseType.EaseInBack);
        HotweenAnimation.ScaleTo(btn_addFriend.transform, Vector3.zero, 0.25f, 0.2f, Holoville.HOTween.EaseType.EaseInBack);
        HotweenAnimation.ScaleTo(btn_gift.transform, Vector3.zero, 0.45f, 0.2f, Holoville.HOTween.EaseType.EaseInBack);

        isEnabled = false;
	}

    void OnClickProfile()
    {
        popupProfile.SetPlayerInfo(targetPlayer);
        popupProfile.gameObject.SetActive(true);

        isEnabled = false;
        btn_profile.SetActive(false);
        btn_gift.SetActive(false);
        btn_addFriend.SetActive(false);

        btn_profile.transform.localScale = Vector3.zero;
        btn_gift.transform.localScale = Vector3.zero;
        btn_addFriend.transform.localScale = Vector3.zero;

        
    }

    void OnClickGift()
    {
        // Without a local user the click does nothing and the buttons stay up.
        if (gameManager.user == null)
            return;

        // The gift popup is initialised with the local player's seat, and targetSeat gets the
        // chosen player's seat after the popup is shown.
        popupGift.InitGift(gameManager.user.userSeatNo);
        popupGift.gameObject.SetActive(true);

        popupGift.targetSeat = targetPlayer.userSeatNo;

        isEnabled = false;
        btn_profile.SetActive(false);
        btn_gift.SetActive(false);
        btn_addFriend.SetActive(false);

        btn_profile.transform.localScale = Vector3.zero;
        btn_gift.transform.localScale = Vector3.zero;
        btn_addFriend.transform.localScale = Vector3.zero;

        
    }
}
