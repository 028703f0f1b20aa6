/*
 * Paytable popup. Awake finds the slot object manager and fills the fixed labels from the string
 * pack. Every time the popup is enabled, it recomputes the payout figures from the current bet. A
 * toggle group selects one of six pages (0–5), and arrows step between them, with each arrow
 * hidden at its end. closePop switches the top UI mode and then raises the paytable through the
 * manager in a callback.
 */
using UnityEngine;

public class BlazingPaytable : MonoBehaviour
{
    private tk2dSprite[] symbolSprs=new tk2dSprite[10];

    public SysFontText[] arrSysFonts1Page;
    public SysFontText[] arrSysFonts2Page;
	public SysFontText[] arrSysFonts3Page;

	public SysFontText[] arrSysFonts4Page;
	public SysFontText[] arrSysFonts5Page;

    private BlazingSlotObjManager objmanager;
    private bool isSymbolSprSeted;
    public tk2dTextMesh[,] betTxt;
    public tk2dTextMesh[] jackpotBetTxt;
    public GameObject[] pages;
    public tk2dUIToggleButtonGroup pageToggle;
    public GameObject leftArrow;
    public GameObject rightArrow;

    public Transform symbolTran;
	public tk2dTextMesh allOrNotChipTxt;	
	
	void Awake()
    {
		objmanager=FindObjectOfType<BlazingSlotObjManager>();
        // Awake runs before the first OnEnable, so objmanager is already set when setNumTxt first
        // reads it.
        setText();
	}
	
    void OnEnable()
    {        
        // OnEnable runs on each activation, so a bet changed between openings shows up the next
        // time the popup opens.
        setNumTxt();    
    }

    void setText()
    {
        arrSysFonts1Page[0].Text = StringPack.STRING_BLAZING_PAYTABLE[0];
        arrSysFonts1Page[1].Text = StringPack.STRING_BLAZING_PAYTABLE[1];
		
		// Reuses the second paytable string with "x3" appended.
		arrSysFonts1Page[2].Text = string.Format("{0}x3", StringPack.STRING_BLAZING_PAYTABLE[1]);
		
        arrSysFonts1Page[3].Text = StringPack.STRING_BLAZING_PAYTABLE[2];
        arrSysFonts1Page[4].Text = StringPack.STRING_BLAZING_PAYTABLE[2];
        arrSysFonts1Page[5].Text = StringPack.STRING_BLAZING_PAYTABLE[2];
        arrSysFonts1Page[6].Text = StringPack.STRING_BLAZING_PAYTABLE[2];
        arrSysFonts1Page[7].Text = StringPack.STRING_BLAZING_PAYTABLE[2];
        
        arrSysFonts2Page[0].Text = StringPack.STRING_BLAZING_PAYTABLE[3];
		arrSysFonts2Page[1].Text = StringPack.STRING_BLAZING_PAYTABLE[4];
        arrSysFonts2Page[2].Text = StringPack.STRING_BLAZING_PAYTABLE[5];

        arrSysFonts3Page[0].Text = StringPack.STRING_BLAZING_PAYTABLE[3];
		arrSysFonts3Page[1].Text = StringPack.STRING_BLAZING_PAYTABLE[6];
		arrSysFonts3Page[2].Text = StringPack.STRING_BLAZING_PAYTABLE[7];
    }

    void setNumTxt()
    {
		// Each payout is the current bet times a paytable entry, formatted by longToKNum. Page 5
		// holds rows 0–5 of dwPayTable and page 4 holds rows 6–7, using columns 2, 3 and 4 of each
		// row. A label's index is 3*row + (column − 2) within its page, counting page 4 rows from
		// 6. For example, row 1 column 3 goes to page-5 label 4, and row 7 column 4 goes to page-4
		// label 5.
		arrSysFonts5Page[0].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 2]);
		arrSysFonts5Page[1].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 3]);
		arrSysFonts5Page[2].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[0, 4]);

		arrSysFonts5Page[3].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 2]);
		arrSysFonts5Page[4].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 3]);
		arrSysFonts5Page[5].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[1, 4]);

		arrSysFonts5Page[6].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 2]);
		arrSysFonts5Page[7].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 3]);
		arrSysFonts5Page[8].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[2, 4]);

		arrSysFonts5Page[9].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 2]);
		arrSysFonts5Page[10].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 3]);
		arrSysFonts5Page[11].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[3, 4]);

		arrSysFonts5Page[12].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 2]);
		arrSysFonts5Page[13].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 3]);
		arrSysFonts5Page[14].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[4, 4]);

		arrSysFonts5Page[15].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 2]);
		arrSysFonts5Page[16].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 3]);
		arrSysFonts5Page[17].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[5, 4]);

		arrSysFonts4Page[0].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 2]);
		arrSysFonts4Page[1].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 3]);
		arrSysFonts4Page[2].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[6, 4]);

		arrSysFonts4Page[3].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 2]);
		arrSysFonts4Page[4].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 3]);
		arrSysFonts4Page[5].Text = N_Utils.longToKNum(objmanager.getBetChip() * objmanager.paytableInfo.dwPayTable[7, 4]);

	}
    

    public void setPage()
    {
        // Passes the selected index to the page array. The arrow checks below treat 0 and 5 as the
        // first and last pages.
        N_Utils.setObjActiveInArr(pages, pageToggle.SelectedIndex);
        if (pageToggle.SelectedIndex == 0)
            leftArrow.SetActive(false);
        else
            leftArrow.SetActive(true);
        if (pageToggle.SelectedIndex == 5)
            rightArrow.SetActive(false);
        else
            rightArrow.SetActive(true);

    }

    public void setLeft()
    {
        BlazingSlotManager.sndPlayer.playSound(BlazingSounds.SND_PL_SFX_POPUP);
        int i = pageToggle.SelectedIndex;
        i--;
        // Clamps at page 0. Pressing left on the first page still plays the sound and reruns
        // setPage.
        if (i < 0)
            i = 0;
        pageToggle.SelectedIndex = i;
        setPage();
    }

    public void setRight()
    {
        BlazingSlotManager.sndPlayer.playSound(BlazingSounds.SND_PL_SFX_POPUP);
        int i = pageToggle.SelectedIndex;
        i++;
        // Clamps at page 5, matching the right-arrow check in setPage.
        if (i > 5)
            i = 5;
        pageToggle.SelectedIndex = i;
        setPage();
    }

    public void closePop()
    {
        BlazingSlotManager.sndPlayer.playSound(BlazingSounds.SND_PL_SFX_POPUP);
        // The paytable is raised only inside the callback, after SetUiMode has been given mode 1.
        // Both objects are looked up again here rather than reused from cached fields.
        FindObjectOfType<BlazingTopUI>().SetUiMode(1, () =>
 {
        ///////////   페이블 테이블 팝업 활성화    //////////////////////////
		          FindObjectOfType<BlazingSlotObjManager>().PayTableUp();
 });

        
    }

   
}
