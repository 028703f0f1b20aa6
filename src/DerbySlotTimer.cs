/*
 * Fills a clipped sprite gauge from left to right over a set time: ViewBonusGauge resets the
 * elapsed time and starts it, and Update widens the clip rect each frame until elapsed reaches
 * maxTime.
 */
using UnityEngine;

// 더비랜드 타이머 
public class DerbySlotTimer : MonoBehaviour
{
    public tk2dClippedSprite gauge;
    bool gaugeStart = false;
    float maxTime;
    float moveTimer;
    float percent;

	// Use this for initialization
	void Start () 
    {
	
	}

    void Update() 
    {
        if (gaugeStart)
        {
            moveTimer += Time.deltaTime;
            percent = moveTimer / maxTime;
            gauge.ClipRect = new Rect(0, 0, percent, 1);
        }

        if (moveTimer >= maxTime)
        {
            gaugeStart = false;
        }
    }

    public void ViewBonusGauge(float fTime)
    {
        moveTimer = 0;
        percent = 0;
        maxTime = fTime;
        gaugeStart = true;
    }
}
