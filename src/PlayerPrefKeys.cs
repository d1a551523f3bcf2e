/// <summary>
/// PlayerPrefs keys for the single-player games-played and games-won counters.
/// </summary>
public class PlayerPrefKeys {
    public class SinglePlayer {
        public const string GAMES_PLAYED = "singlePlayer.gamesPlayed";
        public const string GAMES_WON = "singlePlayer.gamesWon";
    }
}
