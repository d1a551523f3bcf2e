/*
 * Drives one physical die. When the rigidbody sleeps, it reads the face pointing up, and it nudges
 * dice that settle unreadable or raised. It rethrows dice that stay in motion too long outside the
 * play zone, and it switches the die's layer to track whether it is in bounds. DiceGroup reads
 * dieValue and asleepForMinimum to decide when a roll is done. DicePlayer uses Move to slide the
 * die off the table or onto the rail.
 */
using System.Collections;
using UnityEngine;

public class DieRotationData {
    public int value;
    public Vector3 alignedEulerAngles;
    public Quaternion alignedQuaternion;
    public Vector3 sensorDirection;

    public DieRotationData(int _value, Vector3 _alignedEulerAngles, Vector3 _sensorDirection) {
        value = _value;
        alignedEulerAngles = _alignedEulerAngles;
        alignedQuaternion = Quaternion.Euler(alignedEulerAngles);
        sensorDirection = _sensorDirection;
    }
}

public class DiePhysicsHandler : MonoBehaviour
{
    /// <summary>
    /// Entry i is for value i+1: the Euler angles that show that value, and the local direction
    /// that points up when it shows. MoveDiceToTopRail relies on this index order.
    /// </summary>
    public static DieRotationData[] DIE_ROTATIONS = { 
        new DieRotationData(1, new Vector3(270f, 0f, 270f), Vector3.forward),
        new DieRotationData(2, new Vector3(180f, 0f, 90f), Vector3.left),
        new DieRotationData(3, new Vector3(0f, 180f, 0f), Vector3.up),
        new DieRotationData(4, new Vector3(180f, 0f, 0f), Vector3.down),
        new DieRotationData(5, new Vector3(180f, 0f, 270f), Vector3.right),
        new DieRotationData(6, new Vector3(90f, 0f, 90f), Vector3.back),
    };

    bool reported;
    float awakeTimer;
    float sleepTimer;
    float sleepMinimum = 0.25f; //seconds
    
    [System.NonSerialized]
    public int indexInGroup;
    [System.NonSerialized]
    public int dieValue;
    [System.NonSerialized]
    public bool asleepForMinimum;
    [System.NonSerialized]
    public Rigidbody rb;
    [System.NonSerialized]
    public DiceGroup diceGroup;

    [Header("State")]
    public DieState state;
    public PlayerType playerType;
    public cakeslice.Outline outline;
    [Header("Sounds")]
    public AudioClip selected;
    public AudioClip unselected;
    public AudioClip[] hits;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        rb.Sleep();
    }

    void Update()
    {
        // The face is read once per sleep, with a 30-degree tolerance. Waking clears the flag, so
        // the next sleep reads it again.
        if (!reported && rb.IsSleeping())
        {
            dieValue = GetNumber(Vector3.up, 30f);
            reported = true;
        } else if (reported && !rb.IsSleeping())
        {
            reported = false;
        }

        if (rb.IsSleeping()) {
            // An unreadable face (-1) or a die resting above height 1 gets an upward impulse,
            // which wakes it for another read.
            if (dieValue == -1) {
                Nudge();
            }
            if (transform.position.y > 1) {
                Nudge();
            }
            awakeTimer = 0;
            sleepTimer += Time.unscaledDeltaTime;
        } else {
            // A die still moving after one second of unscaled time on the out-of-bounds layer is
            // rethrown through its group.
            if (awakeTimer >= 1f && this.gameObject.layer == LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS)) {
                awakeTimer = 0f;
                diceGroup.ThrowDie(this);
            }
            awakeTimer += Time.unscaledDeltaTime;
            sleepTimer = 0;
        }

        // DiceGroup treats the die as settled once it has slept for 0.25 s without waking.
        asleepForMinimum = sleepTimer >= sleepMinimum;
    }

    public void Lock()
    {
        rb.isKinematic = true;
    }

    public void Unlock()
    {
        rb.isKinematic = false;
    }

    /***********
    * MOVEMENT *
    ***********/

    public IEnumerator Move(Vector3 targetPosition, Quaternion targetRotation, DieState finishedState)
    {
        // The die stays kinematic afterward. It holds Moving until the ObjectMover finishes, and
        // DicePlayer polls for that before rolling or passing.
        Lock();
        state = DieState.Moving;

        ObjectMover dieMover = new ObjectMover(this.gameObject, targetPosition, targetRotation);

        yield return new WaitWhile(dieMover.Moving);

        state = finishedState;
    }

    void Nudge() {
        // The same random offset, between -0.5 and 0.5, goes to both x and z, and the whole vector
        // is scaled by 5. The push is therefore 5 up and at most 2.5 sideways on each axis.
        float rng = (Random.Range(-1f,1f))*0.5f;
        Vector3 nudgeVector = Vector3.up + (Vector3.right*rng) + (Vector3.forward*rng);
        rb.AddForce(nudgeVector*5, ForceMode.Impulse);
    }

    /***********
    * NUMERICS *
    ***********/

    int GetNumber(Vector3 referenceVectorUp, float epsilonDeg = 5f)
    {
        // World up is expressed in the die's local axes and compared with each sensor direction;
        // the closest one within epsilonDeg wins. Example: a die tilted 20 degrees off the 3
        // direction reads 3 at 30 degrees tolerance, but -1 at the default 5.
        Vector3 refInDie = transform.InverseTransformDirection(referenceVectorUp);

        float best = float.MaxValue;
        int idx = -1;

        for (int i = 0; i < DIE_ROTATIONS.Length; i++)
        {
            float angle = Vector3.Angle(refInDie, DIE_ROTATIONS[i].sensorDirection);
            if (angle <= epsilonDeg && angle < best)
            {
                best = angle;
                idx = i;
            }
        }

        return (idx >= 0) ? DIE_ROTATIONS[idx].value : -1;
    }

    /* Sounds */
    public void PlaySelectedSound(bool isSelected = true)
    {
        AudioClip sndToPlay = isSelected ? selected : unselected;
        GameController.main.audioSource.PlayOneShot(sndToPlay);
    }

    void OnMouseDown()
    {
        GameController.main.DieClickHandler(this);
    }

    void OnCollisionEnter(Collision collision)
    {
        float magnitude = collision.relativeVelocity.magnitude;
        // Impact speed maps to volume: 1 or less is silent, 5 or more is full, and 3 gives 0.5.
        float volume = Mathf.InverseLerp(1f, 5f, magnitude);
        int clipIndex = Random.Range(0, hits.Length);

        GameController.main.audioSource.PlayOneShot(hits[clipIndex], volume);
    }

    
    void OnTriggerEnter(Collider other) {
        if(other.gameObject.layer == LayerMask.NameToLayer(Constants.LAYERS.IN_BOUNDS)) {
            // Started by name so that OnTriggerExit can stop it by the same name; leaving the zone
            // also drops the die back to the out-of-bounds layer.
            StartCoroutine("FlagInBounds");
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer(Constants.LAYERS.IN_BOUNDS)) {
            StopCoroutine("FlagInBounds");
            this.gameObject.layer = LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS);
        }
    }

    IEnumerator FlagInBounds() {
        // A die must stay in the zone about half a second before it counts as in bounds; leaving
        // before then stops the flag.
        yield return new WaitForSeconds(0.5f*Time.timeScale);
        this.gameObject.layer = LayerMask.NameToLayer(Constants.LAYERS.DIE_IN_BOUNDS);
    }
}
