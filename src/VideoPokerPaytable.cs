/*
 * Two-page pay table popup. Awake fills its labels from StringPack once. The arrow buttons step
 * the page toggle within 0 to 1, show the matching page and hide the arrow at each end.
 */
using UnityEngine;

public class VideoPokerPaytable : MonoBehaviour {
	public SysFontText[] sysFonts;
	public SysFontText[] sysNameFonts;
	public GameObject[] pages;
	public tk2dUIToggleButtonGroup pageToggle;
	public GameObject leftArrow;
	public GameObject rightArrow;
	void Awake() {
		initText();
	}

	void Start () {	
	}
	
	void Update () {	
	}

	void OnEnable( ) {
	}

	void initText() {
		// Label i takes string i, so each StringPack array needs at least as many entries as its
		// label array.
		for ( int i = 0; i < sysFonts.Length; i++ ) {
			sysFonts[ i ].Text = StringPack.STRING_VIDEOPOKER_PAYTABLE[ i ];
		}
		for ( int i = 0; i < sysNameFonts.Length; i++ ) {
			sysNameFonts[ i ].Text = StringPack.STRING_VIDEOPOKERTITLE_PAYTABLE[ i ];
		}
	}

	public void setPage() {
		N_Utils.setObjActiveInArr( pages, pageToggle.SelectedIndex );
		if ( pageToggle.SelectedIndex == 0 )
				leftArrow.SetActive( false );
		else
			leftArrow.SetActive( true );

		if ( pageToggle.SelectedIndex == 1 )
			rightArrow.SetActive( false );
		else
			rightArrow.SetActive( true );
	}

	public void setLeft() {
		int n = pageToggle.SelectedIndex;
		n -= 1;
		if ( n < 0 )
			n = 0;
		pageToggle.SelectedIndex = n; 
		setPage();
	}
	
	public void setRight() {
		int n = pageToggle.SelectedIndex;
		n += 1;
		if ( n > 1 )
			n = 1;
		pageToggle.SelectedIndex = n; 
		setPage();
	}

	public void closePop() {
		gameObject.SetActive( false );
	}
}
