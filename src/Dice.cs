/*
 * Drives one physics die through a throw. dicePop resets it to the pose cached in Start and
 * launches it with a power-based upward speed and random spin. Each later hit on the object named
 * "bottom" relaunches it through diceUp2, with upPow shrinking until it goes negative. Hits on
 * anything else scale its velocity by dirPow, clamped to ±4.5 per axis. Once the die lies on
 * "bottom" moving slower than 0.2, it tells diceManager, which calls diceStop on every die to
 * freeze it in the orientation chosen by diceNum.
 */
using System.Collections;
using UnityEngine;

public class Dice : MonoBehaviour
{

    private Rigidbody myRigidBody;
    private Transform myTransform;

    private Vector3 firstPos;
    private Vector3 firstRot;

    private N_SoundPlayer sndPlayer;

    /// <summary>
    /// Chooses the orientation diceStop applies; only 1 to 6 have a branch, and any other value
    /// leaves the rotation as it was.
    /// </summary>
    public int diceNum = 1;

    /// <summary>
    /// Vertical speed of the next bounce off "bottom"; diceUp2 stops relaunching once this is below
    /// zero.
    /// </summary>
    private float upPow = 5f;
    private float dirPow = 5f;

    /// <summary>
    /// Set by dicePop and cleared by diceStop, so a second diceStop before the next pop does
    /// nothing and diceUp2 cannot relaunch a stopped die.
    /// </summary>
    private bool isDicePopped = false;
    /// <summary>
    /// While true, OnCollisionStay skips rest detection; it turns false 0.2 s after dicePop and
    /// true again once rest is reported.
    /// </summary>
    private bool isDiceStopped = true;

    private float lowerPower = 0f;

    public DiceGageBtManager diceManager;

    void OnEnable()
    {
        isDiceStopped = true;
    }

    private void Awake() {
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
    }

    private void Start()
    {
        myRigidBody = GetComponent<Rigidbody>();
        myTransform = this.transform;

        // The pose is cached once here and restored by initDice on every pop, so dicePop must not
        // run before Start.
        firstPos = myTransform.localPosition;
        firstRot = myTransform.localEulerAngles;
    }

    private void Update()
    {
        // Space relaunches from the current spot without initDice and with fixed powers;
        // lowerPower keeps its value from the last dicePop, or 0 before any.
        if (Input.GetKeyDown("space"))
        {
            isDiceStopped = false;
            isDicePopped = true;

            bottomStayTime = 0f;
            // 차는 힘(임시)
            upPow = 4f;
            // 횟수에 차감되는 힘(임시)
            dirPow = 2.5f;
            diceUp2();

        }
    }

    private void diceUp()
    {
        float y = Random.Range(1f, 5f);
        float x = Random.Range(-3f, 3f);
        float z = Random.Range(-3f, 3f);

        GetComponent<Rigidbody>().velocity = new Vector3(x, y, z);
        uppedTime = 0f;
    }

    private void diceUp2()
    {
        if ( upPow < 0f )
            return;
		if (!isDicePopped)
			return;
        // Example: upPow 3.25 with lowerPower 0.325 gives an upward speed of 2.925; the cut comes
        // before the launch, so even the first bounce is lower than the pop.
        upPow -= lowerPower;

        float x = Random.Range(-1f, 1f);
        float z = Random.Range(-1f, 1f);

        GetComponent<Rigidbody>().velocity = new Vector3(x, upPow, z);
        uppedTime = 0f;

        // Each axis gets a random whole number from 1000 to 9999; Unity caps the result at the
        // body's maxAngularVelocity.
        myRigidBody.angularVelocity = new Vector3( Random.Range(1000, 10000), Random.Range(1000, 10000), Random.Range(1000, 10000));
    }

    IEnumerator intervalAngular()
    {
        while (true)
        {
            yield return 0;
            myRigidBody.angularVelocity = Vector3.forward * 10000f;
        }
    }

    /// <summary>
    /// Example: p_pow 0.5 gives p = 3.25 and lowerPower 0.325; each bottom hit then costs 0.375 in
    /// all (with the 0.05 in OnCollisionEnter), so about nine relaunches happen before upPow goes
    /// negative.
    /// </summary>
    public void dicePop(float p_pow)
    {
        isDicePopped = true;
        initDice();

        // Reads upPow from the previous throw, because upPow is overwritten just below.
        dirPow = upPow / 2f;

        float p = p_pow * 1.5f + 2.5f;
        upPow = p;
        lowerPower = upPow / 10f;
        if (lowerPower == 0)
            lowerPower = 0.05f;

        float x = Random.Range(-0.7f, 0.7f);
        float z = Random.Range(-0.7f, 0.7f);

        myRigidBody.velocity = new Vector3(x, p, z);

        myRigidBody.angularVelocity = new Vector3( Random.Range(1000, 10000), Random.Range(1000, 10000), Random.Range(1000, 10000));

        // Rest detection waits 0.2 s so the die, still touching "bottom" at launch, is not
        // reported as stopped at once.
        StartCoroutine(diceStopValueInterval());
    }

