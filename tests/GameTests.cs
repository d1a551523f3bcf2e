/*
 * One test for each thing a player does, through the example's scene as a player would click it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Each row gives the faces, the points expected when scoring for potential and for actual, and
    /// how many scoring groups the potential result holds. By the rows, a lone 1 is 100, a lone 5
    /// is 50 and three 2s are 200. So 1,5,2,2,2,3 has a potential of 100 + 50 + 200 = 350 in three
    /// groups, while its actual score is 0. Every row whose dice all score has equal potential and
    /// actual.
    /// </summary>
    [Theory]
    [InlineData(new[] { 1 }, 100, 100, 1)]
    [InlineData(new[] { 5, 5 }, 100, 100, 2)]
    [InlineData(new[] { 1, 1, 1 }, 1000, 1000, 1)]
    [InlineData(new[] { 5, 5, 5, 5 }, 1000, 1000, 1)]
    [InlineData(new[] { 2, 2, 2 }, 200, 200, 1)]
    [InlineData(new[] { 6, 6, 6, 6, 6, 6 }, 4800, 4800, 1)]
    [InlineData(new[] { 1, 5, 2, 2, 2, 3 }, 350, 0, 3)]
    [InlineData(new[] { 2, 2, 3, 4, 6, 6 }, 0, 0, 0)]
    public void ScoreDice(int[] faces, int potential, int actual, int groups)
    {
        // The group count is checked on the Potential result only, and the Actual call scores a
        // fresh DiceSet built from the same faces.
        ScoreResult result = DiceUtils.GetDiceSetScore(new DiceSet(faces), ScoreType.Potential);
        Assert.Equal(potential, result.points);
        Assert.Equal(groups, result.scoringGroups.Count);
        Assert.Equal(actual, DiceUtils.GetDiceSetScore(new DiceSet(faces), ScoreType.Actual).points);
    }

    [Fact]
    public void QuickGame()
    {
        var scene = TestScene.Play();
        // By the time Press returns, the human's first roll has been thrown and scored, as the
        // checks below expect.
        scene.Press(ButtonAction.QuickGame);
        Assert.False(scene.gameController.mainMenuPanel.activeSelf);
        // This is the board view; the menu view sits at z -60, as PlayAgainAndQuit and
        // CameraFitsTheScreen check.
        Assert.Equal(new Vector3(0, 40, 0), Camera.main.transform.position);
        Assert.Equal(5000, scene.gameController.winningScore);
        Assert.IsType<DiceAIBasic>(scene.gameController.aiDicePlayer);
        Assert.All(scene.human.roll, face => Assert.InRange(face, 1, 6));
        // The human's stored result must match a fresh score of the faces it reports in roll.
        Assert.Equal(DiceUtils.GetDiceSetScore(new DiceSet(scene.human.roll)).points, scene.human.lastScoreResult.points);
        Assert.Equal(PlayerAction.Thinking, scene.human.lastPlayerAction);
        // TestScene.output gathers the printed lines, and this one is the human's status with
        // total, round and selected all 0.
        Assert.Contains("you: total 0, round 0, selected 0", TestScene.output.ToString());
    }

    [Fact]
    public void CustomGame()
    {
        var scene = TestScene.Play();
        // The custom settings are written before the press and are expected to hold for the new
        // game; Safe should give the always-pass computer player.
        scene.gameController.customWinningScore = 3000;
        scene.gameController.customAIBehavior = AIBehavior.Safe;
        scene.Press(ButtonAction.CustomGame);
        Assert.Equal(3000, scene.gameController.winningScore);
        Assert.IsType<DiceAIAlwaysPass>(scene.gameController.aiDicePlayer);
        Assert.All(scene.human.roll, face => Assert.InRange(face, 1, 6));
    }

    [Fact]
    public void SelectDice()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // This takes the first scoring group of the human's roll. Clicking each of its dice
        // selects the group, so selectedPoints must equal that group's own score.
        DiceSet group = scene.human.lastScoreResult.scoringGroups[0];
        int die = group.dice[0].index;
        foreach (DieData d in group.dice) scene.Click(d.index);
        Assert.True(scene.human.selected[die]);
        // The outline on the die's object is what shows the selection.
        Assert.True(scene.human.diceGroup.diceObjects[die].outline.enabled);
        Assert.Equal(DiceUtils.GetDiceSetScore(group).points, scene.human.selectedPoints);
        Assert.Contains("sound select", TestScene.output.ToString());
        // A second click on one die unselects that die and plays the unselect sound.
        scene.Click(die);
        Assert.False(scene.human.selected[die]);
        Assert.False(scene.human.diceGroup.diceObjects[die].outline.enabled);
        Assert.Contains("sound unselect", TestScene.output.ToString());
    }

    [Fact]
    public void RollAgain()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        DiceSet kept = scene.human.lastScoreResult.scoringGroups[0];
        foreach (DieData d in kept.dice) scene.Click(d.index);
        int points = scene.human.selectedPoints;
        // ButtonClickHandler is called directly, so the frames after the roll are stepped by hand:
        // 60 steps are one simulated second at 1/60 s a frame with timeScale 1.
        scene.gameController.ButtonClickHandler(ButtonAction.Roll);
        for (int frame = 0; frame < 60; frame++) Host.Step();
        // The points of the kept dice have moved into the round total.
        Assert.Equal(points, scene.human.roundPoints);
        for (int i = 0; i < 6; i++)
        {
            DiePhysicsHandler die = scene.human.diceGroup.diceObjects[i];
            // For each die, it is locked exactly when it was kept, and a locked die sits on the
            // top rail and sleeps. IsSleeping is true for a kinematic or a stopped body alike.
            Assert.Equal(scene.human.locked[i], kept.dice.Any(d => d.index == i));
            Assert.Equal(scene.human.locked[i], die.state == DieState.TopRail);
            Assert.Equal(scene.human.locked[i], die.rb.IsSleeping());
        }
        while (scene.human.lastPlayerAction == PlayerAction.Rolling) Host.Step();
        // Only the free dice are scored again; with one kept die, 5 are in the new result.
        Assert.Equal(6 - kept.dice.Count, scene.human.lastScoreResult.diceSet.dice.Count);
    }

    [Fact]
    public void Bank()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // SelectScoringDice picks dice that Pass accepts. selectedPoints is read before the press,
        // as the status line below shows it back at 0 afterwards.
        scene.SelectScoringDice();
        int points = scene.human.selectedPoints;
        scene.Press(ButtonAction.Pass);
        // Passing banks the selected points into the total and empties the round. The turn then
        // goes to the computer, whose roll is checked below.
        Assert.Equal(points, scene.human.totalPoints);
        Assert.Equal(0, scene.human.roundPoints);
        Assert.All(scene.ai.roll, face => Assert.InRange(face, 1, 6));
        Assert.Contains("you: total " + points + ", round 0, selected 0", TestScene.output.ToString());
    }

    [Fact]
    public void Bust()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // Scores are set by hand, then a roll with no 1, no 5 and no three alike is reported. It
        // is like the 2,2,3,4,6,6 row of ScoreDice, which scores 0.
        scene.human.totalPoints = 200;
        scene.human.roundPoints = 300;
        scene.human.ReportDiceRoll(new DiceSet(new[] { 2, 3, 4, 6, 2, 3 }));
        Assert.Equal(PlayerAction.Bust, scene.human.lastPlayerAction);
        // The bust loses the 300 of the round but keeps the banked 200.
        Assert.Equal(0, scene.human.roundPoints);
        Assert.Equal(200, scene.human.totalPoints);
        Assert.Contains("sound bust", TestScene.output.ToString());
        // Running until idle lets the bust play out; after that the computer must hold a roll.
        Host.RunUntilIdle();
        Assert.All(scene.ai.roll, face => Assert.InRange(face, 1, 6));
    }

    /// <summary>
    /// Each row gives the computer's behaviour, the faces it is handed, its round and total points
    /// before the roll, the dice it should select (one digit per die in order, 1 for selected) and
    /// what it should do next. Risky keeps only the 1 from 2,2,2,1,3,4, leaving the three 2s. With
    /// 200 already in the round, it passes on three 3s instead of rolling. At a total of 4950, the
    /// single 1 would make 5050, past the 5000 goal set below, and it passes.
    /// </summary>
    [Theory]
    [InlineData(AIBehavior.Risky, new[] { 1, 1, 5, 5, 1, 5 }, 0, 0, "111111", PlayerAction.Rolling)]
    [InlineData(AIBehavior.Risky, new[] { 2, 2, 2, 1, 3, 4 }, 0, 0, "000100", PlayerAction.Rolling)]
    [InlineData(AIBehavior.Risky, new[] { 3, 3, 3, 2, 4, 6 }, 0, 0, "111000", PlayerAction.Rolling)]
    [InlineData(AIBehavior.Risky, new[] { 3, 3, 3, 2, 4, 6 }, 200, 0, "111000", PlayerAction.WillPass)]
    [InlineData(AIBehavior.Risky, new[] { 1, 2, 3, 4, 6, 6 }, 0, 4950, "100000", PlayerAction.WillPass)]
    [InlineData(AIBehavior.Safe, new[] { 1, 5, 5, 5, 2, 3 }, 0, 0, "111100", PlayerAction.WillPass)]
    public void ComputerOpponent(AIBehavior behavior, int[] faces, int roundPoints, int totalPoints, string selected, PlayerAction action)
    {
        var scene = TestScene.Play();
        scene.gameController.customWinningScore = 5000;
        scene.gameController.customAIBehavior = behavior;
        scene.Press(ButtonAction.CustomGame);
        // The turn is handed to the computer by hand so that its player answers the ReportDiceRoll
        // below.
        scene.gameController.currentPlayer = scene.ai;
        scene.ai.roundPoints = roundPoints;
        scene.ai.totalPoints = totalPoints;
        scene.ai.ReportDiceRoll(new DiceSet(faces));
        Assert.Equal(selected, string.Concat(scene.ai.selected.Select(s => s ? 1 : 0)));
        // The selection is checked at once, but the decision may come later. Up to 200 frames,
        // about 3.3 s, are run while it is still Thinking.
        for (int frame = 0; frame < 200 && scene.ai.lastPlayerAction == PlayerAction.Thinking; frame++) Host.Step();
        Assert.Equal(action, scene.ai.lastPlayerAction);
    }

    [Theory]
    [InlineData(AIBehavior.Risky)]
    [InlineData(AIBehavior.Safe)]
    public void WinOrLose(AIBehavior behavior)
    {
        var scene = TestScene.Play();
        scene.gameController.customWinningScore = 1000;
        scene.gameController.customAIBehavior = behavior;
        scene.Press(ButtonAction.CustomGame);
        // Each human turn selects scoring dice and banks them at once. The loop stops when the
        // game over panel shows, or after 100 turns.
        for (int turn = 0; turn < 100 && !scene.gameController.gameOverPanel.activeSelf; turn++)
        {
            scene.SelectScoringDice();
            scene.Press(ButtonAction.Pass);
        }
        Assert.True(scene.gameController.gameOverPanel.activeSelf);
        bool humanWon = scene.human.totalPoints >= 1000;
        // Exactly one side may have reached the 1000 goal.
        Assert.NotEqual(humanWon, scene.ai.totalPoints >= 1000);
        Assert.Equal(humanWon ? "You win!" : "The computer wins.", scene.gameController.gameOverText.text);
        // One finished game adds one game played, and one won if the human won. It also leaves the
        // ad countdown at 3, one below the 4 it is set back to after an ad in the Ads test.
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, 0));
        Assert.Equal(humanWon ? 1 : 0, PlayerPrefs.GetInt(PlayerPrefKeys.SinglePlayer.GAMES_WON, 0));
        Assert.Equal(3, PlayerPrefs.GetInt("adGameCountdown", 4));
    }

    [Fact]
    public void Ads()
    {
        TestScene.Play();
        // The first four calls must print no ad.
        for (int call = 1; call <= 4; call++) AdsController.ShowAd();
        Assert.DoesNotContain("ad shown", TestScene.output.ToString());
        // With advertising not initialized, the next call leaves the countdown at 0. Once it is
        // initialized, the following call shows the ad and sets the countdown back to 4.
        Advertisement.isInitialized = false;
        AdsController.ShowAd();
        Assert.Equal(0, PlayerPrefs.GetInt("adGameCountdown", -1));
        Advertisement.isInitialized = true;
        AdsController.ShowAd();
        Assert.Contains("ad shown", TestScene.output.ToString());
        Assert.Equal(4, PlayerPrefs.GetInt("adGameCountdown", -1));
    }

    [Fact]
    public void Stats()
    {
        var scene = TestScene.Play();
        // Values written to PlayerPrefs before the press must appear in the stats panel's text.
        PlayerPrefs.SetInt(PlayerPrefKeys.SinglePlayer.GAMES_PLAYED, 3);
        PlayerPrefs.SetInt(PlayerPrefKeys.SinglePlayer.GAMES_WON, 1);
        scene.Press(ButtonAction.ShowStats);
        Assert.True(scene.gameController.statsPanel.activeSelf);
        Assert.Equal("games played 3, games won 1", scene.gameController.statsText.text);
        scene.Press(ButtonAction.HideStats);
        Assert.False(scene.gameController.statsPanel.activeSelf);
    }

    [Fact]
    public void Rules()
    {
        var scene = TestScene.Play();
        // Each button switches the rules panel's visibility.
        scene.Press(ButtonAction.ShowRules);
        Assert.True(scene.gameController.rulesPanel.activeSelf);
        scene.Press(ButtonAction.HideRules);
        Assert.False(scene.gameController.rulesPanel.activeSelf);
    }

    [Fact]
    public void PlayAgainAndQuit()
    {
        var scene = TestScene.Play();
        scene.gameController.customWinningScore = 2000;
        scene.gameController.customAIBehavior = AIBehavior.Safe;
        scene.Press(ButtonAction.CustomGame);
        scene.gameController.currentPlayer = scene.ai;
        // The computer's total is set to exactly the 2000 goal and reported as a Pass on its turn;
        // RunUntilIdle lets that play out before PlayAgain.
        scene.ai.totalPoints = 2000;
        scene.gameController.ReportPlayerAction(PlayerAction.Pass);
        Host.RunUntilIdle();
        // Play again keeps the custom goal and behaviour, but scores restart from 0 and a fresh
        // human roll awaits a choice.
        scene.Press(ButtonAction.PlayAgain);
        Assert.False(scene.gameController.gameOverPanel.activeSelf);
        Assert.Equal(2000, scene.gameController.winningScore);
        Assert.IsType<DiceAIAlwaysPass>(scene.gameController.aiDicePlayer);
        Assert.Equal(0, scene.ai.totalPoints);
        Assert.Equal(PlayerAction.Thinking, scene.human.lastPlayerAction);
        // Quit returns to the main menu and the menu camera position.
        scene.Press(ButtonAction.Quit);
        Assert.True(scene.gameController.mainMenuPanel.activeSelf);
        Assert.Equal(new Vector3(0, 40, -60), Camera.main.transform.position);
    }

    [Fact]
    public void Links()
    {
        var scene = TestScene.Play();
        // Each link button prints "open" followed by its URL to the captured output.
        scene.Press(ButtonAction.Reddit);
        scene.Press(ButtonAction.Twitter);
        Assert.Contains("open " + scene.gameController.redditUrl, TestScene.output.ToString());
        Assert.Contains("open " + scene.gameController.twitterUrl, TestScene.output.ToString());
    }

    [Fact]
    public void DebugSpeed()
    {
        var scene = TestScene.Play();
        // Debug switches Time.timeScale between debugTimeScale and 1. Since Time.deltaTime is
        // unscaledDeltaTime times timeScale, this changes how far every simulated frame advances.
        scene.Press(ButtonAction.Debug);
        Assert.Equal(scene.gameController.debugTimeScale, Time.timeScale);
        scene.Press(ButtonAction.Debug);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Volume()
    {
        var scene = TestScene.Play();
        // While muted, a click on the menu die must print no sound line; the check covers all
        // output so far, not just the click.
        scene.Press(ButtonAction.ToggleVolume);
        scene.mainMenuDie.SendMessage("OnMouseDown");
        Assert.DoesNotContain("sound", TestScene.output.ToString());
        // Unmuted again, the same click plays the hop sound.
        scene.Press(ButtonAction.ToggleVolume);
        scene.mainMenuDie.SendMessage("OnMouseDown");
        Assert.Contains("sound hop", TestScene.output.ToString());
    }

    [Theory]
    [InlineData(1080, 23.6f)]
    [InlineData(800, 28.8f)]
    public void CameraFitsTheScreen(int pixelWidth, float orthographicSize)
    {
        // The scene is built without TestScene.Play so that the screen width is already set when
        // Host.Play starts it.
        Host.Clear();
        new Scene();
        Camera.main.pixelWidth = pixelWidth;
        Host.Play();
        // The narrower 800-pixel screen gets the larger size, 28.8 against 23.6, matched within
        // 0.1.
        Assert.Equal(orthographicSize, Camera.main.orthographicSize, 0.1f);
        Assert.Equal(new Vector3(0, 40, -60), Camera.main.transform.position);
    }

    [Fact]
    public void LightFlickers()
    {
        var scene = TestScene.Play();
        var light = scene.flickeringLight.GetComponent<Light>();
        // 600 frames are ten simulated seconds. In every frame, the light must stay within these
        // bands around an intensity of 2, a range of 40 and a height of 20.
        for (int frame = 0; frame < 600; frame++)
        {
            Host.Step();
            Assert.InRange(light.intensity, 1.5f, 2.5f);
            Assert.InRange(light.range, 38f, 42f);
            Assert.InRange(light.transform.position.y, 19.5f, 20.5f);
        }
        // After ten seconds, the intensity must have moved off the exact middle value.
        Assert.NotEqual(2f, light.intensity);
        // With zero changes per second, the light holds still through RunUntilIdle.
        scene.flickeringLight.changesPerSecond = 0;
        float still = light.intensity;
        Host.RunUntilIdle();
        Assert.Equal(still, light.intensity);
    }

    [Fact]
    public void MenuDieHops()
    {
        var scene = TestScene.Play();
        var body = scene.mainMenuDie.GetComponent<Rigidbody>();
        // After one frame, the die must be awake and above 0.5, the half height at which the
        // Rigidbody stub sets a body on the floor.
        scene.mainMenuDie.SendMessage("OnMouseDown");
        Host.Step();
        Assert.False(body.IsSleeping());
        Assert.True(scene.mainMenuDie.transform.position.y > 0.5f);
        Assert.Contains("sound hop", TestScene.output.ToString());
        // Once the frames run out, the body has stopped and been put to sleep.
        Host.RunUntilIdle();
        Assert.True(body.IsSleeping());
    }

    [Fact]
    public void DieHandling()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        foreach (DiePhysicsHandler die in scene.human.diceGroup.diceObjects)
        {
            // The sensor direction for the reported value, turned by the die's rotation, must
            // point within 30 degrees of straight up, so the reported value is the face on top.
            Vector3 faceUp = die.transform.rotation * DiePhysicsHandler.DIE_ROTATIONS[die.dieValue - 1].sensorDirection;
            Assert.True(Vector3.Angle(faceUp, Vector3.up) < 30f);
            Assert.Equal(LayerMask.NameToLayer(Constants.LAYERS.DIE_IN_BOUNDS), die.gameObject.layer);
        }
        // The dice report their values in order, matching the human's roll.
        Assert.Equal(scene.human.diceGroup.diceObjects.Select(die => die.dieValue), scene.human.roll);

        // Leaving the zone within half a second of entering it keeps the die out of bounds.
        DiePhysicsHandler first = scene.human.diceGroup.diceObjects[0];
        Vector3 inside = first.transform.position;
        // The Rigidbody stub checks trigger boxes each frame even for a sleeping or kinematic
        // body, so moving the transform alone sends the exit and enter messages.
        first.transform.position = new Vector3(60, 0.5f, 0);
        Host.Step();
        // The die is back inside for a single frame, a sixtieth of a second, then out again for a
        // full second of frames.
        first.transform.position = inside;
        Host.Step();
        first.transform.position = new Vector3(60, 0.5f, 0);
        for (int frame = 0; frame < 60; frame++) Host.Step();
        Assert.Equal(LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS), first.gameObject.layer);
    }
}
