/*
 * Names each action a menu or game button can trigger, from starting a game to toggling volume.
 */
using UnityEngine;

public enum ButtonAction
{
    QuickGame,
    CustomGame,
    ShowStats,
    HideStats,
    ShowRules,
    HideRules,
    Roll,
    Pass,
    Quit,
    PlayAgain,
    Reddit,
    Twitter,
    Debug,
    ToggleVolume
}
