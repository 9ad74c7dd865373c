/*
 * Checks the rules under the player commands: how the results line is built in each mode, when
 * counting may happen, and what a restart restores. Count copies one counting pass without waiting
 * for the board. The other tests step frames themselves or restart, then read Results, the log or
 * the screen text.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: how the results line is counted, and what a restart restores.
/// </summary>
public class RuleTests : BoardTest
{
    /// <summary>
    /// Counts the board as CheckDicesInScene does: every die checks its side, then CountDices runs.
    /// </summary>
    private string Count()
    {
        foreach (var die in Dice)
        {
            die.CheckWrongSide();
        }
        // CountDices is non-public, so reflection looks it up by name on the controller. Renaming
        // it makes GetMethod return null, and this line then fails at run time.
        typeof(MainBoardSceneController).GetMethod("CountDices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(board.controller, null);
        return Results;
    }

    [Theory]
    [InlineData(0, "")]
    [InlineData(1, "5")]
    [InlineData(2, "10")]
    [InlineData(3, "2")]
    [InlineData(4, "2 | 5 | 3")]
    [InlineData(5, "5")]
    [InlineData(6, "8")]
    [InlineData(7, "3")]
    public void EachResultsModeCountsTheFacesThatAreUp(int mode, string expected)
    {
        // With faces 2, 5 and 3 laid, the modes give: 0 nothing, 1 5, 2 10, 3 2, 4 the three faces
        // listed, 5 5, 6 8, and 7 3.
        Run("press AddDiceButton", $"press SwitchDisplayResultType {mode}");
        Lay(Dice[0], "2");
        Lay(Dice[1], "5");
        Lay(Dice[2], "3");
        Assert.Equal(expected, Count());
    }

    [Fact]
    public void TheHighestFaceMarkerIsReadAndADieOnNoFaceCountsAsUnknown()
    {
        // Turning die 0 by -90 degrees about z puts its 5 face up. Tilting die 1 by 45 degrees
        // about x leaves it on no face, which shows as a red unknown with a count of 1.
        Dice[0].transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        Dice[1].transform.rotation = Quaternion.Euler(45f, 0f, 0f);
        Assert.Equal("5 | <color=red>?x</color><color=red>1</color>", Count());
    }

    [Fact]
    public void ResultsAreCountedOnlyWhileEveryDieLiesStill()
    {
        Run("shake");
        for (int frame = 0; frame < 240; frame++)
        {
            // Each new "Wrong= " entry in a frame marks a count, and every die must be at or below
            // 0.5 speed in that frame.
            int counts = Regex.Matches(log.ToString(), "Wrong= ").Count;
            EngineLoop.Frame();
            if (Regex.Matches(log.ToString(), "Wrong= ").Count > counts)
            {
                Assert.All(Dice, die => Assert.True(die.diceRigidBody.velocity.magnitude <= 0.5f));
            }
        }
        Assert.Equal(SumOfFaces().ToString(), Results);
    }

    [Fact]
    public void AnEmptyBoardIsRestoredEmpty()
    {
        // Both starting dice are deleted, so the board is empty when it is saved.
        Run("press DeleteDiceButton", "press DeleteDiceButton");
        Restart();
        Assert.Empty(Dice);
    }

    [Fact]
    public void ARestoredLightColourShowsOnThePreviewAndTheSliders()
    {
        Run("press SwitchLightColorSelectPanel", "slider red 0.2");
        Restart();
        // The restored red must show on the preview and the slider, and a later green change must
        // keep red at 0.2.
        Assert.Contains("colour RGBA(0.2, 1, 1, 1); sliders intensity 1 red 0.2 ", player.Show());
        Run("slider green 0.5");
        Assert.Equal(new Color(0.2f, 0.5f, 1f), board.lights[0].color);
    }

    [Fact]
    public void ARestoredIntensityStaysOnTheSliderAcrossRestarts()
    {
        Run("slider intensity 0.4");
        // A second restart checks that the restored intensity is saved again, not only on the
        // first restart.
        Restart();
        Restart();
        Assert.Contains("light intensity 0.4 colour RGBA(1, 1, 1, 1); sliders intensity 0.4 ", player.Show());
    }
}
