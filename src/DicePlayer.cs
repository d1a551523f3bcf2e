/*
 * Holds one player's turn state: the six dice indexed 0 to 5 in roll, selected and locked, plus
 * selected, round and total points. A roll goes NewTurnRoll or DoRoll, then DiceGroup.RollDice,
 * then back to ReportDiceRoll. ReportDiceRoll either busts, lets the AI choose, or waits for
 * ToggleDieSelection calls, and the turn continues with DoRoll again or DoPass. Both coroutines
 * bank points, slide the chosen dice to the top rail, lock them and wait for movement to stop.
 * They report each stage to GameController.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[Serializable]
public class DicePlayer : MonoBehaviour
{
    public int[] roll = new int[6];
    public bool[] selected = new bool[6];
    public bool[] locked = new bool[6];

    public PlayerType playerType;
    public bool aiPlayer;
    public DiceGroup diceGroup;
    public BoardText boardText;
    public BustController bustPlank;
    public Transform topRailPlacementTransform;

    // Dice rolling and scoring state
    public ScoreResult lastScoreResult;
    public PlayerAction lastPlayerAction;
    public int totalPoints;
    public int roundPoints;
    public int selectedPoints;

    // TopRail Positioning
    Vector3 defaultTopRailStartPosition = Vector3.zero;
    Vector3 groupOffset = new Vector3(2f, 0, 0);
    Vector3 additionalOffset = new Vector3(1f, 0, 0);

    [Header("Sounds")]
    public AudioClip[] pickupClips;

    /*****************
     * Interactivity *
     *****************/
    public void UpdateScoresFromPlayer()
    {
        if (boardText != null) {
            boardText.UpdateText(this);
        }
    }

    public void ToggleDieSelection(int index)
    {
        // Locked dice were banked on earlier rolls and cannot be toggled.
        if (locked[index]) return;
        selected[index] = !selected[index];
        UpdateHeldDiceScore();
        diceGroup.diceObjects[index].outline.enabled = selected[index];
        GameController.main.ReportPlayerAction(PlayerAction.Thinking, ValidSelection());

        if (playerType == PlayerType.Human) diceGroup.diceObjects[index].PlaySelectedSound(selected[index]);
    }

    /// <summary>
    /// Actual scoring gives 0 if any selected die does not score, so a stray non-scoring die voids
    /// the whole selection.
    /// </summary>
    public void UpdateHeldDiceScore() {
        selectedPoints = DiceUtils.GetDiceSetScore(SelectedDiceSet(), ScoreType.Actual).points;
    }

    public void ResetAll() {
        ResetFlags();

        roll = new int[6];
        totalPoints = 0;
        roundPoints = 0;
        selectedPoints = 0;
        diceGroup.ResetDicePositions(DiceSet.All());
        bustPlank.Reset();
    }

    /// <summary>
    /// Clears selection and locks for all six dice, and returns the rail placement point to where
    /// it was on the first call. A stored zero means no position has been captured yet.
    /// </summary>
    void ResetFlags() {
        for (int i=0; i<6; i++) {
            selected[i] = false;
            locked[i] = false;
        }

        // Reset topRailPlacementTransform to its original position
        if (Vector3.zero.Equals(defaultTopRailStartPosition))
            defaultTopRailStartPosition = topRailPlacementTransform.position;
        topRailPlacementTransform.position = defaultTopRailStartPosition;
    }

    // Rolling
    public void NewTurnRoll() {
        ResetFlags();
        StartCoroutine(DoRoll());
    }

    public IEnumerator DoRoll()
    {
        GameController.main.ReportPlayerAction(PlayerAction.WillRoll);
        lastPlayerAction = PlayerAction.Rolling;

        // Score any previously selected dice
        ScoreToRound();

        // Check to see if going on a Full House
        bool fullHouse = true;
        // Hot dice: when every die is locked or selected, all six have scored. In that case
        // nothing moves to the rail, and ResetFlags below frees all six dice for the next roll.
        for (int i=0; i<6; i++) if (!locked[i] && !selected[i]) fullHouse = false;

        // Move held dice to top rail
        if (!fullHouse && lastScoreResult != null) MoveDiceToTopRail(lastScoreResult.scoringGroups);

        // Mark any remaining selected dice as locked
        SetSelectedToLocked();

        // Reset all dice if Full House
        if (fullHouse) ResetFlags();

        // The bust plank goes back to its iPosition and iRotation while the unlocked dice slide
        // off the table, and the roll waits for both.
        ObjectMover bustMover = new ObjectMover(bustPlank.gameObject, bustPlank.iPosition, bustPlank.iRotation);
        MoveDiceOffTable(UnlockedDiceSet());

        yield return new WaitWhile(() => {
            bool movingD = DiceBeingMoved();
            bool movingB = bustMover.Moving();
            return movingD || movingB;
        });

        // Roll all unlocked dice
        DiceSet rollingDiceSet = new DiceSet();
        // Every unlocked die is rerolled. roll[i] still holds the die's previous value, which
        // DiceGroup overwrites once the dice settle.
        for (int i=0; i<6; i++) {
            if (!locked[i]) rollingDiceSet.dice.Add(new DieData(i, roll[i]));
        }
        diceGroup.RollDice(this, rollingDiceSet);

        GameController.main.ReportPlayerAction(PlayerAction.Rolling);
    }

    /// <summary>
    /// Banks the selected and round points into the total, then rails and locks the selected dice.
    /// WillPass is sent before waiting; Pass is sent only after the moving dice stop.
    /// </summary>
    public IEnumerator DoPass() {

        lastPlayerAction = PlayerAction.Pass;

        // Score
        ScoreToTotal();

        // Move held dice to top rail
        if (lastScoreResult != null) MoveDiceToTopRail(lastScoreResult.scoringGroups);

        // Mark selected as locked
        SetSelectedToLocked();

        GameController.main.ReportPlayerAction(PlayerAction.WillPass);

        yield return new WaitWhile(DiceBeingMoved);

        GameController.main.ReportPlayerAction(PlayerAction.Pass);
    }

    public void ReportDiceRoll(DiceSet rollResultDiceSet) {
        foreach (DieData d in rollResultDiceSet.dice) {
            // Only the rolled indices are updated; locked dice keep their earlier values.
            roll[d.index] = d.value;
        }
        lastScoreResult = DiceUtils.GetDiceSetScore(rollResultDiceSet, ScoreType.Potential);

        // Potential scoring ignores dice that cannot score. A roll of 2, 3, 4, 6, 6, 2 scores 0
        // and busts; with one 5 added instead of a 2 it would score 50.
        if (DiceUtils.GetDiceSetScore(rollResultDiceSet, ScoreType.Potential).points <= 0) {
            Bust();
        } else if (aiPlayer) {
            GameController.main.aiDicePlayer.Act(this);
            // The held score is recomputed after the AI has acted.
            selectedPoints = DiceUtils.GetDiceSetScore(SelectedDiceSet(), ScoreType.Actual).points;
        } else {
            GameController.main.ReportPlayerAction(PlayerAction.Thinking);
        }
    }

    /// <summary>
    /// Example: a lone selected 1 is valid at 100 points, but a 1 together with a 3 scores 0 and is
    /// not valid.
    /// </summary>
    bool ValidSelection() {
        bool anySelected = false;
        for (int i=0; i<6; i++) {
            if (selected[i]) anySelected = true;
        }
        return anySelected && selectedPoints > 0;
    }

    /// <summary>
    /// Only the round's points are lost; totalPoints stays.
    /// </summary>
    void Bust() {
        selectedPoints = 0;
        roundPoints = 0;
        GameController.main.ReportPlayerAction(PlayerAction.Bust);
    }

    void ScoreToRound() {
        roundPoints += selectedPoints;
        selectedPoints = 0;
    }

    /// <summary>
    /// Turns the selection into locks. Callers move dice to the rail first, because
    /// MoveDiceToTopRail only moves dice that are still marked selected.
    /// </summary>
    void SetSelectedToLocked() {
        for (int i=0; i<6; i++) {
            if (selected[i]) {
                selected[i] = false;
                locked[i] = true;
            }
        }
    }

    /// <summary>
    /// Selected points join the round first; then the whole round moves into the total and the
    /// round restarts at 0.
    /// </summary>
    void ScoreToTotal() {
        ScoreToRound();
        totalPoints += roundPoints;
        roundPoints = 0;
    }

    /*****************
     * Visual Effect *
     *****************/
    void MoveDiceToTopRail(List<DiceSet> diceSets) {
        foreach (DiceSet ds in diceSets) {
            bool shouldOffset = false;
            foreach (DieData d in ds.dice) {
                if (selected[d.index]) {
                    DiePhysicsHandler die = diceGroup.diceObjects[d.index];
                    StartCoroutine(die.Move(topRailPlacementTransform.position,
                                DiePhysicsHandler.DIE_ROTATIONS[die.dieValue-1].alignedQuaternion,
                                DieState.TopRail
                            ));
                    die.outline.enabled = false;
                    shouldOffset = true;
                    topRailPlacementTransform.Translate(groupOffset);
                }
            }
            if (shouldOffset) topRailPlacementTransform.Translate(additionalOffset);
        }
    }

    void MoveDiceOffTable(DiceSet diceSet) {
        foreach (DieData d in diceSet.dice) {
            DiePhysicsHandler die = diceGroup.diceObjects[d.index];
            // Dice already on the rail stay there.
            if (die.state == DieState.TopRail) continue;
            // Human dice slide 30 units toward negative z and the others toward positive z. They
            // end in the Ready state, not on the rail.
            float zTransform = die.playerType == PlayerType.Human ? -30f : 30f;
            StartCoroutine(die.Move(die.transform.position + new Vector3(0, 0, zTransform),
                die.transform.rotation,
                DieState.Ready
            ));
        }

        // Play Audio
        int pickupClipIndex = UnityEngine.Random.Range(0, pickupClips.Length);
        GameController.main.audioSource.PlayOneShot(pickupClips[pickupClipIndex]);
    }
    
    /*********
     * Utils *
     *********/
    bool DiceBeingMoved() {
        // Only dice in the last scored roll are checked. Before any roll has been scored, no die
        // counts as moving.
        if (lastScoreResult == null) return false;
        return lastScoreResult.diceSet.dice.Any(d => { return diceGroup.diceObjects[d.index].state == DieState.Moving; });
    }

    IEnumerator AnimateDiceToTopRail() {
        yield return null;
    }

    /// <summary>
    /// Pairs each selected index with its value from the latest roll.
    /// </summary>
    DiceSet SelectedDiceSet() {
        DiceSet outputDiceSet = new DiceSet();
        for (int i=0; i<6; i++) {
            if (selected[i]) {
                outputDiceSet.dice.Add(new DieData(i, roll[i]));
            }
        }
        return outputDiceSet;
    }

    /// <summary>
    /// Pairs each unlocked index with its value from the latest roll; DoRoll uses these both to
    /// slide dice off and to build the rolling set.
    /// </summary>
    DiceSet UnlockedDiceSet() {
        DiceSet outputDiceSet = new DiceSet();
        for (int i=0; i<6; i++) {
            if (!locked[i]) {
                outputDiceSet.dice.Add(new DieData(i, roll[i]));
            }
        }
        return outputDiceSet;
    }
}
