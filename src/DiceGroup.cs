/*
 * Spawns and throws one player's six physical dice, then reports the settled faces back to the
 * DicePlayer that asked for the roll. RollDice records the caller and the set, then throws each
 * listed die. Update waits until every die has slept long enough, and ReportFinishedRoll then
 * writes the face values into that same set. A throw reopens reporting and a reset closes it,
 * through the shared reportedDice flag and timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiceGroup : MonoBehaviour
{
    float[] degrees = new float[4] { 0, 90, 180, 270 };

    public PlayerType playerType;
    public GameObject diePrefab;
    public Vector3 throwVector;
    public Transform[] startPositions;
    public AudioClip[] audioClips;

    [System.NonSerialized]
    public DiePhysicsHandler[] diceObjects;
    DiceSet diceRolled;
    bool reportedDice;
    [System.NonSerialized]
    public DicePlayer callingDicePlayer;
    float timer;

    void Awake() {
        reportedDice = true;

        // Spawn Die Object
        diceObjects = new DiePhysicsHandler[6];
        // startPositions needs at least six entries. Each die starts kinematic, on the
        // out-of-bounds layer, tagged with its slot index.
        for (int i=0; i<6; i++) {
            GameObject dieObject = Instantiate(diePrefab, startPositions[i].position, Quaternion.identity);
            diceObjects[i] = dieObject.GetComponent<DiePhysicsHandler>();
            diceObjects[i].gameObject.layer = LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS);
            diceObjects[i].indexInGroup = i;
            diceObjects[i].diceGroup = this;
            diceObjects[i].playerType = playerType;
            diceObjects[i].Lock();
        }
    }

    void Update()
    {
        bool diceAsleep = true;
        for (int i=0; i<6; i++)
        {
            // All six dice are checked, not only the rolled ones. Nothing counts as settled until
            // 0.5 s of unscaled time has passed since the last throw.
            if (diceObjects[i].asleepForMinimum && timer >= 0.5f) {
                continue;
            } else {
                diceAsleep = false;
            }
        }

        if (reportedDice == false && diceAsleep == true && timer >= 0.5f)
        {
            ReportFinishedRoll();
        }

        timer += Time.unscaledDeltaTime;
    }

    // Called by DicePlayer
    public void RollDice(DicePlayer _callingDicePlayer, DiceSet rollingDiceSet) {
        diceRolled = rollingDiceSet;
        callingDicePlayer = _callingDicePlayer;

        foreach (DieData d in rollingDiceSet.dice) {
            ThrowDie(diceObjects[d.index]);
        }

        if (rollingDiceSet.dice.Count >= 3) {
            StartCoroutine(PlayRollAudio());
        }
    }

    public void ThrowDie(DiePhysicsHandler die) {
        timer = 0;
        // ResetDicePositions sets reportedDice to true, so it must run before the flag is cleared
        // below; otherwise the throw would never be reported.
        ResetDicePositions(DiceSet.Single(die.indexInGroup));
        reportedDice = false;

        die.Unlock();
        die.outline.enabled = false;
        die.state = DieState.Active;
        die.rb.AddForce(SlightRandomForce(throwVector), ForceMode.Impulse);
        die.rb.AddTorque(Random.insideUnitSphere*2, ForceMode.Impulse);
    }

    IEnumerator PlayRollAudio() {
        // WaitForSeconds counts scaled time, so multiplying by timeScale keeps the delay near 0.15
        // real seconds. At timeScale 2 it waits 0.3 scaled seconds.
        yield return new WaitForSeconds(0.15f*Time.timeScale);
        // Play roll sounds
        int clipIndex = Random.Range(0, audioClips.Length);
        GameController.main.audioSource.PlayOneShot(audioClips[clipIndex]);
    }

    public void ResetDicePositions(DiceSet diceSet) {
        foreach (DieData d in diceSet.dice) {
            DiePhysicsHandler die = diceObjects[d.index];
            die.Lock();
            die.state = DieState.Ready;
            die.gameObject.transform.position = startPositions[d.index].position;
            die.gameObject.transform.rotation = AlignedRandomRotation();
            die.gameObject.layer = LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS);
        }
        reportedDice = true;
    }

    Vector3 SlightRandomForce(Vector3 inputForce) {
        return new Vector3(inputForce.x+Random.Range(-1f,1f), inputForce.y+Random.Range(-1f,1f), inputForce.z+Random.Range(-1f,1f));
    }

    Quaternion AlignedRandomRotation()
    {
        // Each axis takes one of four quarter turns, giving 64 axis-aligned orientations.
        return Quaternion.Euler(degrees[Random.Range(0, degrees.Length)], degrees[Random.Range(0, degrees.Length)], degrees[Random.Range(0, degrees.Length)]);
    }

    void ReportFinishedRoll() {
        foreach (DieData d in diceRolled.dice) {
            // Values are written into the DieData objects of the set passed to RollDice, so the
            // caller gets its own set back filled in.
            d.value = diceObjects[d.index].dieValue;
        }
        reportedDice = true;
        callingDicePlayer.ReportDiceRoll(diceRolled);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(transform.position, transform.position + throwVector);
    }
}