    IEnumerator diceStopValueInterval()
    {
        yield return new WaitForSeconds(0.2f);
        isDiceStopped = false;
    }

    float uppedTime = 0;
    float bottomStayTime = 0f;

    private void initDice()
    {
        bottomStayTime = 0f;
        myRigidBody.freezeRotation = false;
        myTransform.localPosition = firstPos;
        myTransform.localEulerAngles = firstRot;
    }

    void OnCollisionEnter(Collision collision)
    {
		// Sounds and bounce behaviour depend on the exact GameObject names of the colliders hit.
		if (collision.gameObject.name == "bottom")
			sndPlayer.playSound( (int)SicboSoundNames.fx_hitBottom );
		else if (collision.gameObject.name == "Dice")
			sndPlayer.playSound( (int)SicboSoundNames.fx_hitdice );
		else if (collision.gameObject.name == "wall")
			sndPlayer.playSound( (int)SicboSoundNames.fx_hitwall );

        if (collision.gameObject.name == "bottom")
        {
            bottomStayTime = 0f;
            diceUp2();
        }
        else
        {
            // Example: velocity (3, -2, 1) with dirPow 2 becomes (6, -4, 2), then is clamped to
            // (4.5, -4, 2); once dirPow is zero or less the velocity is left alone.
            if (dirPow > upPow)
            {
                dirPow = upPow;
            }
            if (dirPow > 0f)
            {
                float clampValue = 4.5f;
                myRigidBody.velocity *= dirPow;
                myRigidBody.velocity = new Vector3(Mathf.Clamp(myRigidBody.velocity.x, -clampValue, clampValue),
                  Mathf.Clamp(myRigidBody.velocity.y, -clampValue, clampValue), Mathf.Clamp(myRigidBody.velocity.z, -clampValue, clampValue));
            }

            dirPow -= lowerPower;
        }

        // Every collision of any kind lowers upPow by 0.05, on top of the lowerPower taken in
        // diceUp2.
        upPow -= 0.05f;

    }

    void OnCollisionStay(Collision collision)
    {
        // Reports only once per throw, since setting isDiceStopped keeps later calls from reaching
        // diceManager.
        if (isDiceStopped)
            return;

        if (collision.gameObject.name == "bottom")
        {
            if (myRigidBody.velocity.magnitude < 0.2f)
            {
                diceManager.showDiceLightAni();
                isDiceStopped = true;
            }
        }
    }

    public void diceStop()
    {

      if ( !isDicePopped )
        return;

      isDicePopped = false;

        myRigidBody.velocity = Vector3.zero;

        myRigidBody.freezeRotation = true;
        // The local height is pinned to a fixed value so every die rests at the same level
        // whatever its last bounce.
        myTransform.localPosition = new Vector3( myTransform.localPosition.x, 0.2130889f, myTransform.localPosition.z );

        // Each branch aims the die with LookAt using its own forward and up vectors, then twists
        // it by a random whole 0 to 359 degrees about the given axis in local space.
        if ( diceNum == 1 ) {
            myTransform.LookAt( myTransform.position + Vector3.forward * 10f, Vector3.up );
            myTransform.Rotate( Vector3.up * Random.Range( 0, 360 ) );
        } else if ( diceNum == 2 ) {
            myTransform.LookAt( myTransform.position + Vector3.forward * 10f, Vector3.left );
            myTransform.Rotate( Vector3.left * Random.Range( 0, 360 ) );
        } else if ( diceNum == 3 ) {
            myTransform.LookAt( myTransform.position + Vector3.up * 10f, Vector3.up );
            myTransform.Rotate( Vector3.forward * Random.Range( 0, 360 ) );
        } else if ( diceNum == 4 ) {
            myTransform.LookAt( myTransform.position + Vector3.down * 10f, Vector3.down );
            myTransform.Rotate( Vector3.forward * Random.Range( 0, 360 ) );
        } else if ( diceNum == 5 ) {
            myTransform.LookAt( myTransform.position + Vector3.forward * 10f, Vector3.right );
            myTransform.Rotate( Vector3.right * Random.Range( 0, 360 ) );
        } else if ( diceNum == 6 ) {
            myTransform.LookAt( myTransform.position + Vector3.forward * 10f, Vector3.down );
            myTransform.Rotate( Vector3.down * Random.Range( 0, 360 ) );
        }
    }
}
