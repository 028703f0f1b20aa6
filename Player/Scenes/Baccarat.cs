// Baccarat's scene (game type 51): BCGameManager, the fuller of the game's two baccarat managers
// (BaccaratManager and its tk2d parts stay unplaced), and what its code can't run without; its parts
// stand blank in its inspector fields.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent Baccarat = new SceneContent("Baccarat")
        .Add("Baccarat", typeof(BCGameManager))
        .Set<BCGameManager>(m =>
        {
            Serialized(m, "sittingPlayers", Enumerable.Range(0, 12).Select(i => GameObject.Find("Baccarat/player" + i).GetComponent<BC5Player>()).ToList()); // the twelve seats, by seat number
            Serialized(m, "btn_chips", new GameObject[5]);          // the five chips' buttons, by chip
            Serialized(m, "btn_sitDownArray", new GameObject[12]);  // each seat's sit button and its effect, by seat (ShowSitButtons)
            Serialized(m, "btn_sitDownEff", new GameObject[12]);
            BC5TableChip chip = Resources.Load<BC5TableChip>("tblChipPrefab"); // the table chip, with its sprite (which its OnDestroy clears: blank content leaves it to the code)
            chip.sprite = chip.GetComponent<UISprite>();
            Serialized(m, "tblChipPrefab", chip.gameObject);
        })
        .Inactive<BCGameManager>("goPanelTutorial", "socialPaymentPop") // the tutorial and the social points' payment, shown by the code
        .Add("Baccarat/Camera/AnchorTopLeft/PanelUITopLeft/ChannelInfo") // UpdateChannelInfo: transform.Find
        .Add("Baccarat/cardResult", typeof(BC5Result)).Open()     // the deal (its arrays as many as its code reads)
        .Set<BC5Result>(r => r.pCardPos = new Vector3[3])          // the hands' three card places, as the deal indexes them
        .Add("Baccarat/panelTableLabel", typeof(BCBetLabelHandler))
        .Set<BCBetLabelHandler>(h => { Serialized(h, "lblTotBet", new UILabel[5]); Serialized(h, "lblMyBet", new UILabel[5]); Serialized(h, "myBetBackground", new GameObject[5]); }) // each bet place's totals, by place
        .Add("Baccarat/playerButtonList", typeof(BCPlayerButtonList))
        .Inactive<BCPlayerButtonList>("popupGift")                  // the gift popup, opened by the gift button (OnClickGift)
        .Add("Baccarat/playerButtonList/popupGift", typeof(BCPopupGift))
        .Set<BCPopupGift>(g => { Serialized(g, "giftList", new List<BCGiftListItem>(new BCGiftListItem[44])); Serialized(g, "_giftPage", new Transform[3]); }) // the 44 gifts InitGift lays out from the lobby's pool, 21 a page
        .BCSeats();

    // The seats "Baccarat/player0".. (BC5Player), each holding the parts its Start finds (gage/bar0..9, gage/fireAni).
    static SceneContent BCSeats(this SceneContent scene)
    {
        for (int i = 0; i < 12; i++) scene.Add("Baccarat/player" + i, typeof(BC5Player)).Open();
        return scene;
    }
}
