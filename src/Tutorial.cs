/*
 * Steps a guide character through numbered tutorial pages kept in iCurrentPage, changing the
 * speech text and moving the bubble, arrow and model. Start picks a start value by scene and calls
 * OnClickNext, which increments the page and calls SetPage to draw it. The lobby part covers pages
 * 0 to 3 and stops there; OnTableListRes then jumps to page 4, the first baccarat page, and
 * notifies the game list object. SetEmptySeatBaccarat moves the arrow and guide to a given seat
 * independently of the page, and the close methods deactivate the whole object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public N_SysFontText _lblMsg;
	public GameObject _objArrow;
	public GameObject _objModel;

	public UISprite _sprBubbleChatL;
	public UISprite _sprBubbleChatR;

	public GameObject _btnYes;
	public GameObject _btnNo;

	public GameObject _btnBaccarat;

	public GameObject _objGameListTarget;

	/// <summary>
	/// Starts one below the first page because every page is shown through an increment in
	/// OnClickNext; -1 leads to page 0.
	/// </summary>
	int iCurrentPage = -1;

	// Use this for initialization
	void Start () {

		// In baccarat the start value 4 means the first page shown is 5, after the page 4 layout
		// switch.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.BCGame) {	// bacarat
			iCurrentPage = 4;	// 시작 페이지
		} else if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {	// casino lobby
			iCurrentPage = -1;	// 시작 페이지
		}

		// The first page is drawn through the same increment as a click, so the start values above
		// are one below the page shown.
		OnClickNext();
	}
	
	/// <summary>
	/// Advances one page and redraws. In the casino lobby the counter keeps rising past 3 but
	/// SetPage is skipped, so after page 3 further clicks leave the screen unchanged until
	/// OnTableListRes sets page 4.
	/// </summary>
	public void OnClickNext() {

		iCurrentPage++;

		if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
			if(iCurrentPage > 3) {
				return;
			}
		}

		SetPage();
	}

	/// <summary>
	/// Applies the text for iCurrentPage. Pages 0 and 4 also set the layout, and the text-only
	/// pages keep whatever layout came before them. Values outside 0 to 11 change nothing.
	/// </summary>
	void SetPage() {
		switch(iCurrentPage) {
			// Lobby layout: bubble on the left, arrow hidden, and the model at the left edge
			// turned 180 degrees about Y.
			case 0 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_01;
			_objArrow.SetActive(false);
			_sprBubbleChatL.gameObject.SetActive(true);
			_lblMsg.gameObject.transform.localPosition = new Vector3(-279.0f, -106.0f, 0.0f);
			_objModel.transform.localPosition = new Vector3(-403.0f,-179.0f,0.0f);
			_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
			break;
		case 1 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_02;
			break;
		case 2 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_03;
			break;
		// The last lobby page shows the baccarat button and points the arrow at it, resetting the
		// scale to undo the mirror that page 4 applies.
		case 3 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_04;
			_btnBaccarat.SetActive(true);
			_objArrow.SetActive(true);
			_objArrow.transform.localPosition = new Vector3(58.0f,138.0f,0.0f);
			_objArrow.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			break;
		// Switches to the right-hand layout: right bubble, arrow mirrored by a negative X scale,
		// and the model moved right with its Y turn dropped to 0.
		case 4 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_05;
			_btnBaccarat.SetActive(false);

			_sprBubbleChatL.gameObject.SetActive(false);
			_sprBubbleChatR.gameObject.SetActive(true);
			_lblMsg.gameObject.transform.localPosition = new Vector3(-181.0f, -106.0f, 0.0f);

			_objArrow.SetActive(true);
			_objArrow.transform.localPosition = new Vector3(-442.0f,-60.0f,0.0f);
			_objArrow.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);

			_objModel.transform.localPosition = new Vector3(403.0f,-179.0f,0.0f);
			_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
			break;
		case 5 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_06;
			break;
		case 6 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_07;
			break;
		case 7 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_08;
			break;
		case 8 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_09;
			break;
		case 9 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_10;
			break;
		case 10 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_11;
			break;
		case 11 :
			_lblMsg.Text  = StringPack.STRING_TUTORIAL_12;
			break;
		}
	}

	/// <summary>
	/// Deactivates the whole tutorial object; CompleteBacarratTutorial does the same.
	/// </summary>
	public void OnClickClose() {

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Jumps straight to page 4 from any page. It then asks _objGameListTarget to run
	/// SetTutorialPanel through SendMessage, which by default logs an error if no component there
	/// has that method.
	/// </summary>
	public void OnTableListRes() {
		iCurrentPage = 4;
		SetPage();


		_objGameListTarget.SendMessage("SetTutorialPanel");
		
	}

	public void CompleteBacarratTutorial() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Points the arrow at seat iEmpty. Seats 0 to 5 use the right bubble with the model at
	/// (452,-166) and the arrow unrotated. Seats 6 to 11 use the left bubble with the model
	/// mirrored at (-452,-166) and the arrow turned 180 degrees about Z. Any other value, negative
	/// ones included, leaves everything as it was, and the arrow's active state and scale are never
	/// touched here.
	/// </summary>
	public void SetEmptySeatBaccarat(int iEmpty) {
		Debug.Log("Tutorial::SetEmptySeatBaccarat iEmpty:"+iEmpty);
		if(iEmpty >= 0) {
			switch(iEmpty) {
			case 0:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-57.0f,284.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			case 1:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-197.0f,271.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			case 2:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-334.0f,227.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			case 3:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-434.0f,127.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			case 4:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-468.0f,3.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			case 5:
				_sprBubbleChatL.gameObject.SetActive(false);
				_sprBubbleChatR.gameObject.SetActive(true);
				_objArrow.transform.localPosition = new Vector3(-439.0f,-120.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
				_objModel.transform.localPosition = new Vector3(452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,90.0f));
				break;
			// From seat 6 the guide switches sides, so bubble, model and arrow direction all flip.
			case 6:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(69.0f,274.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			case 7:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(208.0f,274.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			case 8:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(335.0f,217.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			case 9:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(433.0f,127.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			case 10:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(469.0f,-2.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			case 11:
				_sprBubbleChatL.gameObject.SetActive(true);
				_sprBubbleChatR.gameObject.SetActive(false);
				_objArrow.transform.localPosition = new Vector3(443.0f,-113.0f,0.0f);
				_objArrow.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,180.0f));
				_objModel.transform.localPosition = new Vector3(-452.0f,-166.0f,0.0f);
				_objModel.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,180.0f,90.0f));
				break;
			}
		}
	}
}
