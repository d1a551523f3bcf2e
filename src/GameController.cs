/*
 * Runs a game from the menu buttons to the game-over panel. ButtonClickHandler maps each
 * ButtonAction to a step; StartGame sets winningScore and the opponent, and NewGame resets both
 * players, waits for the camera and gives the human the first turn. Players report back through
 * ReportPlayerAction, which records their action and whether their selection is valid. CanAct
 * gates Roll and Pass on that state; a bust throws the player's plank and passes the turn after a
 * wait, and a pass either hands the turn over or ends the game.
 */
using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Starts and runs a game: handles every button, keeps whose turn it is and what that player is
/// doing, and ends the game once a player banks winningScore or more.
/// </summary>
public class GameController : MonoBehaviour
{
    [System.NonSerialized]
    public static GameController main;
    public AudioSource audioSource;
    public DicePlayer humanPlayer;
    public DicePlayer aiPlayer;

    [Header("Settings")]
    public int quickWinningScore;
    public int customWinningScore;
    public AIBehavior customAIBehavior;
    public float debugTimeScale;
    public string redditUrl;
    public string twitterUrl;

    [Header("Panels")]
    public GameObject mainMenuPanel;
    public GameObject gameOverPanel;
    public GameObject statsPanel;
    public GameObject rulesPanel;
    public TextMeshPro gameOverText;
    public TextMeshPro statsText;

    [System.NonSerialized]
    public int winningScore;
    [System.NonSerialized]
    public DiceAI aiDicePlayer;
    [System.NonSerialized]
    public DicePlayer currentPlayer;
    /// <summary>
    /// Set only by ReportPlayerAction, where it defaults to false, so any report without the flag
    /// blocks Roll and Pass until the next report.
    /// </summary>
    bool validSelection;

    void Awake()
    {
        // Only the first controller to wake becomes main; a later one leaves it unchanged.
        if (main == null) main = this;
    }

