/*
 * A base popup component that parents itself under a camera anchor chosen by uiType and starts
 * hidden at zero scale. One frame later it finds the frontmost z depth in its hierarchy, moves to
 * the manager's depth and pushes itself onto the manager's popup stack. Show waits for that setup,
 * turns off input on the UI cameras, grows the window and raises OnShow. Close pops the stack
 * once, plays the shrink animation unless forced, raises OnClose and destroys the object. Input on
 * the cameras comes back when the stack becomes empty.
 */
using UnityEngine;
using System.Collections;
using System;

public class CPopupBase : MonoBehaviour
{
    public event Action<CPopupBase> OnInit;
    public event Action<CPopupBase> OnShow;
    public event Action<CPopupBase> OnClose;

    public bool canUpdate
    {
        get;
        private set;
    }

    public bool initialized
    {
        get;
        private set;
    }

    public bool isBackToClose
    {
        get;
        private set;
    }

    public float depthFront
    {
        get;
        private set;
    }

    public int closingOption
    {
        get;
        protected set;
    }

    // closingOption of the device id migration popups: agreeing is OK, a new account is cancel
    public const int BTN_AGREE = (int)CPopupManager.enumCloseBtnOption.OK;
    public const int BTN_NEW_ACCOUNT = (int)CPopupManager.enumCloseBtnOption.CANCEL;

    public bool isIgnoreDepth
    {
        get;
        protected set;
    }

    private Transform myTransform;

    public enum UIType
	{
        popup,
        underPopup,
        upperPopup,
	}

    public UIType uiType = UIType.popup;

    protected bool isCloseState = false;

    [SerializeField]
    protected GameObject btnCloseObj = null;
    [SerializeField]
    protected GameObject backgroundAlphaObj = null;
    [SerializeField]
    protected GameObject windowObj = null;

    public bool isForceClose = false;
    private bool isPoped = false;

    private void Awake()
    {
        onAwake();
    }

    /// <summary>
    /// Zero scale keeps the popup invisible until InitCoroutine sets it to one. The coroutine runs
    /// on the manager rather than on this object.
    /// </summary>
    protected virtual void onAwake()
    {
        canUpdate = false;
        myTransform = transform;

        if ( uiType == UIType.popup )
        {
            myTransform.parent = CPopupManager.Instance.cameraAnchor;
        }
        else if ( uiType == UIType.underPopup )
        {
            myTransform.parent = CPopupManager.Instance.cameraPopUnderAnchor;
        }
        else if ( uiType == UIType.upperPopup )
        {
            myTransform.parent = CPopupManager.Instance.cameraPopUpperAnchor;
        }

        myTransform.localScale = Vector3.zero;
        myTransform.localPosition = Vector3.zero;
        
		initialized = false;
        isBackToClose = false;
		
		CPopupManager.Instance.StartCoroutine(InitCoroutine());
	}

	public IEnumerator InitCoroutine()
	{
		// Waits one frame so the measuring and stacking below happen after Awake.
		yield return null;

        if (btnCloseObj != null)
        {
            isBackToClose = true;
        }

        closingOption = 0;

		// With no transform the popup is marked initialized without being stacked or calling
		// onInit, so ShowCoroutine does not wait forever.
		if (myTransform == null)
		{
			initialized = true;
			yield break;
		}

		var frontest = myTransform.localPosition.z;
		
		// Example with the popup at z 0, a child at -5 and its child at -3: the accumulated depths
		// are 0, -5 and -8, so frontest becomes -8.
		frontest = findFront(frontest, frontest, myTransform);

		// The absolute z of the frontmost part once the popup sits at the manager's depth.
		depthFront = CPopupManager.Instance.depthFront + frontest;
		
		myTransform.localPosition = new Vector3(0, 0, CPopupManager.Instance.depthFront);
        myTransform.localScale = Vector3.one;
		
		onInit();
		
		initialized = true;
	}

	/// <summary>
	/// Walks the tree recursively, adding each ancestor's local z to acc and keeping the smallest
	/// total, which is treated as the front.
	/// </summary>
	private float findFront(float frontest, float acc, Transform root)
	{
		float menual = 0;

        // 임시 조치한 코드.
        SysFontText TempText = root.GetComponent<SysFontText>();
        // An outlined text counts as 2 units further front, and so do all of its descendants.
        if ( TempText != null && TempText.IsOutLine == true )
        {
            menual = -2;
        }

		if (root.childCount > 0)
		{
			for(int i = 0; i < root.childCount; ++i)
			{
				frontest = findFront(frontest, menual + acc + root.localPosition.z, root.GetChild(i));
			}
		}

		if (frontest > acc + root.localPosition.z + menual)
		{
			frontest = acc + root.localPosition.z + menual;
		}

		return frontest;
	}

	protected virtual void onInit()
	{
		// The suffix is the stack size before the push, so the second stacked popup gets "1"
		// appended.
		gameObject.name += CPopupManager.Instance.popupStack.Count;

        // Popups that ignore depth are never stacked, so they never change camera input.
        if (isIgnoreDepth == false)
        {
            CPopupManager.Instance.popupStack.Push(this);
        }
		
		if (OnInit != null)
		{
			OnInit(this);
		}
	}

