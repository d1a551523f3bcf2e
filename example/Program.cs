/*
 * Plays the scene and reads typed lines, each one click, until the input ends. After each line the
 * game runs until it waits for the player, and both players' dice are printed.
 */
using System;
using System.Linq;
using UnityEngine;

var scene = new Scene();
Host.Play();
Host.RunUntilIdle();
string help = "commands: a button (" + string.Join(", ", Enum.GetNames<ButtonAction>())
    + "), CustomGame <winning score> <Risky|Safe>, die <1-6>, hop";
Console.WriteLine(help);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault() ?? "";
    if (Enum.TryParse(command, out ButtonAction action) && !char.IsDigit(command[0]))
    {
        if (action == ButtonAction.CustomGame && words.Length == 3
            && int.TryParse(words[1], out int score) && Enum.TryParse(words[2], true, out AIBehavior behavior))
        {
            scene.gameController.customWinningScore = score;
            scene.gameController.customAIBehavior = behavior;
        }
        scene.gameController.ButtonClickHandler(action);
    }
    else if (command == "die" && words.Length == 2 && int.TryParse(words[1], out int n) && n >= 1 && n <= 6)
    {
        scene.human.diceGroup.diceObjects[n - 1].gameObject.SendMessage("OnMouseDown");
    }
    else if (command == "hop")
    {
        scene.mainMenuDie.SendMessage("OnMouseDown");
    }
    else
    {
        Console.WriteLine(help);
        continue;
    }
    Host.RunUntilIdle();
    Console.WriteLine(Dice(scene.human) + "   " + Dice(scene.ai) + "   (* selected, # kept)");
}

// The faces of the last roll, die 1 to 6.
static string Dice(DicePlayer player)
{
    var faces = Enumerable.Range(0, 6).Select(i => player.roll[i] + (player.selected[i] ? "*" : player.locked[i] ? "#" : ""));
    return player.boardText.gameObject.name + ": " + string.Join(" ", faces);
}
