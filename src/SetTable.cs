using UnityEngine;

public class SetTable : MonoBehaviour {
	
	[SerializeField]	private UILabel		uiNo;
	[SerializeField]	private UILabel		uiBlind;
	[SerializeField]	private UILabel		uiBuyin;
	[SerializeField]	private UILabel		uiPlayer;
    [SerializeField]    private UISprite    uisPlayer;

	[SerializeField]	public GameObject[] goButton;
	[SerializeField]	public ushort		uiTableNo;
	[SerializeField]	public GameObject goRoomButton;
	
	/// <summary>
	/// Button 0 marks a table that cannot be joined, button 1 one that can; goRoomButton keeps the
	/// shown one, named by table number for lookup by name.
	/// </summary>
	public void SetTableList( GameTable obj )
	{
		long totalAccount = GlobalData.g_lTotAccount;

		// A table is closed when the total account is below the entry fee or when all seats are
		// taken.
		if (totalAccount < obj.EnterFee || obj.bMaxSeat == obj.bSeatCount)
		{
			goRoomButton = goButton[0];
			goButton[0].SetActive(true);
			goButton[1].SetActive(false);
        }
		else
        {
			goRoomButton = goButton[1];
            goButton[0].SetActive(false);
			goButton[1].SetActive(true);
		}
		goRoomButton.name = obj.wTableNo.ToString ();
		uiTableNo = obj.wTableNo;
		uiNo.text				= string.Format("{0}", obj.wTableNo);
		string SB = null;
		string BB = null;
		string EF = null;

        SB          = GameManager.Instance.ToStringMoney( obj.SBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        BB          = GameManager.Instance.ToStringMoney(obj.BBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
        EF          = GameManager.Instance.ToStringMoney(obj.EnterFee, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

        // SB, BB and EF are already strings, so the N0 format has no effect and the ToStringMoney
        // text is shown as is.
        uiBlind.text            = string.Format("{0:N0} / {1:N0}", SB, BB);
        uiBuyin.text            = string.Format("{0:N0}", EF );
        uiPlayer.text           = string.Format("{0}", obj.bSeatCount);
        // Shows seats as taken / max, e.g. "3 / 9".
        uiPlayer.text          += " / " + obj.bMaxSeat;
    }
}
#if false
public class IN_SysFontWebTexture
{
	public int			iSorting		=	0; //소팅(원본 폰트파일하고 소팅 순서가 다른 이슈가 있음.)

	/// <summary>
	/// 폰트이름.
	/// </summary>
	public string		AppleFontName;
	public string		AndroidFontName;
	public string		FontName;
	/// <summary>
	/// 폰트크기.
	/// </summary>
	public int			FontSize;
	/// <summary>
	/// 볼드체 유무.
	/// </summary>
	public bool			IsBold;
	/// <summary>
	/// 이텔락체 유무.
	/// </summary>
	public bool			IsItalic;
	/// <summary>
	/// 정렬
	/// </summary>
	public SysFont.Alignment	Alignment;
	/// <summary>
	/// 라인피드 유무.
	/// </summary>
	public bool			IsMultiLine;
	public int			MaxWidthPixels;
	public int			MaxHeightPixels;
	/// <summary>
	/// 텍스쳐에 그려진 글자의 가로픽셀.
	/// </summary>
	public int			WidthPixels;
	/// <summary>
	/// 텍스쳐에 그려진 글자의 세로픽셀.
	/// </summary>
	public int			HeightPixels;
	/// <summary>
	/// 텍스쳐의 가로픽셀.
	/// </summary>
	public int			TextWidthPixels;
	/// <summary>
	/// 텍스쳐의 세로픽셀.
	/// </summary>
	public int			TextHeightPixels;
	/// <summary>
	/// 텍스트 가장자리에 외곽선 표시 유무.
	/// </summary>
	public bool			IsOutLine;
	/// <summary>
	/// 그려진 텍스트.
	/// </summary>
	public string		Text	=	string.Empty;
	/// <summary>
	/// 텍스처.
	/// </summary>
	public Texture2D	Texture;
}
#endif
