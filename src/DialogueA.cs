/*
 * Holds the first bot's scripted lines, with one fixed array for each dialogue stage, and gives
 * DialogueManager the array for a numbered stage. The manager queues an array and shows one entry
 * at a time, adding one to BotAState for each, so the length of each array sets when that stage's
 * NEXT-button and screen events fire.
 */
using UnityEngine;

public class DialogueA : MonoBehaviour //REGULAR ABOT
{

    private string[] sentences;

    /// <summary>
    /// Stage 0, the opening, has twelve entries. Literals joined with + make a single entry, so
    /// only commas split sentences. DialogueManager acts when BotAState reaches 1, 4 and 12 in this
    /// stage: the screen turns on with the fourth entry, and the tutorial starts at the twelfth.
    /// Adding or removing entries moves those events.
    /// </summary>
    private string[] listOfStrings = {"Oh, hello there!\n(Press NEXT to continue)\n\n(Or just get right into it " +
        "if it isnt your first time playing)", "My name is ABOT, or uh.. 'A-BOT'..Im a average but apparantly " +
        "not-quite-smart-enough AI robot.", "I'm the one in charge of building the TANK you see on screen. " +
        "A tank that is crucial in defending this base." + "\n     " + "Theres a couple of problems though... Here, I'll show you...", 
        "Check out the screen on the left, Ive just enabled your access.",
            "Thats the input screen for the tank Ive just built.. \n\nUnfortunetly I used the wrong schematics for its main processor...",
            "What was meant to be a super advanced multi-purpose AI tank... actually has the brains of a 80s home computer." +
            "\n\nA COMMODORE 64 to be exact..", "Clearly, Im not having the best day." + "\n    " + "So what I really need is " +
            "someone human (and maybe old enough) who can program this thing..."
            , "Which of course is where you come in!\nThis is the only tank we have ... " +
            "so I probably dont need to say it, but... ", "\n\n  "+"!!ITS UP TO YOU TO KEEP IT ALIVE!!", "So heres the deal:\nI can help guide you through how to control the tank, " +
            "we'll step through it command by command until you know what youre doing.",
            "Or if you think youre up for it I can leave you to it. There is a command window below the input " +
            "panel which lists the commands avaliable.\nOtherwise hit NEXT and we'll get started.",
            "Whenever theres no cursor in that big blue console, you can click it to get focus back.\n\nNow try typing the command 'MOVE' to get it moving forwards.\nUse ENTER to send the command." };

    /// <summary>
    /// Stage 1 has five entries. The manager hides NEXT at BotAState 5, while the last entry is on
    /// screen, so the player then has to drive.
    /// </summary>
    private string[] listOfStringsLevel1 = { "Good... good.\nYou can also type 'MOVE 2', which lets you move 2 spaces with a single command. Or any number of spaces from 1-9.",
         "Theres another command that will help you move around also:\n\nType 'ROT L' to rotate LEFT,\nOr 'ROT R' to rotate RIGHT.", "Now next up, youre probably wondering where we need to go?\n\nBasically you need to get out " +
         "there to other areas and make sure theres no direct threats to the base.", "Long range scanners have picked up activity out there. Find and navigate into the blue warp zone and I'll show you how to " +
         "get to the next area.", "If you cant see the blue warp zone, try using the buttons below the view screen for different map views.\n\nAlso try not to collide with anything, especially anything that glows......"};
    /// <summary>
    /// Stage 2 has one entry, shown once the warp-zone stage is reached. The manager keeps NEXT
    /// hidden for this whole stage.
    /// </summary>
    private string[] listOfStringsLevel1_2 = { "Ok youre in the warp zone now, use the command 'WARP' to move to the next area. Theres not much more to it." };

    /// <summary>
    /// Stage 3 has three entries. The manager hides NEXT at BotAState 3.
    /// </summary>
    private string[] listOfStringsLevel2 = { "Boom! Warp factor 9. This is an interesting looking spot. But scanners are picking up enemy activity so I should teach you "
        + "another important command asap.", "Id suggest shields up! ...but you dont have any.\nTime to learn how to fight instead.", "Use the 'TUR R' or 'TUR L' commands to rotate the cannon... and the really " +
         "handy one: 'FIRE' will fire the cannon!\n\nGoodluck."};
    /// <summary>
    /// Stage 4 has three entries, and NEXT hides on the third.
    /// </summary>
    private string[] listOfStringsLevel3 = { "Glad its you in there...\n\n...and not me...",
        "Best of luck from here on out. \nIve taught you all I can!", "\n   * SALUTES *" };
    /// <summary>
    /// Stage 5 has three entries, and NEXT hides on the third.
    /// </summary>
    private string[] listOfStringsLevel4 = { "Woah, truly exceptional! \nThats really not an easy " +
            "level to pass.", "Thats the end of the game though, I wish there were more levels and better enemies but I ran out of time!\nAltho, " +
            "it does seem like some things back at level 1 have changed... ;D", "Thanks for playing!\n\n-JORDAN"};

    /// <summary>
    /// Maps the stage number to its array: 0 is the opening, 1 and 2 are level one before and
    /// inside the warp zone, and 3 to 5 are levels two to four. DialogueManager passes only 0 to 5,
    /// and any other value returns null.
    /// </summary>
    public string[] GetSentences(int state)
    {
        if(state == 0)
        {
            return listOfStrings;
        }
        else if (state == 1)
        {
            return listOfStringsLevel1;
        }
        else if (state == 2)
        {
            return listOfStringsLevel1_2;
        }
        else if (state == 3)
        {
            return listOfStringsLevel2;
        }
        else if (state == 4)
        {
            return listOfStringsLevel3;
        }
        else if (state == 5)
        {
            return listOfStringsLevel4;
        }

        return null;
    }
}
