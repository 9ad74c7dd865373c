/*
 * Drives a built Board from text commands and renders its state as text. Construction sets the
 * resting tilt, wakes the board and runs StartFrames frames. Each Run then feeds one command into
 * the stub Input, reflection or a widget, and advances frames through EngineLoop. Show recomputes
 * every die's face and prints the results, the dice, open menus, lights, sliders and sounds. Show
 * also remembers the sound count from one call to the next.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the player's part on a board: runs the commands of ../shared/JOBS.md, with the frames each
/// one takes, and prints the screen.
/// </summary>
public class Player
{
    /// <summary>
    /// The wait command converts seconds to frames with this rate: 1.5 seconds becomes 90 frames.
    /// </summary>
    const int FramesPerSecond = 60;
    /// <summary>
    /// This is 1.5 seconds at 60 frames a second.
    /// </summary>
    const int StartFrames = 90;
    private readonly Board _board;
    /// <summary>
    /// The resting tilt. With the gyroscope on, InputScript maps (0, 0, -1) to gravity (0, -9.81,
    /// 0), the same as with the gyroscope off.
    /// </summary>
    private Vector3 _tilt = new Vector3(0f, 0f, -1f);
    /// <summary>
    /// This holds the total AudioSource plays at the last Show, so that only new plays count as
    /// "played".
    /// </summary>
    private int _soundsShown;

    public Player(Board board)
    {
        _board = board;
        // The tilt is set before Wake, so the first Update already sees a resting phone.
        Input.acceleration = _tilt;
        board.Wake();
        Frames(StartFrames);
    }

    /// <summary>
    /// Runs one command; returns false on quit.
    /// </summary>
    public bool Run(string command)
    {
        // Program skips blank lines, so words[0] exists. A missing later word throws
        // IndexOutOfRangeException, which is logged, and one frame still runs.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // As the engine's event system does, a handler's exception is logged and the app goes on.
        try
        {
            // An unknown command matches no case and just runs one frame.
            switch (words[0])
            {
                case "press":
                    Press(words[1], words.Skip(2).ToArray());
                    break;
                case "swatch":
                    // An index past the grid's children throws ArgumentOutOfRangeException, which
                    // is logged.
                    _board.swatchesGrid.Cast<Transform>().ElementAt(int.Parse(words[1])).GetComponent<Button>().onClick.Invoke();
                    break;
                case "slider":
                    // Setting the value fires the onValueChanged listeners that Board wired to the
                    // view.
                    _board.sliders[words[1]].value = Number(words[2]);
                    break;
                case "toggle":
                    // The second word is ignored: "on" turns the checkbox on, and any other word
                    // turns it off.
                    _board.audioCheckbox.isOn = words[2] == "on";
                    break;
                case "tap":
                    // Tap, swipe, shake, wait and pause return early, because they run their own
                    // frames and skip the closing frame below.
                    Touch(words[1], 0f);
                    return true;
                case "swipe":
                    // A fifth of the screen height passes InputScript's tenth-of-height threshold,
                    // so this counts as a swipe, while a tap's zero move selects.
                    Touch(words[1], words[2] == "up" ? Screen.height / 5f : -Screen.height / 5f);
                    return true;
                case "shake":
                    // The magnitude of (3, 0, -1) is about 3.16, which exceeds InputScript's 2 and
                    // fires JumpAll once. Restoring the tilt after one frame clears its shaking
                    // flag, so the next shake fires again.
                    Input.acceleration = new Vector3(3f, 0f, -1f);
                    Frames(1);
                    Input.acceleration = _tilt;
                    return true;
                case "tilt":
                    _tilt = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                    Input.acceleration = _tilt;
                    break;
                case "key":
                    Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
                    break;
                case "wait":
                    // The cast truncates, so 0.01 seconds gives 0 frames.
                    Frames((int)(Number(words[1]) * FramesPerSecond));
                    return true;
                case "pause":
                    EngineLoop.Pause();
                    return true;
                case "quit":
                    // Returning false makes Program stop without printing the screen.
                    EngineLoop.Quit();
                    return false;
            }
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps a handler's exception in a TargetInvocationException, so the
            // inner one is logged when present.
            Debug.Log(e.InnerException ?? e);
        }
        Frames(1);
        return true;
    }

    /// <summary>
    /// Presses the button, dropdown item or checkbox wired to that public method of the view or the controller.
    /// </summary>
    private void Press(string method, string[] arguments)
    {
        // The view is searched before the controller, so a method that both have goes to the view.
        // When neither has it, First throws and the exception is logged.
        var target = new MonoBehaviour[] { _board.view, _board.controller }.First(t => t.GetType().GetMethod(method) != null);
        var handler = target.GetType().GetMethod(method);
        // Given words are converted to each parameter's type with the invariant culture;
        // parameters without a word take their declared default value.
        var values = handler.GetParameters().Select((p, i) => i < arguments.Length ? Convert.ChangeType(arguments[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
        handler.Invoke(target, values);
    }

    /// <summary>
    /// A finger goes down on die N, or on an empty corner of the board, and comes up after moving up by upwardMove pixels.
    /// </summary>
    private void Touch(string where, float upwardMove)
    {
        // A die is picked by its index in the controller's static list, which follows the order
        // the dice registered in.
        Input.mousePosition = where == "board" ? new Vector3(1f, 1f, 0f) : Camera.main.WorldToScreenPoint(Dice()[int.Parse(where)].transform.position);
        // The press is read in one frame and the release in the next, so InputScript sees a
        // separate down and up.
        Input.mouseButtonDown = true;
        Frames(1);
        Input.mousePosition += new Vector3(0f, upwardMove, 0f);
        Input.mouseButtonUp = true;
        Frames(1);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Frame();
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static DiceComponent[] Dice()
    {
        // This copies the list, so the dice can be indexed while frames add or remove entries.
        return MainBoardSceneController._listOfExistingDicesComponents.ToArray();
    }

    public string Show()
    {
        var screen = new StringBuilder();
        screen.AppendLine("results: " + _board.results.text);
        var dice = Dice();
        for (int i = 0; i < dice.Length; i++)
        {
            var die = dice[i];
            // Both checks run here so that the printed face is current even if nothing else has
            // counted since the dice moved.
            die.CheckWrongSide();
            die.CheckNumber();
            var material = die.diceRenderer.material;
            // A die tilted more than 20 degrees from any face up prints "?".
            string face = die.HasWrongPosition() ? "?" : die.isTextDice ? die.stringResult : die.myResult.ToString();
            // Speed above 0.5 is shown as moving.
            screen.AppendLine($"die {i}: {die.diceType} up {face}{(die.diceRigidBody.velocity.magnitude > 0.5f ? " (moving)" : "")}, body {die.bodyColor} digits {die.digitsColor}, "
                + $"finish metallic {material.GetFloat("_Metallic")} emissive {material.GetFloat("_isEmissive")} glossiness {material.GetFloat("_Glossiness")}, "
                + $"locked {die.isLocked} mark {die.lockIndictor.activeSelf}, highlighted {die.transform.Find("Highlight").gameObject.activeSelf}");
        }
        var open = _board.menus.Where(m => m.Value.activeSelf).Select(m => m.Key).ToList();
        if (_board.menuButton.activeSelf)
        {
            // The menu button is listed first, ahead of the menus in their insertion order.
            open.Insert(0, "Menu Button");
        }
        screen.AppendLine("open: " + string.Join(", ", open));
        if (_board.menus["Swatches"].activeSelf)
        {
            screen.AppendLine("swatches: " + _board.swatchesHeader.text);
        }
        if (_board.menus["Selected Item"].activeSelf)
        {
            var ticked = _board.typeContent.transform.Cast<Transform>().Where(t => t.Find("Item Checkmark").gameObject.activeSelf).Select(t => t.name);
            screen.AppendLine($"selected item: colours {_board.colorPanel1.color} {_board.colorPanel2.color}, ticked {string.Join(" ", ticked)}, lock icon {_board.lockButton.image.sprite?.name}");
        }
        // This shows only the tutorial Animator's most recent trigger.
        screen.AppendLine($"tutorial: {_board.tutorial.triggers.LastOrDefault() ?? "none"}");
        // The menu button node has no Image of its own, so index 0 is the "Add" icon; inactive
        // children are included.
        screen.AppendLine($"background {MainBoardSceneController.currentBackgroundIndex}, caption {_board.backgroundDropdown.captionText.color}, menu icons {_board.menuButton.GetComponentsInChildren<Image>(true)[0].color}");
        screen.AppendLine($"light intensity {_board.lights[0].intensity} colour {_board.lights[0].color}; sliders intensity {_board.sliders["intensity"].value} red {_board.sliders["red"].value} green {_board.sliders["green"].value} blue {_board.sliders["blue"].value}");
        // Plays are summed over every AudioSource, and the sum is compared with the total at the
        // last Show.
        int sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Sum(s => s.timesPlayed);
        screen.AppendLine("sound: " + (sounds > _soundsShown ? "played" : "none"));
        _soundsShown = sounds;
        screen.Append("gravity: " + Physics.gravity);
        return screen.ToString();
    }
}
