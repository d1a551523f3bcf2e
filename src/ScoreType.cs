/*
 * Marks whether a score is only potential or actually counted.
 */
using UnityEngine;
using TMPro;

public enum ScoreType
{
    Potential,
    Actual
}
