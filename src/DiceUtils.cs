/*
 * Represents dice as index–value pairs and scores them. GetDiceSetScore counts dice per face
 * value, then adds points for single 1s and 5s and for three or more of a kind. It returns a
 * ScoreResult whose scoring groups tell DicePlayer which dice to move to the rail. Potential
 * scoring ignores dice that cannot score; Actual scoring gives 0 if any die cannot score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DieData
{
    public int index;
    public int value;

    // _dieIndex is the physical index on the DiceGroup
    public DieData(int _dieIndex) {
        index = _dieIndex;
        value = 0;
    }

    public DieData(int _dieIndex, int _dieValue) {
        index = _dieIndex;
        value = _dieValue;
    }
}

public class DiceSet {
    public List<DieData> dice = new List<DieData>();

    public DiceSet(){}

    /// <summary>
    /// Indices follow array positions, so All() yields dice 0 to 5, all with value 0.
    /// </summary>
    public DiceSet(int[] _roll) {
        for (int i=0; i<_roll.Length; i++) {
            dice.Add(new DieData(i, _roll[i]));
        }
    }

    public DiceSet(DieData[] _dice) {
        dice = _dice.ToList();
    }

    /// <summary>
    /// Keeps the given list rather than copying it; the DieData[] overload builds a new list.
    /// </summary>
    public DiceSet(List<DieData> _dice) {
        dice = _dice;
    }

    public static DiceSet All() {
        return new DiceSet(new int[6]);
    }

    /// <summary>
    /// The value is 0; ResetDicePositions and ThrowDie use only the index.
    /// </summary>
    public static DiceSet Single(int index) {
        return new DiceSet(new DieData[1] { new DieData(index) });
    }

    public override string ToString()
    {
        string output = string.Empty;
        foreach (DieData dd in dice) {
            output += dd.value.ToString() + " ";
        }
        return output;
    }
}

public class ScoreResult {
    public DiceSet diceSet;
    public int points;
    public List<DiceSet> scoringGroups;
    public DiceSet scoringDice;

    public ScoreResult(DiceSet _diceSet, int _points, List<DiceSet> _scoringGroups) {
        diceSet = _diceSet;
        points = _points;
        scoringGroups = _scoringGroups;

        // Flattens the groups into one set that shares the same DieData objects.
        scoringDice = new DiceSet();
        foreach (DiceSet set in _scoringGroups) {
            foreach (DieData d in set.dice) {
                scoringDice.dice.Add(d);
            }
        }
    }
}

public static class DiceUtils {
    public static ScoreResult GetDiceSetScore(DiceSet diceSet, ScoreType scoreType=ScoreType.Potential) {

        Dictionary<int, List<DieData>> countedDice = new Dictionary<int, List<DieData>>();

        foreach (DieData d in diceSet.dice) {
            if (!countedDice.ContainsKey(d.value)) {
                countedDice.Add(d.value, new List<DieData>());
            }
            countedDice[d.value].Add(d);
        }

        int points = 0;
        bool bust = false;
        List<DiceSet> scoringGroups = new List<DiceSet>();

        foreach (KeyValuePair<int, List<DieData>> dGroup in countedDice) {
            int diceValue = dGroup.Key;
            List<DieData> dieData = dGroup.Value;

            switch(diceValue)
            {
                case 1:
                    // One or two 1s score 100 each, as separate groups. Three or more score 1000,
                    // doubled for each die past three, so four give 2000 and six give 8000.
                    if (dieData.Count <= 2) {
                        points += 100*dieData.Count;
                        foreach(DieData d in dieData) {
                            scoringGroups.Add(new DiceSet(new DieData[1] { d }));
                        }
                    } else {
                        points += Doubler(1000, dieData.Count - 3);
                        scoringGroups.Add(new DiceSet(dieData));
                    }
                    break;
                case 5:
                    // Fives follow the ones at half the value: 50 each, 500 for three, 1000 for
                    // four.
                    if (dieData.Count <= 2) {
                        points += 50*dieData.Count;
                        foreach(DieData d in dieData) {
                            scoringGroups.Add(new DiceSet(new DieData[1] { d }));
                        }
                    } else {
                        points += Doubler(500, dieData.Count - 3);
                        scoringGroups.Add(new DiceSet(dieData));
                    }
                    break;
                default:
                    // Other faces need three or more: three 4s give 400 and four give 800.
                    if (dieData.Count >= 3) {
                        points += Doubler(100*diceValue, dieData.Count - 3);
                        scoringGroups.Add(new DiceSet(dieData));
                    } else if (scoreType == ScoreType.Actual && dieData.Count > 0) {
                        bust = true;
                    }
                    break;
            }
        }
        if (bust == true) points = 0;

        return new ScoreResult(diceSet, points, scoringGroups);
    }

    /// <summary>
    /// Doubles value once per doubling; a count of zero or less returns it unchanged.
    /// </summary>
    static int Doubler(int value, int doublings) {
        for (int i=doublings; i>0; i--) {
            value = value*2;
        }
        return value;
    }
}
