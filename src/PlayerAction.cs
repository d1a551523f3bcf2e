/// <summary>
/// Turn states a player can be in, covering deciding, rolling, passing and busting.
/// </summary>
public enum PlayerAction
{
    Rolling,
    Thinking,
    WillPass,
    Pass,
    Bust,
    WillRoll
}
