/*
 * Names the styles a computer opponent can take and its two possible moves.
 */
using UnityEngine;

public enum AIBehavior
{
    Risky,
    Safe
}

public enum AIPlayerAction
{
    Roll,
    Pass
}
