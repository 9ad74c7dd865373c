/*
 * Drives the board with player command strings through Run, then checks the results line, the
 * screen text Run returns, the dice list, die materials, the lights and the log. Each test starts
 * from the same fresh board. The first test shows this board holds two D6 dice, and the later
 * tests index Dice[0] and Dice[1] on that basis. The screen and log checks match substrings, so
 * they depend on the exact wording and number format of that text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of ../shared/JOBS.md, driven with the player's commands.
/// </summary>
public class JobTests : BoardTest
{
    [Fact]
    public void FirstStartLaysTwoD6DiceWithSumWhiteLightAndBackground0()
    {
        // The board is given one wait before its dice types and results line are read.
        var screen = Run("wait 1");
        Assert.Equal(new[] { DiceType.D6, DiceType.D6 }, Dice.Select(d => d.diceType));
        // Results is text, so the expected sum of the up faces is compared as its decimal string.
        Assert.Equal(SumOfFaces().ToString(), Results);
        Assert.Contains("background 0,", screen);
        Assert.Contains("light intensity 1 colour RGBA(1, 1, 1, 1)", screen);
    }

    [Fact]
    public void ShakeRollsTheUnlockedDiceAndCountsThemOnceStill()
    {
        // The tap selects die 0, so the lock applies to it. That is why its speed stays zero on
        // the shake while the unlocked die 1 moves faster than 0.5.
        Run("tap 0", "press LockDiceButton");
        var lockedAt = Dice[0].transform.position;
        Run("shake");
        Assert.Equal(0f, Dice[0].diceRigidBody.velocity.magnitude);
        Assert.True(Dice[1].diceRigidBody.velocity.magnitude > 0.5f);
        // After four waits every die must be fully at rest and the locked die must be exactly
        // where it was, and only then is the count compared with the sum.
        Run("wait 4");
        Assert.Equal(lockedAt, Dice[0].transform.position);
        Assert.All(Dice, die => Assert.Equal(Vector3.zero, die.diceRigidBody.velocity));
        Assert.Equal(SumOfFaces().ToString(), Results);
    }

    [Fact]
    public void SwipeUpThrowsThatDieEvenWhenLocked()
    {
        // The lock goes on die 1, the same die that is swiped. Die 0 is never touched, so its zero
        // speed shows the swipe moved only die 1.
        Run("tap 1", "press LockDiceButton", "swipe 1 up");
        Assert.Equal(0f, Dice[0].diceRigidBody.velocity.magnitude);
        Assert.True(Dice[1].diceRigidBody.velocity.y > 0.5f);
    }

    [Fact]
    public void ListModeListsTheFacesAndTextDiceFollowTheNumbers()
    {
        // Type 0 is chosen while die 1 is selected, then a third die is added, and Lay sets one
        // number face and two word faces directly.
        Run("tap 1", "press OpenDiceTypeMenu", "press ChangeDiceTypeButton 0", "press AddDiceButton");
        Lay(Dice[0], "4");
        Lay(Dice[1], "Maybe");
        Lay(Dice[2], "Yes");
        // Two waits let the board recount the laid faces in results mode 4.
        Run("press SwitchDisplayResultType 4", "wait 2");
        Assert.Equal("4 | Maybe | Yes | ", Results);
    }

    [Fact]
    public void AddDiceButtonAddsADieOfTheChosenType()
    {
        // A plain add turns the two starting dice into three.
        Run("press AddDiceButton");
        Assert.Equal(3, Dice.Length);
        // No die is selected here, so the chosen type 2 goes to the next added die, the fourth in
        // the list, which must be a D3.
        Run("press OpenDiceTypeMenu", "press ChangeDiceTypeButton 2", "press AddDiceButton");
        Assert.Equal(DiceType.D3, Dice[3].diceType);
    }

    [Fact]
    public void DeleteDiceButtonDeletesTheLastDieUntilNoneIsLeft()
    {
        // Deleting takes the last die, so the first die survives the first press. The third press
        // finds no dice, removes nothing and only writes the log message.
        var first = Dice[0];
        Run("press DeleteDiceButton");
        Assert.Equal(new[] { first }, Dice);
        Run("press DeleteDiceButton", "press DeleteDiceButton");
        Assert.Empty(Dice);
        Assert.Contains("There are no dices to destroy", log.ToString());
    }

    [Fact]
    public void TapSelectsADieAndTapOnTheBoardClosesItsMenu()
    {
        var screen = Run("tap 0");
        // Only the second line of the screen text is checked for the highlight, so this check
        // depends on the order in which the screen lists its lines.
        Assert.Contains("highlighted True", screen.Split('\n')[1]);
        // A fresh die shows a white body, black digits, the D6 type ticked and an unlocked lock
        // icon.
        Assert.Contains("selected item: colours RGBA(1, 1, 1, 1) RGBA(0, 0, 0, 1), ticked Type_D6, lock icon unlocked", screen);
        screen = Run("tap board");
        Assert.DoesNotContain("highlighted True", screen);
        Assert.DoesNotContain("Selected Item", screen);
    }

    [Fact]
    public void TheSelectedDieIsDeletedFromItsMenuOrBySwipingDown()
    {
        // After die 0 is deleted from its menu, the remaining die becomes Dice[0], so swiping 0
        // down removes it and leaves the board empty.
        var second = Dice[1];
        Run("tap 0", "press DeleteDiceSideMenuButton");
        Assert.Equal(new[] { second }, Dice);
        Assert.DoesNotContain("Selected Item", player.Show());
        Run("swipe 0 down");
        Assert.Empty(Dice);
    }

    [Fact]
    public void SwatchesRecolourTheBodyAndTheDigitsOfTheSelectedDie()
    {
        // _DiceColor with false picks the body, and _DigitsColor with true picks the digits. The
        // swatch index is stored on the die and mapped through DiceComponent.palette into the
        // material.
        Run("tap 0", "press SetShaderPropertyNameButton _DiceColor", "press SetColorToChange false", "swatch 2");
        Run("press SetShaderPropertyNameButton _DigitsColor", "press SetColorToChange true", "swatch 4");
        var material = Dice[0].diceRenderer.material;
        Assert.Equal((2, 4), (Dice[0].bodyColor, Dice[0].digitsColor));
        Assert.Equal(DiceComponent.palette[2], material.GetColor("_DiceColor"));
        Assert.Equal(DiceComponent.palette[4], material.GetColor("_DigitsColor"));
        // The second colour panel shows the digit colour, and the unselected die keeps its white
        // body.
        Assert.Equal(DiceComponent.palette[4], board.colorPanel2.color);
        Assert.Equal(Color.white, Dice[1].diceRenderer.material.GetColor("_DiceColor"));
    }

    [Fact]
    public void TextureMenuSetsTheFinishOfTheSelectedDie()
    {
        // Texture 1 sets _Metallic to 1 and glossiness to 0.8. Texture 2 turns on _isEmissive, and
        // the texture menu must be inactive after that choice.
        Run("tap 0", "press OpenDiceTextureMenu", "press ChangeDiceTextureProperty 1");
        Assert.Equal(1f, Dice[0].diceRenderer.material.GetFloat("_Metallic"));
        Assert.Equal(0.8f, Dice[0].glossiness);
        Run("press ChangeDiceTextureProperty 2");
        Assert.Equal(1f, Dice[0].diceRenderer.material.GetFloat("_isEmissive"));
        Assert.False(board.menus["Texture Menu"].activeSelf);
    }

    [Fact]
    public void ChangingTheTypeKeepsColoursAndFinish()
    {
        // Colour 3 and the emissive finish are set before the type change so the new D2 can be
        // checked for them. It is found by type, not by position.
        Run("tap 0", "press SetShaderPropertyNameButton _DiceColor", "swatch 3", "press ChangeDiceTextureProperty 2");
        Run("press OpenDiceTypeMenu", "press ChangeDiceTypeButton 1");
        var coin = Dice.Single(d => d.diceType == DiceType.D2);
        Assert.Equal(2, Dice.Length);
        Assert.Equal(DiceComponent.palette[3], coin.diceRenderer.material.GetColor("_DiceColor"));
        Assert.Equal(1f, coin.diceRenderer.material.GetFloat("_isEmissive"));
    }

    [Fact]
    public void DuplicateCopiesTheSelectedDieWithItsOwnMaterial()
    {
        // The copy is appended as Dice[2]. It must show no highlight and must hold a material
        // object that is not the one the original die holds.
        Run("tap 0", "press SetShaderPropertyNameButton _DiceColor", "swatch 5", "press DuplicateDiceButton");
        var copy = Dice[2];
        Assert.Equal(5, copy.bodyColor);
        Assert.False(copy.transform.Find("Highlight").gameObject.activeSelf);
        Assert.NotSame(Dice[0].diceRenderer.material, copy.diceRenderer.material);
        Assert.Equal(DiceComponent.palette[5], copy.diceRenderer.material.GetColor("_DiceColor"));
    }

    [Fact]
    public void LockButtonLocksAndUnlocksTheSelectedDie()
    {
        // The same button toggles, so the second press unlocks the die and the locked marker
        // leaves the screen.
        var screen = Run("tap 0", "press LockDiceButton");
        Assert.Contains("locked True mark True", screen);
        Assert.Contains("lock icon locked", screen);
        screen = Run("press LockDiceButton");
        Assert.Contains("lock icon unlocked", screen);
        Assert.DoesNotContain("locked True", screen);
    }

    [Fact]
    public void Background3TurnsTheCaptionAndMenuIconsBlack()
    {
        // Switching from 3 back to 1 restores white, so the caption and icon colours follow each
        // background choice.
        Assert.Contains("background 3, caption RGBA(0, 0, 0, 1), menu icons RGBA(0, 0, 0, 1)", Run("press SetBackgroundMaterial 3"));
        Assert.Contains("background 1, caption RGBA(1, 1, 1, 1), menu icons RGBA(1, 1, 1, 1)", Run("press SetBackgroundMaterial 1"));
    }

    [Fact]
    public void IntensitySliderSetsTheLights()
    {
        Run("slider intensity 0.4");
        Assert.All(board.lights, light => Assert.Equal(0.4f, light.intensity));
    }

    [Fact]
    public void ColourSlidersSetTheLights()
    {
        // Only red and blue are moved, so green keeps the starting value of 1 seen in the first
        // test.
        var screen = Run("press SwitchLightColorSelectPanel", "slider red 0.2", "slider blue 0.5");
        Assert.Contains("Light Colour Panel", screen);
        Assert.All(board.lights, light => Assert.Equal(new Color(0.2f, 1f, 0.5f), light.color));
    }

    [Fact]
    public void WithSoundOffARollPlaysNoSound()
    {
        Assert.Contains("sound: played", Run("shake"));
        // Four waits let the first roll settle before audio is turned off and a second shake plays
        // no sound.
        Assert.Contains("sound: none", Run("wait 4", "toggle audio off", "shake"));
    }

    [Fact]
    public void WithTheGyroscopeOnGravityFollowsThePhone()
    {
        // With the gyroscope on, a tilt of (1, 0, 0) turns gravity to 9.81 along x. Turning it off
        // brings back 9.81 straight down.
        Assert.Contains("gravity: (9.81, 0, 0)", Run("press SwitchGyroscope", "tilt 1 0 0"));
        Assert.Contains("gravity: (0, -9.81, 0)", Run("press SwitchGyroscope"));
    }

    [Fact]
    public void TutorialOverlayFadesInAndOut()
    {
        Assert.Contains("tutorial: FadeIn", Run("press SwitchTutorialOverlay"));
        Assert.Contains("tutorial: FadeOut", Run("press SwitchTutorialOverlay"));
    }

    [Fact]
    public void MenusOpenAndATapOnTheBoardClosesTheGameOptions()
    {
        // The newline after Side Menu in the later check pins the open list to exactly two menus,
        // so Game Options must be closed by the board tap.
        var screen = Run("press SideMenuButton", "press SwitchSideMenu true", "wait 1");
        Assert.Contains("open: Side Menu, Game Options", screen);
        screen = Run("tap board", "wait 1");
        Assert.Contains("open: Menu Button, Side Menu\n", screen);
    }

    [Fact]
    public void QuitSavesTheBoardAndTheNextStartLaysItAgain()
    {
        // Colour 6, the metallic finish, type D3, background 2, results mode 1 and green 0.3 are
        // all set, and pause is the step expected to save them before Restart.
        Run("tap 0", "press SetShaderPropertyNameButton _DiceColor", "swatch 6", "press ChangeDiceTextureProperty 1");
        Run("press OpenDiceTypeMenu", "press ChangeDiceTypeButton 2", "press SetBackgroundMaterial 2", "press SwitchDisplayResultType 1");
        Run("press SwitchLightColorSelectPanel", "slider green 0.3", "pause");
        Restart();
        var screen = Run("wait 1");
        // The order of the dice after a restart is not relied on. The types are sorted descending
        // by their enum values, which puts D6 before D3.
        Assert.Equal(new[] { DiceType.D6, DiceType.D3 }, Dice.Select(d => d.diceType).OrderByDescending(t => t));
        var restored = Dice.Single(d => d.diceType == DiceType.D3);
        Assert.Equal((6, 1f), (restored.bodyColor, restored.diceRenderer.material.GetFloat("_Metallic")));
        Assert.Equal(DiceComponent.palette[6], restored.diceRenderer.material.GetColor("_DiceColor"));
        Assert.Contains("background 2,", screen);
        Assert.Contains("colour RGBA(1, 0.3, 1, 1)", screen);
        // In mode 1 the restored results line must equal the highest face, recomputed by having
        // each die check its number.
        Assert.Equal(Dice.Max(d => { d.CheckNumber(); return d.myResult; }).ToString(), Results);
    }

    [Fact]
    public void KeyDLogsWhetherADiceMenuIsOpen()
    {
        // With nothing selected, key D only logs that no dice menu is open.
        Run("key D");
        Assert.Contains("is Dice Menu open: False", log.ToString());
    }
}
