/*
 * Jackpot coin that flips through eight chip sprite frames at a random 0.06 to 0.1 s interval,
 * sometimes asks its parent to spawn a light, and deactivates itself once it falls below y -900,
 * leaving it inactive for the pool to reactivate.
 */
using UnityEngine;

public class SLJackPotCoin : MonoBehaviour {
    public float speedX;
    public UISprite sprite;
    public Transform coin;
    public float timer;
    public int currentIdx = 1;
	private float fRotateTime;

    public float rotZ
    {
        set
        {
            sprite.transform.localEulerAngles = new Vector3(0, 0, value);
        }
    }

	void Start () {
		fRotateTime = UnityEngine.Random.Range(0.06f, 0.1f);
	}
    void OnEnable()
    {
    }

    public void Reset(Vector3 vMove)
    {
        this.gameObject.GetComponent<Rigidbody>().velocity = vMove;
    }
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        if (timer > fRotateTime)
        {
            timer = 0.0f;
            currentIdx++;

            if (currentIdx > 8)
                currentIdx = 1;
            sprite.spriteName = string.Format("chipAni_0{0}", currentIdx.ToString());

            // Range(0,100) yields 0 to 99, so values 81 to 99 pass: about 19 in 100 frame changes
            // send EventLight.
            if (Random.Range(0, 100) > 80)
            {
                this.gameObject.transform.parent.SendMessage("EventLight", this.transform);
            }
        }

        if (transform.localPosition.y < -900)
        {
            this.gameObject.SetActive(false);
        }
	}
}
