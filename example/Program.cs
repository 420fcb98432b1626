/*
 * Runs the game as a text loop: Main loads the scenes and prints the screen, then for each line
 * read from standard input it echoes the line, passes it to Act and prints the screen again,
 * stopping when input ends. Act turns "click word" into a button press through the buttons table,
 * or types any other line except "wait" into the focused console field and presses Enter. After
 * either kind of action it runs about four seconds of frames. Screen finds the scene's objects
 * anew on each call and builds a few lines of text from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// The game's start: runs the frames and passes the player's clicks and typed lines in, as the engine would
public static class Program
{
    public const float FrameStep = 0.02f;
    /// <summary>
    /// At 0.02 seconds a frame, one action runs roughly 200 frames.
    /// </summary>
    public const float SecondsPerAction = 4.0f;

    /// <summary>
    /// Maps the word typed after "click " to the name of the scene object whose button is pressed.
    /// </summary>
    private static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
    {
        { "start", "StartButton" }, { "next", "NextButton" }, { "reset", "ResetButton" }, { "console", "C64Canvas" },
        { "follow", "FollowCameraButton" }, { "top", "TopCameraButton" }, { "tank", "FollowCamera2Button" }
    };

    public static void Main()
    {
        Scenes.Load();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Act(line);
            Console.WriteLine(Screen());
        }
    }

    // One action of the player's, then the frames of a few seconds
    public static void Act(string line)
    {
        CustomInputField field = UnityEngine.Object.FindObjectOfType<CustomInputField>();
        if (line.StartsWith("click "))
        {
            string button;
            // Substring(6) skips "click " and Trim drops spaces around the word, so "click  next "
            // still finds "next". An unknown word leaves button null.
            buttons.TryGetValue(line.Substring(6).Trim(), out button);
            // A null button is turned into an empty name here, so Find is never given null.
            GameObject target = GameObject.Find(button ?? "");

            // THE CONSOLE'S FIELD GETS THE CLICK WHEN SHOWN, A CLICK ANYWHERE ELSE DESELECTS IT
            if (button == "C64Canvas")
            {
                if (target && field)
                {
                    field.OnPointerClick(new PointerEventData());
                }
            }
            else if (field && field.isFocused)
            {
                // Any other click, including an unknown word, deselects a focused console before
                // the button fires.
                field.OnDeselect(new BaseEventData());
            }
            if (target)
            {
                target.GetComponent<Button>().onClick.Invoke();
            }
        }
        else if (line != "wait" && field && field.isFocused)
        {
            field.Type(line);
            field.PressEnter();
        }

        for (int i = 0; i < SecondsPerAction / FrameStep; i++)
        {
            Engine.RunFrame(FrameStep);
        }
    }

    // What the player sees, in a few lines
    public static string Screen()
    {
        GameState gameState = UnityEngine.Object.FindObjectOfType<GameState>();
        // A missing GameState means no game scene is loaded yet, so only the title is shown.
        if (!gameState)
        {
            return "Title screen: [ START ]";
        }
        DialogueManager dialogue = UnityEngine.Object.FindObjectOfType<DialogueManager>();
        DialogueTrigger trigger = dialogue.GetComponent<DialogueTrigger>();
        C64CanvasControl monitor = UnityEngine.Object.FindObjectOfType<C64CanvasControl>();
        CameraManager cameras = UnityEngine.Object.FindObjectOfType<CameraManager>();
        CustomInputField field = monitor.inField;

        string console = "~~~ fuzz: " + trigger.FuzzScreen.GetComponent<Image>().sprite?.name + " ~~~";
        if (trigger.C64Screen.activeInHierarchy)
        {
            // When the field is focused, its caret shows as an underscore at caretPosition.
            string text = field.isFocused ? field.text.Insert(field.caretPosition, "_") : field.text;
            string[] lines = text.Split('\n');
            // Shows only the last five console lines, so 8 lines start at index 3. Each line is
            // indented to sit under "C64 | ".
            console = string.Join("\n    | ", lines, Math.Max(0, lines.Length - 5), Math.Min(5, lines.Length));
        }
        // The first camera with a target texture names the view, checked in this order.
        string view = cameras.followCam.targetTexture ? "FollowCamera" : cameras.topCam.targetTexture ? "TopCamera" : "FollowCamera2";
        Vector3 forward = gameState.tank.transform.forward;
        // Takes the compass letter from whichever horizontal component of forward is larger:
        // (1,0,0) gives E and (0,0,-1) gives S. A tie such as (0.7,0,0.7) goes to N or S.
        string heading = Math.Abs(forward.x) > Math.Abs(forward.z) ? (forward.x > 0 ? "E" : "W") : (forward.z > 0 ? "N" : "S");

        // "ABOT: " is six characters wide, so continuation lines are indented by six spaces to
        // line up.
        return "ABOT: " + dialogue.dialogueText.text.Replace("\n", "\n      ")
            + "\n" + (dialogue.nextButton.activeSelf ? "[ NEXT ]  " : "") + (trigger.ResetButton.activeSelf ? "[ RESET ]" : "")
            + "\nC64 | " + console
            + "\nView: " + view + "   Tank: " + gameState.tank.transform.position + " facing " + heading + "   Level: " + gameState.GetLevel() + "\n";
    }
}
