/*
 * Computer opponents receive a player whose lastScoreResult holds the current roll. They select
 * scoring dice through ToggleDieSelection, then after a delay press Roll or Pass through
 * GameController's button handlers, just as a human would. DiceAIAlwaysPass keeps every scoring
 * die and passes. DiceAIBasic ranks the scoring groups and keeps groups until it either has enough
 * dice left to risk another roll or has to pass.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public abstract class DiceAI : MonoBehaviour
{
    public abstract void Act(DicePlayer player);
}

public class DiceAIAlwaysPass : DiceAI
{
    public override void Act(DicePlayer player)
    {
        foreach (var set in player.lastScoreResult.scoringGroups)
        {
            foreach (var die in set.dice)
            {
                player.ToggleDieSelection(die.index);
            }
        }
        StartCoroutine("Pass");
    }

    IEnumerator Pass()
    {
        // Waits before passing so the selection stays visible first.
        yield return new WaitForSeconds(1.5f * Time.timeScale);
        GameController.main.PassButtonClickHandler();
    }
}

public class DiceAIBasic : DiceAI
{
    public int[] roundPointGoals = new int[] { 500 };

    public override void Act(DicePlayer player)
    {
        var scoreResult = player.lastScoreResult;
        // When every die in the roll scores and banking would not win, all of them are kept and
        // rolled again.
        if (scoreResult.diceSet.dice.Count == scoreResult.scoringDice.dice.Count && !CouldWin(player, scoreResult))
        {
            SelectAllInSet(player, scoreResult.scoringDice);
            StartCoroutine("WaitToAct", AIPlayerAction.Roll);
            return;
        }
        // Each group is ranked by points per die plus its die count. For example, three dice worth
        // 300 give 100 + 3 = 103, while one die worth 100 gives 101, so the triple is taken first.
        // A three-die group whose first die shows 2 loses 20 from its rank.
        IEnumerator iScoringSets = scoreResult.scoringGroups
                .OrderByDescending(set =>
                {
                    var setScoreResult = DiceUtils.GetDiceSetScore(set, ScoreType.Potential);
                    var ptsPerDie = Mathf.CeilToInt(setScoreResult.points / set.dice.Count);
                    var value = ptsPerDie + set.dice.Count;
                    if (set.dice.Count == 3 && set.dice[0].value == 2)
                    {
                        value -= 20;
                    }
                    return value;
                })
                .GetEnumerator();

        var remainingDice = scoreResult.diceSet.dice.Count;
        // Groups are taken greedily in rank order. If 6 dice were rolled and the first group uses
        // 1 die, 5 remain, which is at least 3, so the AI rolls at once with only that group kept.
        // If no group triggers a roll, every scoring group ends up selected and the AI passes.
        while (iScoringSets.MoveNext())
        {
            var set = iScoringSets.Current as DiceSet;
            SelectAllInSet(player, set);
            remainingDice -= set.dice.Count;
            if (remainingDice >= RerollTolerance(player, scoreResult) && !CouldWin(player, scoreResult))
            {
                StartCoroutine("WaitToAct", AIPlayerAction.Roll);
                return;
            }
        }
        StartCoroutine("WaitToAct", AIPlayerAction.Pass);
    }

    /// <summary>
    /// Once the round total reaches a goal from roundPointGoals, the AI needs 4 dice left instead
    /// of 3 before rolling again.
    /// </summary>
    private int RerollTolerance(DicePlayer player, ScoreResult scoreResult)
    {
        var totalPoints = player.roundPoints + scoreResult.points;
        if (totalPoints >= roundPointGoals[Random.Range(0, roundPointGoals.Length)])
        {
            return 4;
        }
        return 3;
    }

    private bool CouldWin(DicePlayer player, ScoreResult scoreResult)
    {
        // Uses a strict comparison, so landing exactly on winningScore does not count. While this
        // is true, both roll branches are blocked and the AI passes.
        return player.totalPoints + player.roundPoints + scoreResult.points > GameController.main.winningScore;
    }

    private void SelectAllInSet(DicePlayer player, DiceSet diceSet)
    {
        foreach (var die in diceSet.dice)
        {
            player.ToggleDieSelection(die.index);
        }
    }

    IEnumerator WaitToAct(AIPlayerAction action)
    {
        yield return new WaitForSeconds(1f * Time.timeScale);
        if (action == AIPlayerAction.Roll)
        {
            GameController.main.RollButtonClickHandler();
        }
        else
        {
            GameController.main.PassButtonClickHandler();
        }
    }
}
