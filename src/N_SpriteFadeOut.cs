/*
 * Fades or tints whichever NGUI UISprite, UILabel and UITexture sit on this GameObject by
 * rewriting their color from coroutines. Each public method fetches the three components again,
 * and any that are missing are skipped. baseAlpha, set by setAlpha, is the alpha fade-outs start
 * from and the peak the fade-in steps toward. spriteFadeOut and startFadeIn run once per instance,
 * while spriteFadeOutInTime and startColorChange first stop all coroutines here so they replace a
 * running fade or tint.
 */
using UnityEngine;
using System.Collections;

public class N_SpriteFadeOut : MonoBehaviour {

    /// <summary>
    /// Makes spriteFadeOut one-shot; nothing here resets it.
    /// </summary>
    private bool isFadeOuted = false;
    private UISprite mySprite;
    private UILabel myLabel;
    private UITexture myTexture;

    /// <summary>
    /// Same one-shot guard for startFadeIn.
    /// </summary>
    private bool isFadeIned = false;

    /// <summary>
    /// Alpha that fade-outs start from; it stays 1 until setAlpha changes it.
    /// </summary>
    private float baseAlpha = 1f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void spriteFadeOut()
    {
        if (isFadeOuted)
            return;

        isFadeOuted = true;

        mySprite = GetComponent<UISprite>();
        myLabel = GetComponent<UILabel>();
        myTexture = GetComponent<UITexture>();
        StartCoroutine(fadeOut());
    }

    public void startFadeIn(float p_time)
    {
        if (isFadeIned)
            return;

        isFadeIned = true;

        mySprite = GetComponent<UISprite>();
        myLabel = GetComponent<UILabel>();
        myTexture = GetComponent<UITexture>();
        StartCoroutine(fadeInInTime(p_time));
    }

    public void setAlpha(float p_value)
    {
        baseAlpha = p_value;

        mySprite = GetComponent<UISprite>();
        myLabel = GetComponent<UILabel>();
        myTexture = GetComponent<UITexture>();

        if (mySprite)
            mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, baseAlpha);
        if (myLabel)
            myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, baseAlpha);
        if (myTexture)
            myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, baseAlpha);
    }

    public void spriteFadeOutInTime(float p_time)
    {
        StopAllCoroutines();

        mySprite = GetComponent<UISprite>();
        myLabel = GetComponent<UILabel>();
        myTexture = GetComponent<UITexture>();

        // Snaps to baseAlpha first so the fade starts from a known value even after another fade
        // was cut off midway; this path ignores isFadeOuted.
        if( mySprite )
            mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, baseAlpha);
        if( myLabel )
            myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, baseAlpha);
        if( myTexture )
            myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, baseAlpha);

        StartCoroutine(fadeOutInTime(p_time));
    }

    IEnumerator fadeOut()
    {
        int frame = 30;
        float alphaValue = baseAlpha;
        for (int i = 0; i < frame; i++)
        {
            // Fixed 30 frame steps of baseAlpha/30: baseAlpha 0.9 drops 0.03 a frame, reaching 0
            // on the 30th.
            alphaValue -= baseAlpha / frame;
            if (mySprite)
                mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b,alphaValue);
            if (myLabel)
                myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, alphaValue);
            if (myTexture)
                myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, alphaValue);

            yield return 0;
        }
        
        // Forces exactly 0 against float drift.
        if (mySprite)
            mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0f);
        if (myLabel)
            myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, 0f);
        if (myTexture)
            myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, 0f);
    }

    IEnumerator fadeOutInTime(float p_time)
    {
        // Steps are 0.05 s and the count is truncated. p_time 1 gives 20 steps of baseAlpha/20,
        // p_time 0.12 gives 2 and ends after 0.1 s, and anything below 0.05 gives 0 so alpha jumps
        // straight to 0.
        int frame = (int)(p_time / 0.05f);
        float alphaValue = baseAlpha;
        for (int i = 0; i < frame; i++)
        {
            alphaValue -= baseAlpha / frame;
            if (mySprite)
                mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, alphaValue);
            if (myLabel)
                myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, alphaValue);
            if (myTexture)
                myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, alphaValue);

            yield return new WaitForSeconds(0.05f);
        }

        if (mySprite)
            mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 0f);
        if (myLabel)
            myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, 0f);
        if (myTexture)
            myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, 0f);
    }

    IEnumerator fadeInInTime(float p_time)
    {
        // Same step count as fadeOutInTime, rising from 0 so the steps add up to baseAlpha.
        int frame = (int)(p_time / 0.05f);
        float alphaValue = 0f;
        for (int i = 0; i < frame; i++)
        {
            alphaValue += baseAlpha / frame;
            if (mySprite)
                    mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, alphaValue);
            if (myLabel)
                myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, alphaValue);
            if (myTexture)
                myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, alphaValue);

            yield return new WaitForSeconds(0.05f);
        }

        // Ends at 1 whatever baseAlpha is: with baseAlpha 0.5 the ramp reaches 0.5 and then jumps
        // to 1.
        if (mySprite)
            mySprite.color = new Color(mySprite.color.r, mySprite.color.g, mySprite.color.b, 1f);
        if (myLabel)
            myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, 1f);
        if (myTexture)
            myTexture.color = new Color(myTexture.color.r, myTexture.color.g, myTexture.color.b, 1f);
    }



    /// <summary>
    /// Needs a UISprite on this object and p_frame of at least 1, since colorChange writes to the
    /// sprite without a null test and yields only inside its loops.
    /// </summary>
    public void startColorChange(int p_frame)
    {
        mySprite = GetComponent<UISprite>();
        StopAllCoroutines();
        StartCoroutine(colorChange(p_frame));
    }

    /// <summary>
    /// Ping-pongs the sprite's gray level between 1 and 0.5 without end, tFrame frames each way:
    /// tFrame 10 moves 0.05 per frame, for a full cycle of 20 frames. The three-argument Color sets
    /// alpha to 1, so it overrides any fade. It ends only when coroutines here are stopped or the
    /// object is disabled.
    /// </summary>
    IEnumerator colorChange(int tFrame)
    {
        float colorValue = 1;
        float minColor = 0.5f;

        while (true)
        {
            colorValue = 1;
            for (int i = 0; i < tFrame; i++)
            {
                mySprite.color = new Color(colorValue, colorValue, colorValue);
                colorValue -= (1f - minColor) / tFrame;
                yield return 0;
            }

            colorValue = minColor;
            for (int i = 0; i < tFrame; i++)
            {
                mySprite.color = new Color(colorValue, colorValue, colorValue);
                colorValue += (1f - minColor) / tFrame;
                yield return 0;
            }
        }
    }
    
}
