/*
 * Shows an interstitial ad only on every fifth call to ShowAd that happens while an ad is ready.
 * The countdown is kept in PlayerPrefs, so it carries over between sessions. Calls made while ads
 * are unavailable leave it unchanged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdsController
{
    static int gamesLeft = 4;

    public static bool CanShowAd()
    {
        // All three checks must pass, so ShowAd does nothing before initialization or on platforms
        // without ad support.
        return Advertisement.isInitialized && Advertisement.isSupported && Advertisement.IsReady();
    }

    public static void ShowAd()
    {
        if (CanShowAd())
        {
            // With nothing stored, the count starts at gamesLeft. Ready calls read 4, 3, 2, 1 and
            // 0 in turn, and only the fifth one shows an ad.
            int countdown = PlayerPrefs.GetInt("adGameCountdown", gamesLeft);
            if (countdown <= 0)
            {
                Advertisement.Show();
                // Stores gamesLeft again after showing, so the cycle repeats.
                PlayerPrefs.SetInt("adGameCountdown", gamesLeft);
                Debug.Log("gamesLeft reset to " + gamesLeft);
            }
            else
            {
                PlayerPrefs.SetInt("adGameCountdown", countdown - 1);
                Debug.Log("gamesLeft down to " + (countdown - 1));
            }
        }
    }

    public static bool IsShowing()
    {
        Debug.Log("IsShowing unity ads? " + Advertisement.isShowing);
        return Advertisement.isShowing;
    }
}
