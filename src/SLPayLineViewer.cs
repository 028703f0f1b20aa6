/*
 * Shows a pay line while the player holds a press on its button. InitPayLine creates one hidden
 * SLPayLine per button as a child of this object, using the button's index as the line id. Each
 * frame, Update raycasts from selectedCamera at the first touch, or at the mouse when isMobile is
 * false. It shows the line, magnifier and number for the button that was hit, and hides them when
 * nothing is held or nothing is hit.
 */
using UnityEngine;

public class SLPayLineViewer : MonoBehaviour
{
	[SerializeField]
	private GameObject[] payLines;
	[SerializeField]
	private GameObject[] payLineButtons;
	[SerializeField]
	private GameObject prefab;
	[SerializeField]
	private Camera selectedCamera;
    [SerializeField]
    private GameObject magnifier;
    [SerializeField]
    private UISprite sprPayLineNumber;

	private bool isMobile = true;
    public bool enableLine = true;


    void Start()
	{
		isMobile = true;    
	}
    
	public void InitPayLine()
	{
	    // Replaces any serialized payLines so that it matches payLineButtons by index. Update
	    // reads payLines up to payLineButtons.Length, so this must run before Update does.
	    payLines = new GameObject[payLineButtons.Length];
         for (int i=0;i<payLineButtons.Length;i++)
         {
			GameObject objPayLine = NGUITools.AddChild(this.gameObject, prefab);
			objPayLine.SetActive(false);
			payLines[i] = objPayLine;
			SLPayLine tempPayLine = objPayLine.GetComponent<SLPayLine>();
			tempPayLine.SetPayLineInfo(i);
         }
	}

	void Update()
	{
		// With lines disabled, everything is hidden each frame and input is ignored.
		if (!enableLine) {
		    magnifier.SetActive (false);
		    for (int i=0;i< payLineButtons.Length;i++)
		    {
			    payLines[i].SetActive(false);
		    }
		    
		    return;
		}

		if(!isMobile)
		{
			if(Input.GetMouseButton(0))
			{
				Ray ray = selectedCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					for(int i = 0; i < payLineButtons.Length; i++)
					{
						if(hit.collider.gameObject == payLineButtons[i])
						{
							Debug.Log("PayLine " + i + " is enable!");
							payLines[i].SetActive(true);
                            magnifier.SetActive(true);
                            // Number sprite names are 1-based: button index 0 shows the sprite
                            // "1".
                            sprPayLineNumber.spriteName = (i + 1).ToString();
                            sprPayLineNumber.MakePixelPerfect();
							return;
						} else
						{
							if(payLines[i].activeSelf)
							{
								payLines[i].SetActive(false);
							}
						}
					}
				} else
				{
                    magnifier.SetActive(false);
					for(int i = 0; i < payLineButtons.Length; i++)
					{
						payLines[i].SetActive(false);
					}						
				}

			} else
			{
				magnifier.SetActive(false);
				for(int i = 0; i < payLineButtons.Length; i++)
				{
					payLines[i].SetActive(false);
				}						
			}
		} else
		{
			if(Input.touchCount > 0)
			{
				// Only the first touch is read; further fingers have no effect.
				Ray ray = selectedCamera.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					// Same early-return order as the mouse branch, so lines past the hit button
					// are not touched.
					for(int i = 0; i < payLineButtons.Length; i++)
					{
						if(hit.collider.gameObject == payLineButtons[i])
						{
							Debug.Log("PayLine " + i + " is enable!");
							payLines[i].SetActive(true);
                            magnifier.SetActive(true);
							sprPayLineNumber.spriteName = (i + 1).ToString();
							sprPayLineNumber.MakePixelPerfect();
							return;
						} else
						{
							if(payLines[i].activeSelf)
							{
								payLines[i].SetActive(false);
							}
						}
					}
				} else
				{
                    magnifier.SetActive(false);
					for(int i = 0; i < payLineButtons.Length; i++)
					{
						payLines[i].SetActive(false);
					}						
				}
			} else
			{
                magnifier.SetActive(false);
                for(int i = 0; i < payLineButtons.Length; i++)
				{
					payLines[i].SetActive(false);
				}						
			}
		}
	}
}
