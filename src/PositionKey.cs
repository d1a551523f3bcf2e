/*
 * Keys that pick which screen layout, main menu or game board, a position applies to.
 */
using UnityEngine;

public enum PositionKey
{
    MainMenu,
    GameBoard
}
