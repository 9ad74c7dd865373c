/*
 * Base for board tests: the constructor resets the engine's static state, captures the log and
 * builds a fresh Board and Player, and tests then send text commands through Run and read Show.
 * Restart rebuilds the board but, unlike the constructor, keeps PlayerPrefs. Parallel runs are off
 * because the scene list, the prefs and the error stream are shared by the whole process.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh board, built and driven as the example does it, with empty prefs.
/// </summary>
public abstract class BoardTest
{
    protected Board board;
    protected Player player;
    protected readonly StringWriter log = new StringWriter();

    protected BoardTest()
    {
        EngineLoop.Unload();
        // DeleteAll clears only the prefs held in memory; the file on disk changes at the next
        // Save.
        PlayerPrefs.DeleteAll();
        InputScript.gyroscopeOn = false;
        DiceComponent.IsMenuOpen = false;
        MainBoardSceneController.audioEnabled = true;
        Physics.gravity = new Vector3(0f, -9.81f, 0f);
        // Debug.Log writes to standard error, so its output lands in log, where a test can read
        // it.
        System.Console.SetError(log);
        Start();
    }

    protected void Start()
    {
        board = new Board();
        player = new Player(board);
    }

    protected void Restart()
    {
        player.Run("quit");
        EngineLoop.Unload();
        Start();
    }

    protected string Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            player.Run(command);
        }
        return player.Show();
    }

    /// <summary>
    /// Builds a new array on each read, so an array already taken does not follow later changes to
    /// the list.
    /// </summary>
    protected static DiceComponent[] Dice => MainBoardSceneController._listOfExistingDicesComponents.ToArray();

    protected string Results => board.results.text;

    /// <summary>
    /// Turns the die by quarter turns until the face marker named face is up.
    /// </summary>
    protected static void Lay(DiceComponent die, string face)
    {
        // The 64 Euler triples step each axis by 90 degrees, for example i = 21 gives (90, 90,
        // 90); if no face matches, the die is left at i = 63, that is (270, 270, 270).
        for (int i = 0; i < 64; i++)
        {
            die.transform.rotation = Quaternion.Euler(i % 4 * 90f, i / 4 % 4 * 90f, i / 16 * 90f);
            die.CheckNumber();
            die.CheckWrongSide();
            if ((die.isTextDice ? die.stringResult : die.myResult.ToString()) == face)
            {
                return;
            }
        }
    }

    protected static int SumOfFaces()
    {
        return Dice.Sum(die =>
        {
            die.CheckNumber();
            return die.myResult;
        });
    }
}
