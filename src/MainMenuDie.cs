/*
 * Makes the die hop on each Hop call with an instant upward kick, a diagonal drift and a random
 * spin, then plays one random clip.
 */
using System;
using UnityEngine;

public class MainMenuDie : MonoBehaviour {
    public AudioClip[] sounds;

    private Rigidbody rb;
    private void Start() {
        rb = GetComponent<Rigidbody>();
    }

    void OnMouseDown() {
        Hop();
    }

    public void Hop() {
        float h = UnityEngine.Random.Range(-1f, 1f) * 0.5f;
        // The same h feeds x and z, so the drift is always diagonal; h = 0.5 gives a velocity
        // change of (2.5, 5, 2.5).
        Vector3 v = Vector3.up + Vector3.right * h + Vector3.forward * h;
        rb.AddForce(v * 5f, ForceMode.VelocityChange);
        rb.AddTorque(UnityEngine.Random.insideUnitSphere * 2f, ForceMode.VelocityChange);

        // play sound
        int selSound = UnityEngine.Random.Range(0, sounds.Length);
        GameController.main.audioSource.PlayOneShot(sounds[selSound]);
    }
}
