/*
 * Defines the motion phases a die moves through and whether a dice score counts the selected dice
 * or the potential ones.
 */
using UnityEngine;

public enum DieState
{
    Ready,      // default state: waiting to be rolled
    Moving,     // moving but not touching board
    TopRail,    // moving and touching board
    Active      // not moving or moving slowly, touching board
}

public enum DiceScoreType
{
    Selected,
    Potential
}
