/*
 * Scales the fire and water backgrounds to reflect the spin mode from EQObjManager: the chosen one
 * grows to 2x over 0.5 s while the other returns to 1x. Each mode setter first destroys the tweens
 * stored in rillTweeners, so a new mode does not compete with one still running, then stores its
 * two tweens in slots 0 and 1. resetBgScale snaps all three backgrounds to 1x at once without
 * touching the tweens.
 */
using UnityEngine;
using Holoville.HOTween;

public class EQBGScaler : MonoBehaviour {
	
	public Transform fireBg;
	public Transform waterBg;
	public Transform bothBg;

	EQObjManager objManager;

	Tweener[] rillTweeners = new Tweener[3];

	float scaleSpd = 0.5f;
	// Use this for initialization
	void Awake () {

		objManager = FindObjectOfType<EQObjManager>();
	}
	
	void Start () {
	
	}

	void Update () {
	
	}

	void destroyAllTween() {
		for (int i = 0; i < rillTweeners.Length; i++) {
			if (rillTweeners[i] != null)
			{
				HotweenAnimation.DestoryAnimation(rillTweeners[i]);
			}
		}
		    
	}


	/// <summary>
	/// Mode 1 selects water, 16 fire, any other value both; for example, 16 tweens fireBg to 2x and
	/// waterBg to 1x.
	/// </summary>
	public void setCurrentMode() {
        if (objManager.getSpinMode() == 1)
        {
            setWaterMode();
        }
        else if (objManager.getSpinMode() == 16) {
            setFireMode();
        }else{
            setBothMode();
        }
    }

    public void setFireMode()
    {
        destroyAllTween();
        rillTweeners[0] = HotweenAnimation.ScaleTo(fireBg, Vector3.one * 2f, 0, scaleSpd, EaseType.AnimationCurve);
        rillTweeners[1] = HotweenAnimation.ScaleTo(waterBg, Vector3.one, 0, scaleSpd , EaseType.AnimationCurve);
        

    }
    /// <summary>
    /// bothBg is never tweened; only resetBgScale changes its scale.
    /// </summary>
    public void setBothMode()
    {
        destroyAllTween();
        rillTweeners[0] = HotweenAnimation.ScaleTo(waterBg, Vector3.one, 0, scaleSpd, EaseType.AnimationCurve);
         rillTweeners[1] = HotweenAnimation.ScaleTo(fireBg, Vector3.one, 0, scaleSpd, EaseType.AnimationCurve);
        
    }
    public void setWaterMode()
    {
        destroyAllTween();
        rillTweeners[0] = HotweenAnimation.ScaleTo(waterBg, Vector3.one * 2f, 0, scaleSpd , EaseType.AnimationCurve);
        rillTweeners[1] = HotweenAnimation.ScaleTo(fireBg, Vector3.one, 0, scaleSpd, EaseType.AnimationCurve);
       
    }

    public void resetBgScale()
    {
        fireBg.localScale = Vector3.one;
        waterBg.localScale = Vector3.one;
        bothBg.localScale = Vector3.one;
    }
}
