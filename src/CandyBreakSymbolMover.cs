/*
 * Drives one candy symbol on the slot grid, at grid column and row, through placement, falling,
 * sliding, shaking and destruction. Placement uses fixed cell sizes of 145 by 120. Moves and
 * destroys run as coroutines. Most entry points call StopAllCoroutines first, so a new destroy or
 * drop cancels any pending move, delay or shake. Clicks are reported to the symbol generator found
 * in Awake. Destruction plays sounds through the slot manager's sound player and can ask the
 * object manager for special symbol and jackpot effects, chosen by option.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CandyBreakSymbolMover : MonoBehaviour {
	
	 public GameObject sprObj;
	 public Vector3 targetPos;
    public int symbolIndex;
	 private Transform myTransform;

	 /// <summary>
	 /// One block of vertical fall in local units, matching oneYDis but negative because moves go
	 /// down.
	 /// </summary>
	 float moveOneDis = -120f;
	 /// <summary>
	 /// Number of blocks to move on the next moveDown or moveLeft call with speed arguments; those
	 /// calls reset it to zero.
	 /// </summary>
	 public int moveCount = 0;
	 float moveTimePerOneDis = 0.2f;

	 public byte row;
	 public byte col;

	 public static float destroyEffTime = 0.83f;

	private float oneXDis = 145f;
	private float oneYDis = 120f;

    private CandyBreakSymbolGenerator symbolController;
    private CandyBreakSlotObjManager objManager;
    public bool isCanDirectDestroy = false;

    private int option;
    public Animation symbolAni;
    public Transform destroyEffectPre;
 	
	/// <summary>
	/// Cell position is column times 145 and row times 120, so column 2 and row 3 gives (290, 360).
	/// With bMove it tweens there over 0.5 seconds instead of jumping.
	/// </summary>
	public void Set(byte col, byte row,bool bMove = true)
	{
		this.row = row;
		this.col = col;
		
		if(myTransform == null){
			myTransform = transform;
		}
		
		if(!bMove) {
			myTransform.localPosition = new Vector3(col * oneXDis, row * oneYDis, 0);
		}
		// 자리이동 모션.
		else {
			Vector3 res = new Vector3(col * oneXDis, row * oneYDis, 0);
			HotweenAnimation.MoveTo(myTransform, res, 0f, 0.5f, EaseType.Linear);
		}
	}

	public void SetBonusGameButton() {
		if( myTransform == null )	myTransform = transform;

		base.GetComponent<BoxCollider>().enabled = true;
	}

	public void ClearCollider() {

		if(myTransform == null)
			myTransform = transform;

		base.GetComponent<BoxCollider>().enabled = false;
	}

	public void OnClick()
	{
		// The collider is disabled before reporting, so the same symbol cannot be clicked twice.
		ClearCollider();
		symbolController.ClickSymbol(col,row);
	}

	void Awake(){
		myTransform = transform;
        symbolController = FindObjectOfType<CandyBreakSymbolGenerator>();
        objManager = FindObjectOfType<CandyBreakSlotObjManager>();
	}

    public void showDestroyAni(int option = 0, float interval = 0f)
    {
        StartCoroutine(showDestroyAniInterval(option, interval));
	}


    IEnumerator showDestroyAniInterval(int option = 0, float interval = 0f)
    {
        this.option = option;
        // This lets showDestroyDirect cut the delay short, because destroySymbol stops this
        // waiting coroutine.
        isCanDirectDestroy = true;
        yield return new WaitForSeconds(interval);

        destroySymbol();
    }
  
	
    public void destroySymbol(bool isDirect = false)
    {
        symbolAni.Stop();
        // Cancels any pending delay, move or shake so the destruction is not overridden.
        StopAllCoroutines();
        StartCoroutine(destroySymbolInterval(isDirect));
    }

    IEnumerator destroySymbolInterval(bool isDirect = false)
    {
        CandyBreakSymbolGenerator.isAlreadyExplosioned = true;
        CandyBreakSlotManager.sndPlayer.playSound(3);

        // 심볼 파괴 모션.
        symbolAni.Play("CandyDestroyLongAni");
        // 심볼 이펙트 생성
        Transform destroyEffectObj = Instantiate(destroyEffectPre) as Transform;
        // Parented only to take the symbol's position, then unparented so the effect outlives the
        // symbol.
        destroyEffectObj.parent = myTransform;
        destroyEffectObj.localPosition = Vector3.zero + Vector3.forward * -1f;
        destroyEffectObj.localScale = Vector3.one;
        destroyEffectObj.parent = null;
        // Indexes up to 7 keep their effect for the full 0.83 seconds; higher indexes use sound 5
        // and half that time.
        if (symbolIndex <= 7)
        {
            CandyBreakSlotManager.sndPlayer.playSound(4);
            Destroy(destroyEffectObj.gameObject, destroyEffTime);
         
        }
        else
        {
            CandyBreakSlotManager.sndPlayer.playSound(5);
            Destroy(destroyEffectObj.gameObject, destroyEffTime/2f);

           
        } 

        if (!isDirect)
        {
            if (option >= 2)
            {
                // The special symbol animation index is symbolIndex minus 8, so symbol 9 maps to
                // 1. Options 2 and 3 both create it; option 3 also adds a jackpot effect that is
                // removed after 2.5 seconds. A direct destroy skips both.
                objManager.CreateSpecialSymbolAni((byte)(symbolIndex - 7 - 1), new Vector2(myTransform.localPosition.x - 220f, myTransform.localPosition.y - 180f));
            }

            if (option == 3)
            {
                Destroy(objManager.CreateJackpotEffect(new Vector2(myTransform.localPosition.x - 210f, myTransform.localPosition.y - 180f)).gameObject, 2.5f);
            }

        }
        // option이1일경우 변형되어 해당 메곡으로 빠진다.
        if (option == 1)
        {
            StartCoroutine(objManager.EnableSpecialSymbol(myTransform, (byte)symbolIndex));
        }

        option = 0;
        if (symbolIndex <= 7)
        {
            // Both branches remove the symbol after about 0.415 seconds.
            Destroy(gameObject, destroyEffTime/2f);
            yield return new WaitForSeconds(destroyEffTime / 2f);
           
        }
        else    
        {
            Destroy(gameObject, destroyEffTime/2f);
            yield return new WaitForSeconds(destroyEffTime / 2f);
          
        }
    }

    // 짧은 애니메이션 심볼 파괴.
    public void showDestroyShortAni(float interval = 0f)
    {
        StartCoroutine(showDestroyShortAniInterval(interval));
    }

    IEnumerator showDestroyShortAniInterval(float interval = 0f)
    {
        isCanDirectDestroy = true;
        yield return new WaitForSeconds(interval);

        destroyShortSymbol();
    }
    // 짧은 애니메이션 심볼 파괴.
    public void destroyShortSymbol(bool isDirect = false)
    {
        StartCoroutine(destroyShortSymbolInterval(isDirect));
    }

    IEnumerator destroyShortSymbolInterval(bool isDirect = false)
    {

        CandyBreakSymbolGenerator.isAlreadyExplosioned = true;

        // Unless direct, it waits for the short clip to finish before spawning the effect and
        // special animation. A direct call removes the object at once.
        if (!isDirect)
        {
            CandyBreakSlotManager.sndPlayer.playSound(3);

            // 심볼 파괴 모션.
            symbolAni.Play("CandyDestroyShortAni");
            // 심볼 파괴 모션이 끝날때까지 기다린다.
            yield return new WaitForSeconds(symbolAni.GetClip("CandyDestroyShortAni").length);

            // 심볼 이펙트 생성
            Transform destroyEffectObj = Instantiate(destroyEffectPre) as Transform;
            destroyEffectObj.parent = myTransform;
            destroyEffectObj.localPosition = Vector3.zero + Vector3.forward * -1f;
            destroyEffectObj.localScale = Vector3.one;
            destroyEffectObj.parent = null;

            Destroy(destroyEffectObj.gameObject, destroyEffTime);

            // 오브젝트 파괴
            Destroy(gameObject, destroyEffTime / 2f);

            CandyBreakSlotManager.sndPlayer.playSound(5);

            // 스페셜 심볼 이펙트 생성.
            objManager.CreateSpecialSymbolAni((byte)(symbolIndex - 7 - 1), new Vector2(myTransform.localPosition.x - 220f, myTransform.localPosition.y - 180f));
            yield return new WaitForSeconds(destroyEffTime);
        }
        else
        {
            // 즉시 파괴
            Destroy(gameObject);
        }

        option = 0;
    }

    public void showDestroyDirect()
    {
        // Only works after a delayed destroy was scheduled; it then destroys at once without the
        // option 2 and 3 effects.
        if (isCanDirectDestroy)
        {
            destroySymbol(true);
        }
    }

    public void dropObj(float p_interval)
    {
        StopAllCoroutines();

        StartCoroutine(dropObjStart(p_interval));
    }

    IEnumerator dropObjStart(float p_interval)
    {
        yield return new WaitForSeconds(p_interval);

        if (myTransform == null)
        {
            myTransform = transform;
        }

        float spd = 0;
        // Overwrites the acceleration that later moveDown and moveLeft calls would otherwise
        // reuse.
        accelSpd = 3000f;
        // Falls from rest with 3000 units per second squared until y passes -510, then removes
        // itself.
        while (myTransform.localPosition.y > -510f)
        {
            yield return null;

            myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
            spd += accelSpd * Time.deltaTime;
        }

        Destroy(gameObject);
    }




	public void moveDown(int p_block)
    {
		StopAllCoroutines();

		if(myTransform == null){
			myTransform = transform;
		}

		// Target is the current y minus 120 per block, so y 240 with 2 blocks targets 0.
		StartCoroutine(moveToTarget(myTransform.localPosition.y + moveOneDis * p_block));
	}

    float moveDownInterval = 0;
    float moveLeftInterval = 0;
	public void moveDown(float p_accelSpd, float p_interval){
    
		moveDownInterval = p_interval;
		accelSpd = p_accelSpd;
		// moveCount must be set before this call; with zero nothing moves, though the delay and
		// acceleration are still stored.
		if(moveCount > 0)
            moveDown(moveCount);
	
		moveCount = 0;
	}

	float accelSpd = 0;
	IEnumerator moveToTarget(float p_targetY){
		
		yield return new WaitForSeconds(moveDownInterval);

		if(myTransform == null){
			myTransform = transform;
		}

		float spd = 0;
		// Speed grows each frame, so the last step usually overshoots; the position is snapped
		// back to the exact target afterwards.
		while(myTransform.localPosition.y > p_targetY){
			yield return null;
			
			myTransform.localPosition += Vector3.down * spd * Time.deltaTime;
			spd += accelSpd * Time.deltaTime;
		}
		CandyBreakSlotManager.sndPlayer.playSound(2);
		myTransform.localPosition = new Vector3(myTransform.localPosition.x, p_targetY, myTransform.localPosition.z);
		symbolAni.Play();
	}


	public void moveLeft(int p_block)
    {

		StopAllCoroutines();

		if(myTransform == null){
			myTransform = transform;
		}

		// Target is the current x minus 145 per block.
		StartCoroutine(moveToTargetLeft(myTransform.localPosition.x + -oneXDis * p_block));
	}
	public void moveLeft(float p_accelSpd, float p_interval)
    {
		
		moveLeftInterval = p_interval;
		accelSpd = p_accelSpd;

		if(moveCount > 0)
            moveLeft(moveCount);

		moveCount = 0;
        
	}

	IEnumerator moveToTargetLeft(float p_targetX){
		
		yield return new WaitForSeconds(moveLeftInterval);

		if(myTransform == null){
			myTransform = transform;
		}
		
		float spd = 0;
		while(myTransform.localPosition.x > p_targetX){
			yield return null;
			
			myTransform.localPosition += Vector3.left * spd * Time.deltaTime;
			spd += accelSpd * Time.deltaTime;
		}

		CandyBreakSlotManager.sndPlayer.playSound(2);
		myTransform.localPosition = new Vector3(p_targetX, myTransform.localPosition.y, myTransform.localPosition.z);
		symbolAni.Play();
	}



    public void ShowShaking()
    {
        // Started by name so StopShaking can stop it by the same name.
        StartCoroutine("Shaking");
    }

    /// <summary>
    /// Pulses scale between 0.9 and 1.1 in steps of 0.01 per frame, without end, and leaves the
    /// scale wherever it was when stopped.
    /// </summary>
    IEnumerator Shaking()
    {
        myTransform.localScale = Vector3.one;

        while (true)
        {
            while (myTransform.localScale.x > 0.9f)
            {
                myTransform.localScale = new Vector3(myTransform.localScale.x - 0.01f, myTransform.localScale.y - 0.01f, myTransform.localScale.z - 0.01f);
                yield return 0;
            }
            while (myTransform.localScale.x < 1.1f)
            {
                myTransform.localScale = new Vector3(myTransform.localScale.x + 0.01f, myTransform.localScale.y + 0.01f, myTransform.localScale.z + 0.01f);
                yield return 0;
            }
        }
    }
    public void StopShaking()
    {
        StopCoroutine("Shaking");
    }
}
