/*
 * Pulses a UISprite's alpha between minAlpha and maxAlpha, taking frame frames each way. Every
 * enable resets the sprite to transparent white. With isAuto set, an almost endless number of
 * cycles starts at once.
 */
using UnityEngine;
using System.Collections;

public class N_AlphaTween : MonoBehaviour {

	private UISprite uiSprite;

	public int frame = 30;

	public float minAlpha = 0;
	public float maxAlpha = 1;

	public bool isAuto;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		if( this.uiSprite == null )
		{
			this.uiSprite = GetComponent<UISprite>();
		}
		
		this.uiSprite.color = new Color(1f, 1f, 1f, 0f);
		
		if( this.isAuto )
		{
			this.startAlphaChange(999999999);
		}

	}

	private void startAlphaChange(int p_cnt)
	{
		if( this.uiSprite == null )
		{
			this.uiSprite = GetComponent<UISprite>();
		}

		// Stopping first keeps only one pulse running at a time.
		this.StopAllCoroutines();

		this.StartCoroutine( this.alphaChange(p_cnt) );
	}

	private IEnumerator alphaChange(int p_cnt)
	{

		for( int i = 0; i < p_cnt; i ++)
		{
			float alphaValue = minAlpha;

			for(int k = 0; k < frame; k++)
			{
				// Example: with frame 30, min 0 and max 1, alpha climbs by 1/30 each frame up to
				// 1, then falls back to 0, for 60 frames per cycle. The tint is always forced to
				// white.
				alphaValue += ( maxAlpha - minAlpha ) / frame ;
				this.uiSprite.color = new Color(1f, 1f, 1f, alphaValue);
				yield return 0;
			}

			for(int k = 0; k < frame; k++)
			{
				alphaValue -= ( maxAlpha - minAlpha ) / frame ;
				this.uiSprite.color = new Color(1f, 1f, 1f, alphaValue);
				yield return 0;
			}
		}

		// After the last cycle the alpha is set exactly to minAlpha.
		this.uiSprite.color = new Color( 1f, 1f, 1f, minAlpha );
	}


}
