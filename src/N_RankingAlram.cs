/*
 * Shows a ranking popup built from the JSON held in rankInfoNode. onShow prepares one shared
 * profile-picture material, then initView fills the pictures, and rankInfoCallBack reads four
 * sections (tableExp, slotExp, tableChip, slopChip) into rank backgrounds, change indicators,
 * bonus texts and rank labels. rankInfoNode must be assigned before the popup is shown, because
 * onShow reads it right away. The chkPop value decides which side of winsTran starts in view and
 * which stamp or result animations play, and every stamp coroutine waits for its Spine state
 * before animating. The arrow handlers slide winsTran between its two positions, and closing asks
 * the lobby for its next queued popup.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class N_RankingAlram : CPopupBase
{
    public Renderer[] userPics;
    public tk2dSprite[] userRankPremiumSprs;
    Shader photoShader;
    /// <summary>
    /// A single material shared by every renderer in userPics, so one texture change updates all of
    /// the pictures at once.
    /// </summary>
    Material picMaterial;
    Material defaultPic;

    public GameObject viewObj;
    public Transform winsTran;
    public Transform[] expLeftBgs;
    public Transform[] expRightBgs;
    public tk2dTextMesh[] expLeftTxts;
    public tk2dTextMesh[] expRightTxts;

    public Transform[] chipLeftBgs;
    public Transform[] chipRightBgs;
    public tk2dTextMesh[] chipLeftTxts;
    public tk2dTextMesh[] chipRightTxts;
    public GameObject[] noRankObjs;

    public SysFontText[] noAlramTxts;
    /// <summary>
    /// Copied from chkPop in rankInfoCallBack. Values 1 to 4 each select a layout in setFirstView;
    /// any other value starts no stamps and leaves the arrows as they are.
    /// </summary>
    int chkPopValue;

    public JSONNode rankInfoNode;
    public Spine.Unity.SkeletonAnimation[] expStampAni;
    public Spine.Unity.SkeletonAnimation[] chipStampAni;
    public Spine.Unity.SkeletonAnimation[] resultStampAni;
    public tk2dSprite[] titleSprs;
    public GameObject leftArrObj;
    public GameObject rightArrObj;

    /// <summary>
    /// Indexed by stamp type. Entries 0 and 1 are the one-shot up and down plays used by moveStamp,
    /// and entries 2 and 3 are the loop versions used by playStampLoop.
    /// </summary>
    static string[] stampAniNames = { "stamp_rank_up", "stamp_rank_down", "stamp_rank_up_loop", "stamp_rank_down_loop" };
    /// <summary>
    /// Ordered by rank band, because getRankSprName maps ranks onto these six entries in this
    /// order.
    /// </summary>
    public static string[] rankPreSprNames = { "ranking_label1", "ranking_label2", "ranking_label3", "ranking_label4", "ranking_label5", "ranking_label6" };

    /// <summary>
    /// The last slide started by an arrow click, kept so that the next click can stop it first.
    /// </summary>
    Holoville.HOTween.Tweener tweener;

    protected override void onShow()
    {
        // The material's texture starts as AssignManager's textureLoad. setPicTexture replaces it
        // before the material is put on any picture.
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        picMaterial = new Material(photoShader);
        picMaterial.mainTexture = AssignManager.Instance.textureLoad;

        for(int i = 0; i < noAlramTxts.Length; i++)
        {
            // (i + 1) % 2 alternates the two strings, starting from the second one: texts 0, 1 and
            // 2 get entries 1, 0 and 1.
            noAlramTxts[i].Text = StringPack.STRING_RANKING_ALRAM_TXT[(i + 1) % 2];
            noAlramTxts[i].transform.parent.localScale = new Vector3(0.7f, 1, 1);
        }

        initView();
        base.onShow();
    }

    void initView()
    {
        initPics();
        rankInfoCallBack();
    }

    /// <summary>
    /// Null textures are ignored, so an empty or failed load leaves the pictures on their current
    /// material. Otherwise the one shared material takes the texture and is assigned to every
    /// picture.
    /// </summary>
    void setPicTexture(Texture2D p_texture)
    {
        if (p_texture == null)
        {
            return;
        }

        picMaterial.mainTexture = p_texture;
        for (int i = 0; i < userPics.Length; i++)
        {
            userPics[i].material = picMaterial;
        }

    }

    /// <summary>
    /// Picks the profile picture from three sources in this order: a texture already cached in
    /// LobbyManager.tUserProfile; for guests, the default texture, which is then cached; or an
    /// asynchronous download from a URL built with GlobalData.g_fbid.
    /// </summary>
    void initPics()
    {
        if (LobbyManager.Instance.tUserProfile != null)
        {
            setPicTexture(LobbyManager.Instance.tUserProfile as Texture2D);
        }
        else if (LobbyManager.Instance.bGuest)
        {
            LobbyManager.Instance.tUserProfile = AssignManager.Instance.defaultAbleTexture;
            setPicTexture(LobbyManager.Instance.tUserProfile as Texture2D);
        }
        else
        {
            string url = string.Format("https://graph.facebook.com/{0}/picture", GlobalData.g_fbid);
            // The callback runs later. It caches the downloaded texture in LobbyManager so that
            // later popups take the first branch, and any exception inside it is only logged.
            StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(url, string.Empty, (result2, aText, aTexture) =>
            {
                try
                {
                    LobbyManager.Instance.tUserProfile = aTexture;
                    setPicTexture(aTexture);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("N_RankingAlram exception initPics : " + e.ToString());
                }
            }));
        }
    }

    /// <summary>
    /// Fills the view only when result is "100". Any other result closes the popup at once and
    /// moves the lobby on to its next popup.
    /// </summary>
    void rankInfoCallBack()
    {
        if (rankInfoNode["result"].Value.Equals("100"))
        {
            viewObj.gameObject.SetActive(true);
            chkPopValue = rankInfoNode["chkPop"].AsInt;

            // rankType is 1-based in the data, so rankType 1 passes index 0 and rankType 3 passes
            // index 2.
            N_Utils.setTranActiveInArr(expLeftBgs, rankInfoNode["tableExp"]["rankType"].AsInt - 1);
            N_Utils.setTranActiveInArr(expRightBgs, rankInfoNode["slotExp"]["rankType"].AsInt - 1);
            N_Utils.setTranActiveInArr(chipLeftBgs, rankInfoNode["tableChip"]["rankType"].AsInt - 1);
            N_Utils.setTranActiveInArr(chipRightBgs, rankInfoNode["slopChip"]["rankType"].AsInt - 1);

            // Index 2 of each text array is the rank-change text. setRank uses index 1 for the
            // rank and index 3 for the premium copy, and index 0 takes the bonus below.
            setUpDownChangeSpr(expLeftTxts[2], rankInfoNode["tableExp"]["rankType"].AsInt, rankInfoNode["tableExp"]["updown"].AsInt);
            setUpDownChangeSpr(expRightTxts[2], rankInfoNode["slotExp"]["rankType"].AsInt, rankInfoNode["slotExp"]["updown"].AsInt);
            setUpDownChangeSpr(chipLeftTxts[2], rankInfoNode["tableChip"]["rankType"].AsInt, rankInfoNode["tableChip"]["updown"].AsInt);
            setUpDownChangeSpr(chipRightTxts[2], rankInfoNode["slopChip"]["rankType"].AsInt, rankInfoNode["slopChip"]["updown"].AsInt);

            // Runs before the bonus and rank texts are filled. The stamp coroutines it starts only
            // begin animating on later frames.
            setFirstView();

            expLeftTxts[0].text = N_Utils.makeMoneyString(rankInfoNode["tableExp"]["bonus"].AsLong, 10, 0);
            expRightTxts[0].text = N_Utils.makeMoneyString(rankInfoNode["slotExp"]["bonus"].AsLong, 10, 0);
            chipLeftTxts[0].text = N_Utils.makeMoneyString(rankInfoNode["tableChip"]["bonus"].AsLong, 10, 0);
            chipRightTxts[0].text = N_Utils.makeMoneyString(rankInfoNode["slopChip"]["bonus"].AsLong, 10, 0);

            // The second argument indexes noRankObjs and userRankPremiumSprs: 0 is table exp, 1
            // slot exp, 2 table chip and 3 slot chip.
            setRank(expLeftTxts, 0, rankInfoNode["tableExp"]["ranking"].AsInt);
            setRank(expRightTxts, 1, rankInfoNode["slotExp"]["ranking"].AsInt);
            setRank(chipLeftTxts, 2, rankInfoNode["tableChip"]["ranking"].AsInt);
            setRank(chipRightTxts, 3, rankInfoNode["slopChip"]["ranking"].AsInt);
        }
        else
        {
            onClickClose();
        }
    }

    /// <summary>
    /// Only types 1 and 3 keep the change text visible; for any other type the whole text object,
    /// arrow included, is hidden. For example, type 1 with change 5 shows "5" in red with the
    /// rank_up arrow. Type 1 with change 0 shows empty red text and no arrow. Type 3 always shows
    /// the rank_down arrow in blue.
    /// </summary>
    void setUpDownChangeSpr(tk2dTextMesh p_RankChangeTxt, int p_type, int p_change)
    {
        p_RankChangeTxt.text = p_change == 0 ? string.Empty : p_change.ToString();

        if (p_type == 1)    // 급상승
        {
            if (p_change == 0)
            {
                p_RankChangeTxt.transform.Find("upArr").gameObject.SetActive(false);
            }
            else
            {
                p_RankChangeTxt.transform.Find("upArr").gameObject.SetActive(true);
            }
            p_RankChangeTxt.transform.Find("upArr").GetComponent<tk2dSprite>().SetSprite("rank_up");
            p_RankChangeTxt.color = Color.red;
        }
        else if (p_type == 3)   // 급하락
        {
            p_RankChangeTxt.transform.Find("upArr").gameObject.SetActive(true);
            p_RankChangeTxt.transform.Find("upArr").GetComponent<tk2dSprite>().SetSprite("rank_down");
            p_RankChangeTxt.color = Color.blue;
        }
        else
        {
            p_RankChangeTxt.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes this popup and then asks the CasinoLobby in the scene for the next popup in its
    /// queue. A CasinoLobby must therefore exist in the scene when this runs.
    /// </summary>
    public void onClickClose()
    {
        Close();

        // 순서대로 알림 표시
        CasinoLobby lobby = FindObjectOfType<CasinoLobby>();
        lobby.showNextOrderPop();
    }

    /// <summary>
    /// Waits p_delay seconds, shows the stamp, then polls each frame until its Spine state exists,
    /// because SetAnimation can't be called before then. Types 1 and 3 play the matching one-shot
    /// stamp and sound. Any other type leaves the stamp visible with no animation started here.
    /// </summary>
    IEnumerator moveStamp(Spine.Unity.SkeletonAnimation p_target, float p_delay, int p_type)
    {
        yield return new WaitForSeconds(p_delay);
        p_target.gameObject.SetActive(true);
        while(p_target.state == null)
        {
            yield return 0;
        }
        if (p_type == 1)    // 급상승
        {
            p_target.state.SetAnimation(0, stampAniNames[0], false);
            FindObjectOfType<CasinoLobby>().sndPlayer.playSound(7);
        }
        else if(p_type == 3)    // 급하락
        {
            p_target.state.SetAnimation(0, stampAniNames[1], false);
            FindObjectOfType<CasinoLobby>().sndPlayer.playSound(8);
        }
    }

    /// <summary>
    /// Uses the same wait-for-state pattern as moveStamp, but with no delay and no sound, and plays
    /// the loop variant for type 1 or 3.
    /// </summary>
    IEnumerator playStampLoop(Spine.Unity.SkeletonAnimation p_target, int p_type)
    {
        p_target.gameObject.SetActive(true);
        while (p_target.state == null)
        {
            yield return 0;
        }

        if (p_type == 1)    // 급상승
        {
            p_target.state.SetAnimation(0, stampAniNames[2], false);
        }
        else if (p_type == 3)    // 급하락
        {
            p_target.state.SetAnimation(0, stampAniNames[3], false);
        }
    }

    /// <summary>
    /// Sets the first screen from chkPopValue. Values 2 and 1 stamp the exp pair or the chip pair,
    /// and the second stamp is delayed by 0.6 s only when the first one actually plays. For
    /// example, tableExp type 3 with slotExp type 1 stamps at 0 s and 0.6 s. If tableExp is type 2,
    /// its stamp is hidden and slotExp stamps at 0 s. Values 3 and 4 instead hide a stamp pair,
    /// swap a title sprite and play a result animation.
    /// </summary>
    void setFirstView()
    {
        if (chkPopValue == 2)   // win rank
        {
            float delay = 0;
            if (rankInfoNode["tableExp"]["rankType"].AsInt != 2)
            {
                StartCoroutine(moveStamp(expStampAni[0], 0, rankInfoNode["tableExp"]["rankType"].AsInt));
                delay += 0.6f;
            }
            else
            {
                expStampAni[0].gameObject.SetActive(false);
            }

            if (rankInfoNode["slotExp"]["rankType"].AsInt != 2)
            {
                StartCoroutine(moveStamp(expStampAni[1], delay, rankInfoNode["slotExp"]["rankType"].AsInt));
            }
            else
            {
                expStampAni[1].gameObject.SetActive(false);
            }
        }
        else if (chkPopValue == 1)  // earn rank
        {
            float delay = 0;
            if (rankInfoNode["tableChip"]["rankType"].AsInt != 2)
            {
                StartCoroutine(moveStamp(chipStampAni[0], 0, rankInfoNode["tableChip"]["rankType"].AsInt));
                delay += 0.6f;
            }
            else
            {
                chipStampAni[0].gameObject.SetActive(false);
            }

            if (rankInfoNode["slopChip"]["rankType"].AsInt != 2)
            {
                StartCoroutine(moveStamp(chipStampAni[1], delay, rankInfoNode["slopChip"]["rankType"].AsInt));
            }
            else
            {
                chipStampAni[1].gameObject.SetActive(false);
            }
        }

        if (chkPopValue == 1)
        {
            leftArrObj.SetActive(true);
            rightArrObj.SetActive(false);
            // Layouts 1 and 3 start with winsTran shifted left by 1300, the same position
            // onRightArrClick slides to. Only the left arrow is shown, so the user can slide back.
            winsTran.localPosition = Vector3.left * 1300;
        }
        else if (chkPopValue == 2)
        {
            leftArrObj.SetActive(false);
            rightArrObj.SetActive(true);
        }
        else if (chkPopValue == 3)
        {
            chipStampAni[0].gameObject.SetActive(false);
            chipStampAni[1].gameObject.SetActive(false);
            titleSprs[1].SetSprite("popup_title_chipsresult");
            leftArrObj.SetActive(true);
            rightArrObj.SetActive(false);
            winsTran.localPosition = Vector3.left * 1300;
            // Value 3 uses index 1 of titleSprs and resultStampAni together with the shifted
            // position. Value 4 uses index 0 and leaves winsTran where it is.
            StartCoroutine(showResultAni(resultStampAni[1]));
        }
        else if (chkPopValue == 4)
        {
            expStampAni[0].gameObject.SetActive(false);
            expStampAni[1].gameObject.SetActive(false);
            titleSprs[0].SetSprite("popup_title_expresult");
            leftArrObj.SetActive(false);
            rightArrObj.SetActive(true);
            StartCoroutine(showResultAni(resultStampAni[0]));
        }
    }

    /// <summary>
    /// Waits for the Spine state in the same way as moveStamp, then calls Reset on the skeleton and
    /// plays the same sound that moveStamp plays for type 1.
    /// </summary>
    IEnumerator showResultAni(Spine.Unity.SkeletonAnimation p_target)
    {
        p_target.gameObject.SetActive(true);
        while (p_target.state == null)
        {
            yield return 0;
        }
        p_target.Reset();
        FindObjectOfType<CasinoLobby>().sndPlayer.playSound(7);
    }

    /// <summary>
    /// Maps a rank to its label sprite by band. Ranks 1, 2 and 3 each have their own sprite; 4 to
    /// 10, 11 to 50 and 51 to 100 share one sprite per band. Anything else, including 0, negative
    /// ranks and ranks above 100, gets an empty name. Example: rank 37 returns the fifth entry and
    /// rank 150 returns an empty string.
    /// </summary>
    public static string getRankSprName(int p_rank)
    {
        if (p_rank == 1)
        {
            return rankPreSprNames[0];
        }
        else if (p_rank == 2)
        {
            return rankPreSprNames[1];
        }
        else if (p_rank == 3)
        {
            return rankPreSprNames[2];
        }
        else if (p_rank >= 4 && p_rank <= 10)
        {
            return rankPreSprNames[3];
        }
        else if (p_rank >= 11 && p_rank <= 50)
        {
            return rankPreSprNames[4];
        }
        else if (p_rank >= 51 && p_rank <= 100)
        {
            return rankPreSprNames[5];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Rank 0 means no rank: the no-rank object is shown and nothing else changes. Any other rank
    /// is written to text 1. Ranks 1 to 100 also show the premium sprite and copy the rank into
    /// text 3. Larger or negative ranks hide the sprite and leave text 3 unchanged.
    /// </summary>
    void setRank(tk2dTextMesh[] textArr, int p_type, int p_rank)
    {
        noRankObjs[p_type].SetActive(p_rank == 0);

        if (p_rank == 0)
            return;

        textArr[1].text = p_rank.ToString();
        if (p_rank > 0 && p_rank <= 100)
        {
            userRankPremiumSprs[p_type].gameObject.SetActive(true);
            userRankPremiumSprs[p_type].SetSprite(getRankSprName(p_rank));
            textArr[3].text = p_rank.ToString();

        }
        else
        {
            userRankPremiumSprs[p_type].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Slides winsTran back to its origin and swaps the arrows. Any running slide is first handed
    /// to DestoryAnimation, so tweener only ever holds the newest tween.
    /// </summary>
    public void onLeftArrClick()
    {
        leftArrObj.SetActive(false);
        rightArrObj.SetActive(true);

        if (tweener != null)
        {
            HotweenAnimation.DestoryAnimation(tweener);
        }
        tweener = HotweenAnimation.MoveTo(winsTran, Vector3.zero, 0.0f, 0.3f);
    }

    /// <summary>
    /// Mirror of onLeftArrClick: slides to the left-shifted position that layouts 1 and 3 start at.
    /// </summary>
    public void onRightArrClick()
    {
        leftArrObj.SetActive(true);
        rightArrObj.SetActive(false);

        if (tweener != null)
        {
            HotweenAnimation.DestoryAnimation(tweener);
        }
        tweener = HotweenAnimation.MoveTo(winsTran, Vector3.left * 1300, 0.0f, 0.3f);
    }

    /// <summary>
    /// Opens the challenge popup with argument 1 from the exp side; onShowChipRanking passes 0
    /// instead.
    /// </summary>
    public void onShowExpRanking()
    {
        CPopupManager.Instance.ShowChallangePop(null, 1);
    }

    public void onShowChipRanking()
    {
        CPopupManager.Instance.ShowChallangePop(null, 0);
    }
}
