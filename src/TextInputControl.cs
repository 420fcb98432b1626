/*
 * Drives the tank from typed console commands. ReadCommand takes the last line of the console
 * text, uppercases it and collapses its spaces, then matches it against a fixed set of commands.
 * Turns and FIRE act at once, and WARP goes to GameState. MOVE only adds to spacesLeft, which
 * Update then spends a frame at a time. Print appends lines to the same input field the commands
 * are read from, and ReadCommand ends by refocusing that field. Start must run first because it
 * fills inField, dTrigger and gameState.
 */
using UnityEngine;

public class TextInputControl : MonoBehaviour
{
    public GameObject tank;
    public GameObject turret;
    public GameObject muzzle;
    public GameObject projectile;
    public float moveSpeed = 4.0f;

    private CustomInputField inField;
    private DialogueTrigger dTrigger;
    private GameState gameState;
    /// <summary>
    /// Distance still to drive. MOVE commands add up, so MOVE 3 followed by MOVE 2 before the tank
    /// stops gives 5.
    /// </summary>
    private float spacesLeft;

    // Start is called before the first frame update
    void Start()
    {
        inField = GetComponent<CustomInputField>();
        dTrigger = FindObjectOfType(typeof(DialogueTrigger)) as DialogueTrigger;
        gameState = FindObjectOfType(typeof(GameState)) as GameState;
    }

    // Update is called once per frame
    void Update()
    {
        // DRIVE A BIT EACH FRAME SO WHATEVER IS IN THE WAY GETS HIT
        if (spacesLeft > 0)
        {
            // The step is capped at what is left so the tank stops on the exact total. At speed 4
            // and 0.02-second frames it moves 0.08 a frame, so one space takes 13 frames and the
            // last step is 0.04.
            float step = System.Math.Min(moveSpeed * Time.deltaTime, spacesLeft);
            tank.transform.position = tank.transform.position + tank.transform.forward * step;
            spacesLeft -= step;
        }
    }

    // CALLED WITH THE CONSOLE TEXT WHEN ENTER IS PRESSED, THE COMMAND IS ITS LAST LINE
    public void ReadCommand(string text)
    {
        // With no newline, LastIndexOf gives -1 and the whole text is used. "  move   3" becomes
        // "MOVE 3".
        string command = string.Join(" ", text.Substring(text.LastIndexOf('\n') + 1).ToUpper().Split(' ', System.StringSplitOptions.RemoveEmptyEntries));

        // An empty line prints nothing, not even READY, but still reaches the refocus below.
        if (command != "")
        {
            // Only one digit from 1 to 9 is accepted, so "MOVE 0" and "MOVE 10" fall through to
            // the syntax error.
            if (command == "MOVE" || (command.Length == 6 && command.StartsWith("MOVE ") && command[5] >= '1' && command[5] <= '9'))
            {
                // Subtracting '0' turns the digit character into its number, so '7' adds 7.
                spacesLeft += command == "MOVE" ? 1 : command[5] - '0';

                // The tutorial hears of a move only while it has started and the move step is not
                // yet done.
                if (dTrigger.tutorialStarted && !dTrigger.completedMove)
                {
                    dTrigger.MoveCommandRecieved();
                }
            }
            else if (command == "ROT L")
            {
                tank.transform.Rotate(0, -90, 0);
            }
            else if (command == "ROT R")
            {
                tank.transform.Rotate(0, 90, 0);
            }
            else if (command == "TUR L")
            {
                turret.transform.Rotate(0, -90, 0);
            }
            else if (command == "TUR R")
            {
                turret.transform.Rotate(0, 90, 0);
            }
            else if (command == "FIRE")
            {
                Instantiate(projectile, muzzle.transform.position, muzzle.transform.rotation);
            }
            else if (command == "WARP")
            {
                gameState.NextLevel();
            }
            else
            {
                // An unknown command prints its error and is then still followed by READY.
                Print("?SYNTAX  ERROR");
            }

            // The trailing newline leaves an empty last line, so the next command typed is read on
            // its own.
            Print("READY.\n");
        }

        // Refocuses after every Enter, including empty lines, so the player can type again without
        // clicking.
        inField.ActivateInputField();
    }

    public void WarpError()
    {
        Print("?NOT IN WARP ZONE  ERROR");
    }

    // A C64 SCREEN SCROLLS, KEEPING ITS LAST 25 LINES
    private void Print(string line)
    {
        // Print always starts a new line. Splitting the result lets the screen keep only its last
        // 25 lines, so 30 lines keep indices 5 to 29.
        string[] lines = (inField.text + "\n" + line).Split('\n');
        inField.text = string.Join("\n", lines, System.Math.Max(0, lines.Length - 25), System.Math.Min(25, lines.Length));
    }
}
