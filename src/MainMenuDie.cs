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
        float drift = UnityEngine.Random.Range(-1f, 1f) * 0.5f;
        // The same drift feeds x and z, so it is always diagonal; drift = 0.5 gives a velocity
        // change of (2.5, 5, 2.5).
        Vector3 hopVector = Vector3.up + Vector3.right * drift + Vector3.forward * drift;
        rb.AddForce(hopVector * 5f, ForceMode.VelocityChange);
        rb.AddTorque(UnityEngine.Random.insideUnitSphere * 2f, ForceMode.VelocityChange);

        // play sound
        int clipIndex = UnityEngine.Random.Range(0, sounds.Length);
        GameController.main.audioSource.PlayOneShot(sounds[clipIndex]);
    }
}
