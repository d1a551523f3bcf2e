/*
 * Tells the human player's side from the computer opponent's.
 */
public enum PlayerType
{
    Human,
    AI
}
