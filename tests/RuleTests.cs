/*
 * The rules and branches that play rests on, related cases grouped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void OnlyTheHumansFreeDiceOnItsTurnCanBeSelected()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // Clicking a die of the computer's group must leave the human's die 0 unselected.
        scene.ai.diceGroup.diceObjects[0].gameObject.SendMessage("OnMouseDown");
        Assert.False(scene.human.selected[0]);
        // A locked die cannot be selected, and on the computer's turn none of the human's dice can
        // be.
        scene.human.locked[1] = true;
        scene.Click(1);
        Assert.False(scene.human.selected[1]);
        scene.gameController.currentPlayer = scene.ai;
        scene.Click(2);
        Assert.False(scene.human.selected[2]);
    }

    [Fact]
    public void RollAndPassNeedASelectionThatAllScores()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // Pass with nothing selected is refused, leaving the human Thinking.
        scene.Press(ButtonAction.Pass);
        Assert.Equal(PlayerAction.Thinking, scene.human.lastPlayerAction);
        var scoring = scene.human.lastScoreResult.scoringDice.dice.Select(d => d.index).ToList();
        // This is the first die that scores nothing in this roll.
        int free = Enumerable.Range(0, 6).First(i => !scoring.Contains(i));
        scene.Click(scoring[0]);
        scene.Click(free);
        // A scoring die and a non-scoring die together are worth 0, and with that selection
        // neither Roll nor Pass is taken.
        Assert.Equal(0, scene.human.selectedPoints);
        scene.Press(ButtonAction.Roll);
        scene.Press(ButtonAction.Pass);
        Assert.Equal(PlayerAction.Thinking, scene.human.lastPlayerAction);
    }

    [Fact]
    public void HotDiceThrowAllSixAgain()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        // All dice are locked but one scoring die, which is then selected, so the roll uses up the
        // last free die.
        for (int i = 0; i < 6; i++) scene.human.locked[i] = true;
        int die = scene.human.lastScoreResult.scoringDice.dice[0].index;
        scene.human.locked[die] = false;
        scene.Click(die);
        scene.gameController.ButtonClickHandler(ButtonAction.Roll);
        while (scene.human.lastPlayerAction == PlayerAction.Rolling) Host.Step();
        // After such a roll, all six dice are thrown again and every lock is cleared.
        Assert.Equal(6, scene.human.lastScoreResult.diceSet.dice.Count);
        Assert.DoesNotContain(true, scene.human.locked);
    }

    [Fact]
    public void CameraEasesToTheBoard()
    {
        var scene = TestScene.Play();
        // The handler is called directly, so no frames pass during the press. After 20 frames, a
        // third of a second, the camera must be between the menu's z of -60 and the board's 0, at
        // neither end.
        scene.gameController.ButtonClickHandler(ButtonAction.QuickGame);
        for (int frame = 0; frame < 20; frame++) Host.Step();
        Assert.InRange(Camera.main.transform.position.z, -59f, -1f);
    }

    [Fact]
    public void RestingDiceAboveHeightOneAreNudged()
    {
        var scene = TestScene.Play();
        DiePhysicsHandler die = scene.human.diceGroup.diceObjects[0];
        // The die is unlocked and asleep in the air. The Rigidbody stub does not move a sleeping
        // body, so without a nudge the die would stay at height 3.
        die.Unlock();
        die.rb.Sleep();
        die.transform.position = new Vector3(0, 3, 0);
        Host.Step();
        Assert.False(die.rb.IsSleeping());
    }

    [Fact]
    public void DiceAwakeOutOfBoundsAreThrownAgain()
    {
        var scene = TestScene.Play();
        scene.Press(ButtonAction.QuickGame);
        DiePhysicsHandler die = scene.human.diceGroup.diceObjects[0];
        // Placed off the board, the die takes the out-of-bounds layer after one frame.
        die.transform.position = new Vector3(60, 0.5f, 0);
        Host.Step();
        Assert.Equal(LayerMask.NameToLayer(Constants.LAYERS.DIE_OUT_OF_BOUNDS), die.gameObject.layer);
        // A push further out adds to its velocity and wakes it. Within 70 frames it must be back
        // within 10 units of the centre on x.
        die.rb.AddForce(new Vector3(30, 0, 0), ForceMode.VelocityChange);
        for (int frame = 0; frame < 70; frame++) Host.Step();
        Assert.InRange(die.transform.position.x, -10f, 10f);
    }

    [Theory]
    [InlineData(3f, "0.5")]
    [InlineData(9f, "1")]
    public void HitsSoundLouderTheFasterTheyAre(float speed, string volume)
    {
        var scene = TestScene.Play();
        // OnCollisionEnter is sent by hand at the given speed: 3 must give volume 0.5 and 9 must
        // give 1, on a numbered hit sound that is the last printed line.
        scene.human.diceGroup.diceObjects[0].gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = Vector3.up * speed });
        Assert.Matches("sound hit\\d " + volume + "$", TestScene.output.ToString().Trim());
    }

    [Fact]
    public void TheGroupReportsOnlyOnceEveryDieHasRested()
    {
        var scene = TestScene.Play();
        scene.gameController.ButtonClickHandler(ButtonAction.QuickGame);
        while (scene.human.lastPlayerAction != PlayerAction.Thinking)
        {
            // Whether every die had rested is recorded before each frame. If that frame turns the
            // human to Thinking, all dice must already have rested.
            bool rested = scene.human.diceGroup.diceObjects.All(die => die.asleepForMinimum);
            Host.Step();
            if (scene.human.lastPlayerAction == PlayerAction.Thinking) Assert.True(rested);
        }
    }
}