    public void ButtonClickHandler(ButtonAction action)
    {
        switch (action)
        {
            case ButtonAction.QuickGame:
                // A quick game always plays against the Risky opponent.
                StartGame(quickWinningScore, AIBehavior.Risky);
                break;
            case ButtonAction.CustomGame:
                StartGame(customWinningScore, customAIBehavior);
                break;
            case ButtonAction.PlayAgain:
                StartCoroutine(NewGame());
                break;
            case ButtonAction.ShowStats:
                statsText.text = "games played " + PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, 0)
                    + ", games won " + PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_WON, 0);
                statsPanel.SetActive(true);
                break;
            case ButtonAction.HideStats:
                statsPanel.SetActive(false);
                break;
            case ButtonAction.ShowRules:
                rulesPanel.SetActive(true);
                break;
            case ButtonAction.HideRules:
                rulesPanel.SetActive(false);
                break;
            case ButtonAction.Roll:
                // Roll and Pass are ignored on the computer's turn.
                if (currentPlayer == humanPlayer) RollButtonClickHandler();
                break;
            case ButtonAction.Pass:
                if (currentPlayer == humanPlayer) PassButtonClickHandler();
                break;
            case ButtonAction.Quit:
                gameOverPanel.SetActive(false);
                mainMenuPanel.SetActive(true);
                CameraController.main.AnimateTo(PositionKey.MainMenu);
                // AnimateCamera calls Animate once a frame until it returns false.
                StartCoroutine(AnimateCamera());
                break;
            case ButtonAction.Reddit:
                Application.OpenURL(redditUrl);
                break;
            case ButtonAction.Twitter:
                Application.OpenURL(twitterUrl);
                break;
            case ButtonAction.Debug:
                // Every wait in the game is multiplied by timeScale, so only the dice speed up.
                Time.timeScale = Time.timeScale == 1f ? debugTimeScale : 1f;
                break;
            case ButtonAction.ToggleVolume:
                audioSource.mute = !audioSource.mute;
                break;
        }
    }

    void StartGame(int score, AIBehavior behavior)
    {
        winningScore = score;
        // Risky takes DiceAIBasic; any other behaviour takes DiceAIAlwaysPass.
        aiDicePlayer = behavior == AIBehavior.Risky ? GetComponent<DiceAIBasic>() : GetComponent<DiceAIAlwaysPass>();
        StartCoroutine(NewGame());
    }

    // Also used by PlayAgain, which keeps the last game's winning score and opponent.
    IEnumerator NewGame()
    {
        mainMenuPanel.SetActive(false);
        gameOverPanel.SetActive(false);
        foreach (DicePlayer player in new[] { humanPlayer, aiPlayer })
        {
            player.ResetAll();
            player.UpdateScoresFromPlayer();
        }
        CameraController.main.AnimateTo(PositionKey.GameBoard);
        // The Animate method is the WaitWhile predicate, so the human's first turn waits until it
        // returns false.
        yield return new WaitWhile(CameraController.main.Animate);
        StartTurn(humanPlayer);
    }

    IEnumerator AnimateCamera()
    {
        yield return new WaitWhile(CameraController.main.Animate);
    }

    void StartTurn(DicePlayer player)
    {
        currentPlayer = player;
        player.NewTurnRoll();
    }

    void NextTurn()
    {
        // Turns alternate; whichever player is not current goes next.
        StartTurn(currentPlayer == humanPlayer ? aiPlayer : humanPlayer);
    }

    public void RollButtonClickHandler()
    {
        if (CanAct()) currentPlayer.StartCoroutine(currentPlayer.DoRoll());
    }

    public void PassButtonClickHandler()
    {
        if (CanAct()) currentPlayer.StartCoroutine(currentPlayer.DoPass());
    }

    // Roll and Pass count only while the player thinks over a selection worth points.
    bool CanAct()
    {
        return currentPlayer.lastPlayerAction == PlayerAction.Thinking && validSelection;
    }

    // A click on a die selects it only when it is the human's own die, on the human's turn.
    public void DieClickHandler(DiePhysicsHandler die)
    {
        // The Thinking check keeps clicks out while the human's dice are still rolling or being
        // scored.
        if (currentPlayer == humanPlayer && die.diceGroup == humanPlayer.diceGroup && humanPlayer.lastPlayerAction == PlayerAction.Thinking)
        {
            humanPlayer.ToggleDieSelection(die.indexInGroup);
        }
    }

    public void ReportPlayerAction(PlayerAction action, bool validSelection = false)
    {
        // The report always applies to whoever holds the turn, so it must come before NextTurn
        // changes currentPlayer.
        currentPlayer.lastPlayerAction = action;
        this.validSelection = validSelection;
        currentPlayer.UpdateScoresFromPlayer();

        if (action == PlayerAction.Bust)
        {
            currentPlayer.bustPlank.Throw();
            StartCoroutine(PassTurnAfterBust());
        }
        else if (action == PlayerAction.Pass)
        {
            // The winner is checked only on a pass, with >=: at winningScore 5000, a total of
            // exactly 5000 ends the game. A bust never does.
            if (currentPlayer.totalPoints >= winningScore) StartCoroutine(GameOver());
            else NextTurn();
        }
    }

    IEnumerator PassTurnAfterBust()
    {
        // Leaves time to see the plank fly before the other player's dice.
        yield return new WaitForSeconds(2f * Time.timeScale);
        NextTurn();
    }

    IEnumerator GameOver()
    {
        // GameOver starts only from a pass, so the current player is the one who reached
        // winningScore.
        bool humanWon = currentPlayer == humanPlayer;
        gameOverText.text = humanWon ? "You win!" : "The computer wins.";
        StartCoroutine(humanWon ? CustomEventHandler.main.GameWon() : CustomEventHandler.main.GameLost());
        AdsController.ShowAd();
        // The panel comes up once the ad has closed.
        yield return new WaitWhile(AdsController.IsShowing);
        gameOverPanel.SetActive(true);
    }
}
