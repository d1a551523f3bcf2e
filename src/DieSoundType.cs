/*
 * Tells apart the sound cue for selecting a die and for deselecting one.
 */
using UnityEngine;

public enum DieSoundType
{
    Selected,
    Unselected
}
