/*
 * Holds the widgets of one sicbo betting spot and keeps them in step with its bet amounts and
 * player markers. Setting totalBetChip shows the total on the top label and picks a chip sprite by
 * comparing the total with the shared static betValues thresholds. Setting betChip shows the
 * bottom label. The two marker flags share one background sprite, so each flag's setter repaints
 * it from both flags.
 */
using UnityEngine;


public class SicboBetBtData
{
    public tk2dUIItem uiItem;
    public tk2dTextMesh topChip;
    public tk2dTextMesh bottomChip;
    public tk2dSprite chipSpr;
    public tk2dSprite chipSprBg;
    public SicboBtLight btLight;
    public ME_BetPlace btId;

    #region totalBetChip
    /// <summary>
    /// This is a public backing field, so writing it directly skips the property setter and leaves
    /// the labels and sprites unrefreshed.
    /// </summary>
    public long _totalBetChip = 0;
    private bool _isHotPlayerBetted = false;
    private bool _isMvpPlayerBetted = false;
   
    /// <summary>
    /// The MVP flag wins over this one: with both true the background is white, with only this one
    /// true it is red, and with neither it is hidden. chipSprBg must be assigned before either flag
    /// is set.
    /// </summary>
    public bool isHotPlayerBetted
    {
        set
        {
            _isHotPlayerBetted = value;
            if (_isMvpPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.white;
            }
            else if (_isHotPlayerBetted)
            {                              
                    chipSprBg.gameObject.SetActive(true);
                    chipSprBg.color = Color.red;               
            }
            else
            {
                chipSprBg.gameObject.SetActive(false);
            }
        }

        get
        {
            return _isHotPlayerBetted;
        }
    }

    public bool isMvpPlayerBetted
    {
        set
        {
            _isMvpPlayerBetted = value;
            if (_isMvpPlayerBetted)
            {
                chipSprBg.gameObject.SetActive(true);
                chipSprBg.color = Color.white;
            }
            else if (_isHotPlayerBetted)
            {
                    chipSprBg.gameObject.SetActive(true);
                    chipSprBg.color = Color.red;

            }
            else
            {
                chipSprBg.gameObject.SetActive(false);
            }
        }

        get
        {
            return _isMvpPlayerBetted;
        }
    }

    /// <summary>
    /// Any value of 0 or below hides the chip and the top label. Otherwise betValues[1] to
    /// betValues[4] act as rising upper bounds, so betValues needs at least five entries before the
    /// first positive assignment; index 0 is not read. With betValues {100, 500, 1000, 5000,
    /// 10000}, a total of 700 fails 700 &lt; 500 and passes 700 &lt; 1000, giving chip_9, while
    /// 20000 passes no test and gets chip_6.
    /// </summary>
    public long totalBetChip
    {
        set
        {
            _totalBetChip = value;

            if (_totalBetChip > 0)
            {
                chipSpr.gameObject.SetActive(true);
                topChip.gameObject.SetActive(true);
                topChip.text = N_Utils.makeMoneyString(_totalBetChip, 3, 0);

                if (_totalBetChip < betValues[1])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_8");
                }
                else if (_totalBetChip < betValues[2])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_9");
                }
                else if (_totalBetChip < betValues[3])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_11");
                }
                else if (_totalBetChip < betValues[4])
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_10");
                }
                else
                {
                    chipSpr.spriteId = chipSpr.GetSpriteIdByName("chip_6");
                }
            }
            else
            {
                chipSpr.gameObject.SetActive(false);
                topChip.gameObject.SetActive(false);
            }
        }

        get
        {
            return _totalBetChip;
        }
    }
    #endregion

    #region betChip
    public long _betChip = 0;

    /// <summary>
    /// Only the bottom label follows this value, and a value of 0 or below hides it.
    /// </summary>
    public long betChip
    {
        set
        {
            _betChip = value;

            if (_betChip > 0)
            {
                bottomChip.gameObject.SetActive(true);
                bottomChip.text = N_Utils.makeMoneyString(_betChip, 3, 0);
            }
            else
            {
                bottomChip.gameObject.SetActive(false);
            }
        }
        get
        {
            return _betChip;
        }
    }
    #endregion

    public SicboBetBtData()
    {
    }

    /// <summary>
    /// Shared by every instance and read by the totalBetChip setter; it stays null until something
    /// assigns it.
    /// </summary>
    public static long[] betValues;
}
