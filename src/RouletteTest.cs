/*
 * Runs a ticket-priced prize wheel. A click lowers the shown ticket count and messages the lobby,
 * and a reply handed to ReceiveData as a string array decides what happens next. On code 00,
 * RotateRoulette spins the wheel's Rigidbody2D from a random start angle inside the prize's range,
 * then restarts itself each second until the wheel is still. Once still, any angle outside the
 * prize's band is corrected by RotateRevision in 0.1-degree steps, the button is re-enabled, the
 * prize is shown and the parent's SetDaily ticket label takes the reply's count. The coroutines
 * are started by name so they can be restarted and stopped by name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Ticket fortune wheel: a click uses one ticket and asks the lobby for a result; the wheel spins
/// to that result's segment by physics and is then nudged.
/// </summary>
public class RouletteTest : MonoBehaviour {

    public UnityEngine.GameObject goLobby;
    public UnityEngine.GameObject goWheel;
    public TweenRotation trRotate;
    /// <summary>
    /// Set by OnClick and cleared on the first RotateRoulette pass, so only that pass spins the
    /// wheel and later polling passes skip it.
    /// </summary>
    public bool bRotate;
    public UILabel labelTicket;
    public float fTime;
    public float fAccureTime;

    public GameObject goCloseBtn;

    protected int iRandom;

    private UIImageButton myButton;
    /// <summary>
    /// Last reply from ReceiveData; a finished spin reads fields 0, 1, 2 and 6, so it must hold at
    /// least seven entries.
    /// </summary>
    string[] _daily;
    public float iTest;

    public Vector3 vcRotate = Vector3.zero;
    public float fSpeed = 30f;
    public bool bChange = true;

    /// <summary>
    /// Step size for the end nudge, kept negative: a negative correction steps by it as is, and a
    /// positive one steps by its negation.
    /// </summary>
    private float fRevision = -0.1f;

    // Use this for initialization
    void Start()
    {
        myButton = gameObject.GetComponent<UIImageButton>();
    }

    void OnClick()
    {
        // Stays set if the reply is not 00, and the next click sets it again anyway.
        bRotate = true;
        fSpeed = 1000f;
        // The integer overload excludes the upper bound, so this is always 0.
        iRandom = UnityEngine.Random.Range(0, 1);
        // DontRequireReceiver means a lobby with no CheckFotune method raises no error.
        goLobby.SendMessage("CheckFotune", SendMessageOptions.DontRequireReceiver);

        // The ticket label must hold an integer; it is lowered locally before the server answers.
        int iTicket = int.Parse(labelTicket.text);
        iTicket = iTicket - 1;
        // Example: a label of 5 shows 4 until a finished spin copies field 6 over the parent's
        // SetDaily label.
        labelTicket.text = iTicket.ToString();

        goWheel.transform.Rotate(new Vector3(0.0f, 0.0f, 0.0f));
        // Starting from a zero angle lets the random start angle added later land exactly inside
        // the prize's range.
        goWheel.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Field 3 is the result code, 2 the prize slot, 0 and 1 the prize text and 6 the new ticket
    /// count; only "00" spins, and unknown codes do nothing.
    /// </summary>
    public void ReceiveData(string[] daily)
    {
        _daily = new string[daily.Length];
        // A copy is kept because RotateRoulette reads it across several frames after this call
        // returns.
        _daily = (string[])daily.Clone();
        switch (_daily[3])
        {
            case "00":
                // The button stays disabled until the wheel has stopped, so a second click can't
                // start a spin mid-turn.
                myButton.isEnabled = false;
                // Started by name so the self-restart and StopCoroutine("RotateRoulette") refer to
                // the same routine.
                StartCoroutine("RotateRoulette");
                break;

            case "11":
                {
                    PopupManager.Instance.CreatePopup_Ok("Chip Update Error", null, false);
                }
                break;

            case "12":
                {
                    PopupManager.Instance.CreatePopup_Ok("Ticket Error", null, false);
                }
                break;

            case "13":
                {
                    PopupManager.Instance.CreatePopup_Ok("Fotune Ticket shortage", null, false);
                }
                break;

            case "31":
                {
                    PopupManager.Instance.CreatePopup_Ok("DB Proccess Error", null, false);
                }
                break;

            case "41":
                {
                    PopupManager.Instance.CreatePopup_Ok("Error", null, false);
                }
                break;

            case "90":
                {
                    PopupManager.Instance.CreatePopup_Ok("Error", null, false);
                }
                break;

            case "98":
                {
                    PopupManager.Instance.CreatePopup_Ok("DB Error", null, false);
                }
                break;
        }
    }

    /// <summary>
    /// Spins once with a random start angle inside the prize's range, then polls every second until
    /// the rigidbody stops turning.
    /// </summary>
    private IEnumerator RotateRoulette()
    {
        yield return new WaitForSeconds(0.01f);

        if (bRotate)
        {
            // Cleared at once so the instances that restart to poll the wheel do not spin it
            // again.
            bRotate = false;
            float fRandom = 0;
            

            int _i1 = 0;
            int _i2 = 0;

            // Each prize maps to an angle range about 45 degrees wide on the wheel; an unknown
            // slot leaves the range 0 to 0.
            switch (_daily[2])
            {
                case "1":
                    {

                        _i1 = 21;
                        _i2 = 66;
                        Debug.Log("181818181818181818181818181818181818181818 : 100 chip");
                    }
                    break;

                case "2":
                    {
                        _i1 = 111;
                        _i2 = 156;
                        Debug.Log("181818181818181818181818181818181818181818 : 500 chip");
                    }
                    break;

                case "3":
                    {
                        _i1 = 201;
                        _i2 = 245;
                        Debug.Log("181818181818181818181818181818181818181818 : 1000 chip");
                    }
                    break;

                case "4":
                    {
                        _i1 = 66;
                        _i2 = 111;
                        Debug.Log("181818181818181818181818181818181818181818 : 2000 chip");
                    }
                    break;

                case "5":
                    {
                        _i1 = 245;
                        _i2 = 290;
                        Debug.Log("181818181818181818181818181818181818181818 : 5000 chip");
                    }
                    break;

                case "6":
                    {
                        _i1 = 156;
                        _i2 = 201;
                        Debug.Log("181818181818181818181818181818181818181818 : 10000 chip");
                    }
                    break;
                
                case "7":
                    {
                        _i1 = 336;
                        _i2 = 381;
                        Debug.Log("181818181818181818181818181818181818181818 : 100000 chip");
                    }
                    break;

                case "8":
                    {
                        _i1 = 290;
                        _i2 = 335;
                        Debug.Log("181818181818181818181818181818181818181818 : Fotune Ticket");
                    }
                    break;
            }

            // The int overload excludes _i2, so slot 1 yields 21 to 65, which becomes 21.5 to 65.5
            // below. An unknown slot yields 0, giving a start of 0.5.
            fRandom = UnityEngine.Random.Range(_i1, _i2);
            // The half degree keeps the start angle off the whole-degree segment edges.
            fRandom = fRandom + 0.5f;

            goWheel.transform.Rotate(new Vector3(0.0f, 0.0f, fRandom));
            // Negative torque turns the body clockwise, lowering z, so the resting angle comes
            // from physics rather than from the start angle.
            goWheel.transform.GetComponent<Rigidbody2D>().AddTorque(-16050f);
        }

        yield return new WaitForSeconds(1f);

        float fAngle=0;

        // Runs only when angular velocity is exactly zero; until then the coroutine restarts
        // itself.
        if(goWheel.GetComponent<Rigidbody2D>().angularVelocity == 0f)
        {
            // Each case pulls a stopped angle back to the edge of a band close to its start range.
            // An angle already inside leaves fAngle at 0, which makes the nudge do nothing.
            switch(_daily[2])
            {
                case "1":
                    {
                        // Example: stopping at z 10 gives fAngle 12.5, turning the wheel up to
                        // 22.5; stopping at 70 gives -4.5, turning it down to 65.5.
                        if(goWheel.transform.eulerAngles.z <= 22.5f)
                        {
                            fAngle = 22.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if(goWheel.transform.eulerAngles.z >= 65.5f)
                        {
                            fAngle = 65.5f - goWheel.transform.eulerAngles.z;
                        }
                        // yield return waits only for the first RotateRevision step, since each
                        // step starts the next as a new coroutine. The code after this switch
                        // therefore runs while the nudge is still turning the wheel.
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "2":
                    {
                        if (goWheel.transform.eulerAngles.z <= 112.5f)
                        {
                            fAngle = 112.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if (goWheel.transform.eulerAngles.z >= 155.5f)
                        {
                            fAngle = 155.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "3":
                    {
                        if (goWheel.transform.eulerAngles.z <= 202.5f)
                        {
                            fAngle = 202.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if (goWheel.transform.eulerAngles.z >= 244f)
                        {
                            fAngle = 244.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "4":
                    {
                        if (goWheel.transform.eulerAngles.z<= 67.5f)
                        {
                            fAngle = 67.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if(goWheel.transform.eulerAngles.z >= 110.5f)
                        {
                            fAngle = 110.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "5":
                    {
                        if (goWheel.transform.eulerAngles.z <= 246.5f)
                        {
                            fAngle = 246.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if (goWheel.transform.eulerAngles.z >= 289.5f)
                        {
                            fAngle = 289.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "6":
                    {
                        if (goWheel.transform.eulerAngles.z <= 157.5f)
                        {
                            fAngle = 157.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if (goWheel.transform.eulerAngles.z >= 200.5f)
                        {
                            fAngle = 200.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "7":
                    {
                        // This prize's range runs past 360, so an angle in the first half turn is
                        // read one turn on.
                        float fWheel = goWheel.transform.eulerAngles.z < 180f ? goWheel.transform.eulerAngles.z + 360f : goWheel.transform.eulerAngles.z;
                        // Example: z 10 reads as 370, inside 337.5 to 380.5, so there is no nudge;
                        // z 300 stays 300 and gives fAngle 37.5.
                        if (fWheel <= 337.5f)
                        {
                            fAngle = 337.5f - fWheel;
                        }
                        else if (fWheel >= 380.5f)
                        {
                            fAngle = 380.5f - fWheel;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;

                case "8":
                    {
                        if (goWheel.transform.eulerAngles.z <= 291.5f)
                        {
                            fAngle = 291.5f - goWheel.transform.eulerAngles.z;
                        }
                        else if (goWheel.transform.eulerAngles.z >= 334.5f)
                        {
                            fAngle = 334.5f - goWheel.transform.eulerAngles.z;
                        }
                        yield return StartCoroutine("RotateRevision", fAngle);
                    }
                    break;
            }

            // Re-enables the button and reports the prize, then copies the new ticket count to the
            // parent's SetDaily label.
            myButton.isEnabled = true;

            iTest = 0f;

            // Stops RotateRoulette instances started by name on this behaviour; this instance has
            // no yield left and ends on its own.
            StopCoroutine("RotateRoulette");
            // Fields 1 and 0 are joined with a space ahead of the fixed text.
            PopupManager.Instance.CreatePopup_Ok(_daily[1] + " " + _daily[0] + " 을 획득 하였습니다.", null, false);
            // The parent must carry a SetDaily component; field 6 replaces the count lowered
            // locally in OnClick.
            transform.parent.gameObject.GetComponent<SetDaily>().labelTicket.text = _daily[6];
            
        }
        else
        {
            // The fresh instance waits another second and checks again, and this one then ends, so
            // one poll runs at a time. bRotate is already false, so no new spin starts.
            StartCoroutine("RotateRoulette");
        }
    }

    /// <summary>
    /// Turns the wheel a step of fRevision's size toward the correction's sign while a whole step
    /// of the correction remains; each step takes the remainder toward zero, so a correction of -1
    /// or 1 takes about ten steps.
    /// </summary>
    private IEnumerator RotateRevision(float fRotate)
    {
        yield return new WaitForSeconds(0.01f);

        // With fRevision at -0.1, this holds while at least 0.1 degree of correction remains in
        // either direction. A 0 passed in for an angle inside the band goes straight to the else.
        if (fRotate <= fRevision || fRotate >= -fRevision)
        {
            // The step takes the correction's sign: 0.1 turns forward for a positive correction
            // and -0.1 turns back for a negative one.
            float fStep = fRotate < 0 ? fRevision : -fRevision;
            goWheel.transform.Rotate(new Vector3(0f, 0f, fStep));
            // Example: 0.35 leaves 0.25, then 0.15, then 0.05, which fails the test, so three 0.1
            // turns are applied.
            fRotate = fRotate - fStep;
            // Not yielded, so this instance ends here and the next step runs as its own coroutine
            // after its 0.01-second wait.
            StartCoroutine("RotateRevision", fRotate);

        }
        else
        {
            // Any remainder under 0.1 degree is left unapplied; stopping by name also ends any
            // other RotateRevision started by name.
            StopCoroutine("RotateRevision");
        }
    }
}
