/*
 * Fills the social-point guide popup's text fields once, choosing the string set by the current
 * scene and the formatting by ClientInfo's language type. Language types 2 and 4 get
 * N_Utils.insertNewLine with 40, and type 3 gets the strings unchanged. Other types get
 * N_Utils.getWrapTxt with 80 in some scene groups and unchanged strings in others. The
 * GodOfFortune scene also swaps the second guide sprite, and onClose hides the popup.
 */
using UnityEngine;

public class SicboSocialGuide : MonoBehaviour 
{
    /// <summary>
    /// Text slots filled in order; the branches that do not loop write indexes 0 to 2, so at least
    /// three slots are needed.
    /// </summary>
    public SysFontText[] guideTxt;

    public GameObject sprite1;
    public GameObject sprite2;

	// Use this for initialization
	void Start () 
    {
        // Start runs once, when the object first becomes active. The texts therefore reflect the
        // scene and language at that moment and are not refreshed when the popup is opened again.
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.Sicbo || SceneManager.Instance._eSceneState == SceneManager.eScene.blackjack)
        {
            // Loops over guideTxt, so each string array indexed here needs at least as many
            // entries as there are text slots.
            for(int i = 0; i < guideTxt.Length; i++)
            {
                if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
                {
                    guideTxt[i].Text = N_Utils.insertNewLine(StringPack.STRING_SICBO_SOCIALGUIDE[i], 40);
                }
                else if (ClientInfo.Instance._nLangType == 3)
                {
                    // For language type 3, only slot 2 uses the sicbo guide string; the other
                    // slots take the pirate-slot strings.
                    if (i == 2)
                    {
                        guideTxt[i].Text = StringPack.STRING_SICBO_SOCIALGUIDE[i];
                    }
                    else
                    {
                        guideTxt[i].Text = StringPack.STRING_SOCIALPOINTGUIDE_PIRATE[i];
                    }
                }
                else
                {
                    guideTxt[i].Text = N_Utils.getWrapTxt(StringPack.STRING_SICBO_SOCIALGUIDE[i], 80);
                }

            }
        }
        else if (SceneManager.Instance._eSceneState == SceneManager.eScene.pirateSlot)
        {
            // Pirate-slot guide strings with the same three language cases; under type 3, both
            // paths assign the same string.
            for (int i = 0; i < guideTxt.Length; i++)
            {
                if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
                {
                    guideTxt[i].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE_PIRATE[i], 40);
                }
                else if (ClientInfo.Instance._nLangType == 3)
                {
                    if (i == 2)
                    {
                        guideTxt[i].Text = StringPack.STRING_SOCIALPOINTGUIDE_PIRATE[i];
                    }
                    else
                    {
                        guideTxt[i].Text = StringPack.STRING_SOCIALPOINTGUIDE_PIRATE[i];
                    }
                }
                else
                {
                    guideTxt[i].Text = N_Utils.getWrapTxt(StringPack.STRING_SOCIALPOINTGUIDE_PIRATE[i], 80);
                }
            }
        }
        else if (SceneManager.Instance._eSceneState == SceneManager.eScene.galaxySlot || SceneManager.Instance._eSceneState == SceneManager.eScene.CandyBreakSlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.TrickOrTreatSlot || SceneManager.Instance._eSceneState == SceneManager.eScene.BeautyAndBeastSlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.TreasureOfMayaSlot || SceneManager.Instance._eSceneState == SceneManager.eScene.DreamingFreezySlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo || SceneManager.Instance._eSceneState == SceneManager.eScene.GoldenDragonSlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.JourneyToTheWestSlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.SluggerSlot
            || SceneManager.Instance._eSceneState == SceneManager.eScene.PandaSlot)
        {
            // The listed slot scenes and Bingo share the general guide strings, with the _BC
            // variant for the third line.
            if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
            {
                guideTxt[0].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE1, 40);
                guideTxt[1].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE2, 40);
                guideTxt[2].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE3_BC, 40);
            }
            else if (ClientInfo.Instance._nLangType == 3)
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE3_BC;
            }
            else
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE3_BC;
            }
        }
        else if (SceneManager.Instance._eSceneState == SceneManager.eScene.HGame)
        {
            // HGame uses the play-bonus guide. For language types other than 2, 3 and 4, the first
            // two lines are wrapped at 80 and the third is left unwrapped.
            if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
            {
                guideTxt[0].Text = N_Utils.insertNewLine(StringPack.STRING_PLAYBONUS_GUIDE[0], 40);
                guideTxt[1].Text = N_Utils.insertNewLine(StringPack.STRING_PLAYBONUS_GUIDE[1], 40);
                guideTxt[2].Text = N_Utils.insertNewLine(StringPack.STRING_PLAYBONUS_GUIDE[2], 40);
            }
            else if (ClientInfo.Instance._nLangType == 3)
            {
                guideTxt[0].Text = StringPack.STRING_PLAYBONUS_GUIDE[0];
                guideTxt[1].Text = StringPack.STRING_PLAYBONUS_GUIDE[1];
                guideTxt[2].Text = StringPack.STRING_PLAYBONUS_GUIDE[2];
            }
            else
            {
                guideTxt[0].Text = N_Utils.getWrapTxt(StringPack.STRING_PLAYBONUS_GUIDE[0], 80);
                guideTxt[1].Text = N_Utils.getWrapTxt(StringPack.STRING_PLAYBONUS_GUIDE[1], 80);
                guideTxt[2].Text = StringPack.STRING_PLAYBONUS_GUIDE[2];
            }
        }
        else if (SceneManager.Instance._eSceneState == SceneManager.eScene.CosmicSlot)
        {
            // CosmicSlot uses its own strings, with no formatting per language.
            guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE_COSMIC[0];
            guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE_COSMIC[1];
            guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE_COSMIC[2];
        }
        else if (SceneManager.Instance._eSceneState == SceneManager.eScene.VieoPoker)
        {
            // The VieoPoker scene uses the _VP strings, and only language types 2 and 4 reformat
            // them.
            if ( ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
            {
                guideTxt[0].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE_VP1, 40);
                guideTxt[1].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE_VP2, 40);
                guideTxt[2].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE_VP3, 40);
            }
            else if (ClientInfo.Instance._nLangType == 3)
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP3;
            }
            else
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE_VP3;
            }
        }
        else
        {
            // Any scene not matched above falls back to the general guide strings, with the plain
            // third line.
            if (ClientInfo.Instance._nLangType == 2 || ClientInfo.Instance._nLangType == 4)
            {
                guideTxt[0].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE1, 40);
                guideTxt[1].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE2, 40);
                guideTxt[2].Text = N_Utils.insertNewLine(StringPack.STRING_SOCIALPOINTGUIDE3, 40);
            }
            else if (ClientInfo.Instance._nLangType == 3)
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE3;
            }
            else
            {
                guideTxt[0].Text = StringPack.STRING_SOCIALPOINTGUIDE1;
                guideTxt[1].Text = StringPack.STRING_SOCIALPOINTGUIDE2;
                guideTxt[2].Text = StringPack.STRING_SOCIALPOINTGUIDE3;
            }
        }
	    
        // Runs after the text selection whichever branch was taken, and replaces sprite2's image
        // by name; sprite2 must carry a tk2dSprite.
        if(SceneManager.Instance._eSceneState == SceneManager.eScene.GodOfFortune)
        {
            sprite2.GetComponent<tk2dSprite>().SetSprite(sprite2.GetComponent<tk2dSprite>().GetSpriteIdByName("SS_payTable_socialPointGuide2"));            
        }
	}
	
	// Update is called once per frame
	void Update () {
	 
	}

    /// <summary>
    /// Deactivates the popup object. Since Start has already run, reopening the popup keeps the
    /// texts that were set then.
    /// </summary>
    void onClose()
    {
        gameObject.SetActive(false);
    }
}
