/*
 * Shows one player's banked, round and selected points on the board.
 */
using UnityEngine;
using TMPro;

public class BoardText : MonoBehaviour
{
    public TextMeshPro text;

    public void UpdateText(DicePlayer player)
    {
        text.text = "total " + player.totalPoints + ", round " + player.roundPoints + ", selected " + player.selectedPoints;
    }
}
