/*
 * Coroutines that record single-player results in PlayerPrefs. Each waits one frame, then reads
 * the counters, increments them and saves. A win increments both games played and games won; a
 * loss increments only games played. Keys that were never set read as 0.
 */
using System.Collections;
using UnityEngine;

public class CustomEventHandler : MonoBehaviour
{
    [System.NonSerialized]
    public static CustomEventHandler main;

    void Start()
    {
        if (main == null) main = this;
    }

    public IEnumerator GameWon()
    {
        yield return null;
        Debug.Log("Game Won");
        int gamesPlayed = PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, 0);
        int gamesWon = PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_WON, 0);
        PlayerPrefs.SetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, gamesPlayed+1);
        PlayerPrefs.SetInt(PlayerPrefKeys.SinglePlayer.GAMES_WON, gamesWon+1);
        PlayerPrefs.Save();
    }

    public IEnumerator GameLost()
    {
        yield return null;
        Debug.Log("Game Lost");
        int gamesPlayed = PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, 0);
        PlayerPrefs.SetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, gamesPlayed+1);
        PlayerPrefs.Save();
    }
}
