/*
 * Builds and plays the example's scene afresh for each test, and clicks through it as a player would.
 * The stand-in's state is static, so the tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestScene
{
    public static StringWriter output;

    public static Scene Play(int seed = 1)
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Advertisement.isInitialized = true;
        UnityEngine.Random.InitState(seed);
        output = new StringWriter();
        Console.SetOut(output);
        var scene = new Scene();
        Host.Play();
        Host.RunUntilIdle();
        return scene;
    }

    public static void Press(this Scene scene, ButtonAction action)
    {
        scene.gameController.ButtonClickHandler(action);
        Host.RunUntilIdle();
    }

    public static void Click(this Scene scene, int die)
    {
        scene.human.diceGroup.diceObjects[die].gameObject.SendMessage("OnMouseDown");
        Host.RunUntilIdle();
    }

    public static void SelectScoringDice(this Scene scene)
    {
        foreach (DieData d in scene.human.lastScoreResult.scoringDice.dice) scene.Click(d.index);
    }
}
