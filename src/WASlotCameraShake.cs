/*
 * Shakes three transforms while the component is enabled. OnEnable saves their local positions and
 * arms a shake. Update then jitters each transform independently inside a growing sphere until the
 * timer runs out. Both the timer's end and OnDisable put the transforms back, so enabling the
 * component is what starts a shake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WASlotCameraShake : MonoBehaviour {

    public Transform bottomUI;
    public Transform slotObj;

    public Transform gameBG;


    public float shake = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;

    private Vector3 bottomUIOriginPos;
    private Vector3 slotObjOriginPos;
    private Vector3 gameBGOriginPos;

    /// <summary>
    /// References left unset fall back to this object's own transform.
    /// </summary>
    void Awake()
    {
        if (bottomUI == null)
        {
            bottomUI = GetComponent(typeof(Transform)) as Transform;
        }

        if (slotObj == null)
        {
            slotObj = GetComponent(typeof(Transform)) as Transform;
        }

        if (gameBG == null)
        {
            gameBG = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Overrides the inspector values. With decreaseFactor at 1 the shake lasts about 3 s, and
        // the radius grows from 3.5 by 2 per second to about 9.5.
        shake = 3.0f;
        shakeAmount = 3.5f;
        decreaseFactor = 1.0f;

        bottomUIOriginPos = bottomUI.localPosition;
        slotObjOriginPos = slotObj.localPosition;
        gameBGOriginPos = gameBG.localPosition;
    }

    void OnDisable()
    {
        shake = 0f;

        bottomUI.localPosition = bottomUIOriginPos;
        slotObj.localPosition = slotObjOriginPos;
        gameBG.localPosition = gameBGOriginPos;
    }

    void Update()
    {
        if (shake > 0)
        {
            bottomUI.localPosition = bottomUIOriginPos + Random.insideUnitSphere * shakeAmount;
            slotObj.localPosition = slotObjOriginPos + Random.insideUnitSphere * shakeAmount;
            gameBG.localPosition = gameBGOriginPos + Random.insideUnitSphere * shakeAmount;

            shakeAmount += Time.deltaTime * 2;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Positions are restored on every frame after the shake ends.
            shake = 0f;

            bottomUI.localPosition = bottomUIOriginPos;
            slotObj.localPosition = slotObjOriginPos;
            gameBG.localPosition = gameBGOriginPos;
        }
    }

    void onShake()
    {

    }
}
