/*
 * Keeps recent roulette results, newest first, and shows them in a short horizontal strip and a
 * longer vertical popup list. Awake localizes labels and clones the text templates. setHistory
 * loads a whole packet and insertNum prepends one result with a cap of 100, and both rebuild the
 * display through refreshHistory. That pass also tallies red/black, even/odd and high/low outcomes
 * and draws each share as a clipped gauge with a percentage label. Color and parity come from the
 * number lists of two referenced bet areas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RLHistory : MonoBehaviour {
	
	//readme : auto text link use sysfonttexts order below
    public SysFontText[] sysfonttexts;
    private MS_ROULETTE_HISTORY pck;

    public Transform topHisTxt;
    public Transform popHisTxt;
    public tk2dTextMesh[] topHisTxts;
    public tk2dTextMesh[] popHisTxts;
    private List< Byte > hisNumList = new List< Byte >();

    /// <summary>
    /// Indexed by getTargetNumColor's result: 0 for red numbers, 1 for black, 2 for the zero codes
    /// 50 and 51.
    /// </summary>
    private Color[] txtColors = new Color[ 3 ]{ new Color( 255.0f/255.0f , 117.0f/255.0f , 117.0f/255.0f ) , Color.white , new Color( 190.0f/255.0f , 1.0f , 87.0f/255.0f ) };
    /// <summary>
    /// Popup x positions by the same index: red entries at 0, black at 100 and zeros at 50, so each
    /// kind forms its own column.
    /// </summary>
    private float[] txtXPos = new float[]{ 0 , 100.0f , 50.0f };

	private int redColorCnt = 0;
	private int blackColorCnt = 0;
	private int evenCnt = 0;
	private int oddCnt = 0;
	private int highCnt = 0;
	private int lowCnt = 0;

	public tk2dUIScrollableArea historyScroll;
	public Transform contentTran;
	public tk2dClippedSprite[] gages;
	public tk2dTextMesh[] gagePerTxts;
	//readme : gages order 
	// index 0 : redcolor cnt gage
	// index 1 : blackcolor cnt gage
	// index 2 : even cnt gage
	// index 3 : odd cnt gage
	// index 4 : high cnt gage
	// index 5 : low cnt gage
	//----------------------------------
	public RLBetArea redColorBetArea;
	public RLBetArea evenBetArea;

	public GameObject historyPop;

	void Awake()
	{
		//language
		for( int a=0; a< sysfonttexts.Length; a++ )
		{
			// Label a takes entry a of StringPack.STRING_ROULETTE_HISTORY, so the inspector order
			// of sysfonttexts decides which text each label shows.
			sysfonttexts[ a ].Text= StringPack.STRING_ROULETTE_HISTORY[ a ];
		}
		//initial
		initHisTxts();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void initHisTxts()
	{
		// Element 0 of each array stays the inspector-assigned template, and copies fill slots 1
		// onward under the same parent. Top copies step 43 units right, so slot 3 sits at template
		// x + 129. Popup copies step 28.2 down, the same row height refreshHistory uses for the
		// scroll length.
		for( int i=1; i < topHisTxts.Length; i++ )
		{
			Transform tempTxt = (Transform)Instantiate( topHisTxt );
			tempTxt.parent = topHisTxt.parent;
			tempTxt.localPosition = new Vector3( topHisTxt.localPosition.x + 43 * i , topHisTxt.localPosition.y , topHisTxt.localPosition.z );
			topHisTxts[ i ] = tempTxt.GetComponent< tk2dTextMesh >();
		}
		
		for( int i=1; i < popHisTxts.Length; i++ )
		{
			Transform tempTxt = (Transform)Instantiate( popHisTxt );
			tempTxt.parent = popHisTxt.parent;
            tempTxt.localPosition = new Vector3( popHisTxt.localPosition.x , popHisTxt.localPosition.y + -28.2f * i , popHisTxt.localPosition.z );
			popHisTxts[ i ] = tempTxt.GetComponent< tk2dTextMesh >();
		}
	}

	public void setHistory( MS_ROULETTE_HISTORY p_pck )
	{
		hisNumList.Clear();
		
		pck = p_pck;
		
        // Walks the packet from its last entry to its first, so the list holds the packet in
        // reverse order, and skips entries equal to 0.
        for( int i = p_pck.bRoulette.Length-1; i >=0 ; i-- )
		{
			if( p_pck.bRoulette[ i ] != 0 )
			{
				hisNumList.Add( p_pck.bRoulette[ i ] );
			}
		}

		refreshHistory();
	}

	public void insertNum( byte p_num )
	{
		hisNumList.Insert( 0 , p_num );

		// Only one entry is dropped per call, the oldest at index 100, which keeps the list at 100
		// once it is full.
		if( hisNumList.Count > 100 )
		{
			hisNumList.RemoveAt( 100 );
		}

		refreshHistory();
	}

	private void refreshHistory()
	{
		redColorCnt = 0;
		blackColorCnt = 0;
		evenCnt = 0;
		oddCnt = 0;
		highCnt = 0;
		lowCnt = 0;
		

		// One 28.2-unit row per stored result; for example, 100 results give a content length of
		// 2820.
		historyScroll.ContentLength = hisNumList.Count * 28.2f;
		
		contentTran.localPosition = Vector3.back * 0.1f;

		// Tallies are taken before display. popHisTxts must be at least as long as topHisTxts,
		// because the first branch writes into both, and the loop leaves once i passes both
		// arrays.
		for( int i = 0; i < hisNumList.Count; i++ )
		{
			//-------------------- warning!!! status cnt & color index dependent resource type!!!
			int resultColor = getTargetNumColor( hisNumList[ i ] );
			int resultEvenOrOdd = getTargetNumEvenOrOdd( hisNumList[ i ] );
			int resultHighOrLow = getTargetNumHighOrLow( hisNumList[ i ] );

			//-------------------- statistics check
			//hight or low 
			if( resultHighOrLow == 0 )
				highCnt++;
			else if( resultHighOrLow == 1 )
				lowCnt++;
			
			//even or odd 
			if( resultEvenOrOdd == 0 )
				evenCnt++;
			else if( resultEvenOrOdd == 1 )
				oddCnt++;

			//red or black 
			if( resultColor == 0 )
				redColorCnt++;
			else if( resultColor == 1 )
				blackColorCnt++;

			//-------------------- make history display value
			string nameStr = getTargetNumToBoardName( hisNumList[ i ] );

			//-------------------- history dispaly txts
			if( i < topHisTxts.Length )
			{
				//top txts
				topHisTxts[ i ].text = nameStr;
				topHisTxts[ i ].color = txtColors[ resultColor ];
				//pop txts
				popHisTxts[ i ].text = nameStr;
				popHisTxts[ i ].color = txtColors[ resultColor ];
				popHisTxts[ i ].transform.localPosition = new Vector3( txtXPos[ resultColor ] , popHisTxts[ i ].transform.localPosition.y , popHisTxts[ i ].transform.localPosition.z );
			}
			else if( i < popHisTxts.Length )
			{
				//pop txts
				popHisTxts[ i ].text = nameStr;
				popHisTxts[ i ].color = txtColors[ resultColor ];
				popHisTxts[ i ].transform.localPosition = new Vector3( txtXPos[ resultColor ] , popHisTxts[ i ].transform.localPosition.y , popHisTxts[ i ].transform.localPosition.z );
			}
			else
			{
				break;
			}
		}

		//histroy gage status
		//redColor gage
		float totalCnt = Mathf.Max( hisNumList.Count , 1 );
		float rate = 0;

		gages[ 0 ].ClipRect = new Rect( 0f , 0f , redColorCnt / totalCnt , 1.0f );
		rate = redColorCnt / totalCnt;
		gagePerTxts[ 0 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
		
		
		//blackColor gage
		gages[ 1 ].ClipRect = new Rect( 0f , 0f , blackColorCnt / totalCnt , 1.0f );
		rate = blackColorCnt / totalCnt;
		gagePerTxts[ 1 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
		
		
		//even gage
		gages[ 2 ].ClipRect = new Rect( 0f , 0f , evenCnt / totalCnt , 1.0f );
		rate = evenCnt / totalCnt;
		gagePerTxts[ 2 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
		
		//odd gage
		gages[ 3 ].ClipRect = new Rect( 0f , 0f , oddCnt / totalCnt , 1.0f );
		rate = oddCnt / totalCnt;
		gagePerTxts[ 3 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
		
		//high gage
		gages[ 4 ].ClipRect = new Rect( 0f , 0f , highCnt / totalCnt , 1.0f );
		rate = highCnt / totalCnt;
		gagePerTxts[ 4 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
		
		//low gage
		gages[ 5 ].ClipRect = new Rect( 0f , 0f , lowCnt / totalCnt , 1.0f );
		rate = lowCnt / totalCnt;
		gagePerTxts[ 5 ].text = N_Utils.roundString( rate * 100.0f , 2 ) + "%";
	}

	private void setPopHisTxt( tk2dTextMesh p_text , byte p_num )
	{
	}

	/// <summary>
	/// Codes below 50 print as themselves, 50 as '0', 51 as '00' and any other code as an empty
	/// string.
	/// </summary>
	private string getTargetNumToBoardName( byte p_num )
	{
		if( p_num < 50 )
		{
			return p_num + "";
		}
		else if( p_num == 50 )
		{
			return "0";
		}
		else if( p_num == 51 )
		{
			return "00";
		}
		return string.Empty;
	}

	//type of board bet array's trans & image obj's numbers
	//return value 0 : red , 1 : black , 2 : default(50 or 51)
	private int getTargetNumColor( byte p_num )
	{
		if( p_num == 50 )
		{
			return 2;
		}
		else if( p_num == 51 )
		{
			return 2;
		}
		else if( p_num < 50 )
		{
			bool isRed = false;

			foreach( byte tmpNum in redColorBetArea.nearAreas )
			{
				if( tmpNum == p_num )
				{
					isRed = true;
					break;
				}
			}

			if( isRed )
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			return 1;
		}
	}

	//type of board bet array's trans & image obj's numbers
	//return value 0 : even , 1 : odd , 2 : default(50 or 51)
	private int getTargetNumEvenOrOdd( byte p_num )
	{
		if( p_num == 50 )
		{
			return 2;
		}
		else if( p_num == 51 )
		{
			return 2;
		}
		else if( p_num < 50 )
		{
			bool isEven = false;
			
			foreach( byte tmpNum in evenBetArea.nearAreas )
			{
				if( tmpNum == p_num )
				{
					isEven = true;
					break;
				}
			}
			
			if( isEven )
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			return 1;
		}
	}

	//type of board bet array's trans & image obj's numbers
	//return value 0 : high( 19 - 36 ) , 1 : low( 1 - 18 ) , 2 : default(50 or 51)
	private int getTargetNumHighOrLow( byte p_num )
	{
		if( p_num == 50 )
		{
			return 2;
		}
		else if( p_num == 51 )
		{
			return 2;
		}
		else if( p_num < 19 )
		{
			return 1;
		}
		else 
		{
			return 0;
		}
	}

	public void showHistoryPop()
	{
		historyPop.SetActive( true );
	}

	public void hideHistoryPop()
	{
		historyPop.SetActive( false );
	}
}