	public void Show()
	{
	    CPopupManager.Instance.StartCoroutine(ShowCoroutine());
	}

	protected virtual IEnumerator ShowCoroutine()
	{
		// Polls every 0.01 seconds until InitCoroutine finishes.
		while(initialized == false)
		{
			yield return new WaitForSeconds(0.01f);
		}

        if (this.isIgnoreDepth == false)
        {
            tk2dUICameras(false);
        }

        if (windowObj != null)
        {
            // Starts at a tenth of its size, and ShowAnimation grows it to full size in 0.1
            // seconds.
            windowObj.transform.localScale = Vector3.one * 0.1f;
        }

        gameObject.SetActive(true);

        yield return CPopupManager.Instance.StartCoroutine(this.ShowAnimation());

        onShow();
	}

    protected virtual IEnumerator ShowAnimation()
    {
        if (windowObj != null)
        {
            HotweenAnimation.ScaleTo(windowObj.transform, Vector3.one, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, null);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected virtual void onShow()
	{
		if (OnShow != null)
		{
			OnShow(this);
		}
		
		// Clears the closing flag so the close button works again after showing.
		isCloseState = false;
		canUpdate = true;
	}

    public virtual void onClickBtnClose()
    {
        // Ignores repeated taps while a close is already under way.
        if (isCloseState == true)
        {
            return;
        }

        isCloseState = true;

        this.Close();
    }

	public void Close()
	{
		CPopupManager.Instance.StartCoroutine(CloseCoroutine());
	}

    /// <summary>
    /// Runs from both CloseCoroutine and onClose, and isPoped makes sure the stack is popped only
    /// once. It removes whatever entry is on top.
    /// </summary>
    private void popPopStack()
    {
        if (isPoped == true)
        {
            return;
        }

        if (CPopupManager.Instance.popupStack.Count > 0 && isIgnoreDepth == false)
        {
            CPopupManager.Instance.popupStack.Pop();

            if (CPopupManager.Instance.popupStack.Count == 0)
            {
                tk2dUICameras(true);
            }
        }

        isPoped = true;
    }

	protected IEnumerator CloseCoroutine()
	{
        popPopStack();

        // A forced close skips the animation and also the OnClose event.
        if (isForceClose == false)
        {
            yield return CPopupManager.Instance.StartCoroutine(this.CloseAnimation());
        }

        onClose();
	}

    protected virtual IEnumerator CloseAnimation()
    {
        if (windowObj != null)
        {
            HotweenAnimation.ScaleTo(windowObj.transform, Vector3.one * 0.1f, 0f, 0.1f, Holoville.HOTween.EaseType.Linear, null);
            yield return new WaitForSeconds(0.1f);
        }
    }
	
	protected virtual void onClose()
	{
        popPopStack();

        // Deactivated before Destroy, which only takes effect at the end of the frame.
        gameObject.SetActive(false);

		Debug.Log("onClose : " + gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);

        if (OnClose != null && isForceClose == false)
        {
            OnClose(this);
        }

		Destroy(gameObject);
	}

    /// <summary>
    /// Changes mouse and touch on every UICamera and enables or disables every tk2dUICamera. It
    /// skips cameras whose parent is named "tk2dPopupManager", so those keep their input.
    /// </summary>
    public static void tk2dUICameras(bool turnOn)
    {
        UICamera[] cameras; cameras = FindObjectsOfType<UICamera>();

        foreach (UICamera cam in cameras)
        {
            if (turnOn == true)
            {
                cam.useMouse = true;
                cam.useTouch = true;
            }
            else
            {
                cam.useMouse = false;
                cam.useTouch = false;
            }
        }

        tk2dUICamera[] cameras1; cameras1 = FindObjectsOfType<tk2dUICamera>();
        foreach (tk2dUICamera cam in cameras1)
        {
            if (cam.transform.parent != null && cam.transform.parent.name == "tk2dPopupManager") continue;

            if (turnOn == true)
            {
                cam.enabled = true;
            }
            else
            {
                cam.enabled = false;
            }
        }
    }

    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Reparents like onAwake and resets scale and position to zero. It relies on myTransform,
    /// which Awake sets.
    /// </summary>
    public void SetUIType(UIType _type)
    {
        if (uiType == _type)
        {
            return;
        }
        uiType = _type;

        if (uiType == UIType.popup)
        {
            myTransform.parent = CPopupManager.Instance.cameraAnchor;
        }
        else if (uiType == UIType.underPopup)
        {
            myTransform.parent = CPopupManager.Instance.cameraPopUnderAnchor;
        }
        else if (uiType == UIType.upperPopup)
        {
            myTransform.parent = CPopupManager.Instance.cameraPopUpperAnchor;
        }
        myTransform.localScale = Vector3.zero;
        myTransform.localPosition = Vector3.zero;
    }
}
