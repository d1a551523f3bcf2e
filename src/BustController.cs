/*
 * Throws a physics object with a sound, then puts it back where it started. Start records the
 * starting position and rotation, so it must run before Throw or Reset. Throw uses the object's
 * Rigidbody and GameController's audio source. Reset makes the body kinematic again so it stays
 * put until the next throw.
 */
using UnityEngine;

public class BustController : MonoBehaviour
{
    public Vector3 throwForce;
    public AudioClip throwClip;

    [System.NonSerialized]
    public Vector3 iPosition;
    [System.NonSerialized]
    public Quaternion iRotation;

    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        iPosition = transform.position;
        iRotation = transform.rotation;
    }

    public void Throw()
    {
        // The pose is restored before forces are applied, so every throw starts from the same
        // spot.
        transform.position = iPosition;
        transform.rotation = iRotation;
        // Forces act only on a non-kinematic body.
        rb.isKinematic = false;
        rb.AddForce(throwForce, ForceMode.VelocityChange);
        // Adds a random spin of at most unit magnitude, so throws differ from one another.
        rb.AddTorque(Random.insideUnitSphere, ForceMode.VelocityChange);
        GameController.main.audioSource.PlayOneShot(throwClip);
    }

    public void Reset()
    {
        rb.isKinematic = true;
        transform.position = iPosition;
        transform.rotation = iRotation;
    }
}
