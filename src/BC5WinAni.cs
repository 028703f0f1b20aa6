/*
 * Shows the round result banner. PlayAnimationType turns on the background and either a player or
 * banker label plus the win sprite, or the tie sprite, then plays the attached Animation if there
 * is one. CompleteAnimation hides all four renderers again.
 */
using UnityEngine;

public class BC5WinAni : MonoBehaviour {
    public SpriteRenderer sprenType;
    public SpriteRenderer sprenTie;
    public SpriteRenderer sprenWin;
    public SpriteRenderer sprenBG;

    public Sprite      sprPlayer;
    public Sprite      sprBanker;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayAnimationType(byte bType)
    {
        Animation animated = transform.GetComponent<Animation>();
        sprenBG.enabled = true;
        // Only 0 and 1 select a side; any other byte value falls through to the tie branch.
        if (bType == 0)
        {
            sprenType.enabled = true;
            sprenWin.enabled = true;
            sprenType.sprite = sprPlayer;

            

            if (animated)
            {
                animated.Play();
            }
        }
        else if (bType == 1)
        {
            sprenType.enabled = true;
            sprenWin.enabled = true;
            sprenType.sprite = sprBanker;

            

            if (animated)
            {
                animated.Play();
            }
        }
        else
        {
            sprenTie.enabled = true;
            
            if (animated)
            {
                animated.Play();
            }
        }
    }

    /// <summary>
    /// The type sprite assigned earlier is left in place, so the next PlayAnimationType call has to
    /// set it again, which both side branches do.
    /// </summary>
    public void CompleteAnimation()
    {
        sprenBG.enabled = false;
        sprenType.enabled = false;
        sprenTie.enabled = false;
        sprenWin.enabled = false;
    }
}
