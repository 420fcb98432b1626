/*
 * Plays the game from the title scene through Program.Act text commands, one scene load per test.
 * The constructor resets the static level counter and reloads the scenes, since xUnit builds a
 * fresh instance for every test. Timing checks step single frames through Engine.RunFrame instead,
 * and assertions find objects by type or name, so an object hidden by the game is asserted as
 * null.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the game from the start's own scenes, as the player would
public class GameTests
{
    private const string FirstLine = "Oh, hello there!\n(Press NEXT to continue)\n\n(Or just get right into it if it isnt your first time playing)";

    public GameTests()
    {
        // currentLevel is static, so it outlives scene reloads and earlier tests;
        // ResetRestartsTheGameAtLevelOne leaves it at 3.
        GameState.currentLevel = 1;
        Scenes.Load();
    }

    private static void Act(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Act(line);
        }
    }

    // Through ABOT's opening to the tutorial, the console in focus
    private static void StartTutorial()
    {
        // wait lets the opening line finish typing; the eleven NEXT clicks that follow (i from 1
        // to 11) run the whole opening and start the tutorial.
        Act("click start", "wait");
        for (int i = 1; i < 12; i++)
        {
            Act("click next");
        }
        Act("click console");
    }

    private static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    private static string AbotSays()
    {
        return Find<DialogueManager>().dialogueText.text;
    }

    private static Vector3 TankAt()
    {
        return Find<GameState>().tank.transform.position;
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // The 0.01 tolerance absorbs rounding in the rotation maths.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + " but was " + actual);
    }

    [Fact]
    public void StartButtonLoadsTheGameScene()
    {
        Act("click start");

        // Loading clears the engine, so the title's button is gone once the game scene is up.
        Assert.Null(GameObject.Find("StartButton"));
        Assert.NotNull(Find<GameState>());
    }

    [Fact]
    public void AbotsOpeningTypesOutAndNextStepsThroughIt()
    {
        Act("click start");
        Animator panel = GameObject.Find("APanel").GetComponent<Animator>();
        Assert.True(panel.GetCurrentAnimatorStateInfo(0).IsName("Open"));
        int typed = AbotSays().Length;
        // With the partial text as the expected start, this passes only if what is typed so far is
        // a prefix of the full line.
        Assert.StartsWith(AbotSays(), FirstLine);
        Engine.RunFrame(Program.FrameStep);
        // One frame types exactly one more character.
        Assert.Equal(typed + 1, AbotSays().Length);

        Act("wait");
        Assert.Equal(FirstLine, AbotSays());
        Assert.NotNull(GameObject.Find("NextButton"));

        Act("click next", "click next");
        Assert.StartsWith("I'm the one in charge", AbotSays());
        Assert.NotNull(GameObject.Find("FuzzScreen"));
        // The fourth line swaps the fuzz for the console.
        Act("click next");
        Assert.StartsWith("Check out the screen", AbotSays());
        Assert.NotNull(GameObject.Find("C64Screen"));
        Assert.Null(GameObject.Find("FuzzScreen"));

        // Eight more clicks, the 4th to 11th in all, with the tutorial flag checked false before
        // each, so only the last one sets it.
        for (int i = 4; i < 12; i++)
        {
            Assert.False(Find<DialogueTrigger>().tutorialStarted);
            Act("click next");
        }
        Assert.StartsWith("Whenever theres no cursor", AbotSays());
        Assert.Null(GameObject.Find("NextButton"));
        Assert.True(Find<DialogueTrigger>().tutorialStarted);
    }

    [Fact]
    public void ClickingTheConsoleTogglesFocusWithTheCaretAtTheEnd()
    {
        Act("click start", "click console");
        CustomInputField field = Find<CustomInputField>();
        Assert.NotNull(field);
        Assert.True(field.isFocused);
        Assert.Equal(field.text.Length, field.caretPosition);

        Act("click console");
        Assert.False(field.isFocused);
        // Focusing the console and then clicking a camera button leaves it unfocused.
        Act("click console", "click top");
        Assert.False(field.isFocused);

        Act("click console");
        Assert.True(field.isFocused);
        Assert.Equal(field.text.Length, field.caretPosition);
    }

    [Fact]
    public void ConsoleCommandsDriveTheTank()
    {
        // MOVE 2 goes along +z; ROT R turns the tank to +x, and TUR L turns the turret back left
        // so it faces world +z again.
        Act("click start", "click console", "MOVE 2", "ROT R", "TUR L");
        AssertNear(new Vector3(0, 0, 2), TankAt());
        AssertNear(new Vector3(1, 0, 0), Find<GameState>().tank.transform.forward);
        AssertNear(new Vector3(0, 0, 1), GameObject.Find("Turret").transform.forward);

        // With no count MOVE goes one space, now along +x.
        Act("MOVE");
        AssertNear(new Vector3(1, 0, 2), TankAt());

        CustomInputField field = Find<CustomInputField>();
        Act("XYZ");
        Assert.EndsWith("XYZ\n?SYNTAX  ERROR\nREADY.\n", field.text);
        AssertNear(new Vector3(1, 0, 2), TankAt());

        string before = field.text;
        // An empty line adds nothing and keeps focus.
        Act("");
        Assert.Equal(before, field.text);
        Assert.True(field.isFocused);
    }

    [Fact]
    public void TheTutorialFollowsTheFirstMoveAndTheWarpZone()
    {
        StartTutorial();
        // The first MOVE brings praise; MOVE 3 then puts the tank at z 4, the centre of WarpZone1.
        Act("MOVE");
        Assert.StartsWith("Good... good.", AbotSays());

        Act("MOVE 3");
        Assert.True(GameObject.Find("WarpZone1").GetComponent<ExitZone>().inZone);
        Assert.StartsWith("Ok youre in the warp zone now", AbotSays());
        Act("FIRE", "WARP");
        Assert.Equal(2, Find<GameState>().GetLevel());
    }

    [Fact]
    public void WarpingTakesTheTankThroughTheLevels()
    {
        StartTutorial();
        // Warping outside a zone only prints an error.
        Act("WARP");
        Assert.EndsWith("WARP\n?NOT IN WARP ZONE  ERROR\nREADY.\n", Find<CustomInputField>().text);
        Assert.Equal(1, Find<GameState>().GetLevel());

        string[] abotsLines = { "Boom! Warp factor 9.", "Glad its you in there", "Woah, truly exceptional!" };
        for (int level = 2; level <= 4; level++)
        {
            // Each arrival point is at z 0 and each zone 4 ahead, so MOVE 4 lands in the zone;
            // warping to level 2 puts the tank at (20, 0, 0) and the top camera at (20, 20, 2).
            Act("MOVE 4", "WARP");
            Assert.NotNull(GameObject.Find("Level" + level));
            Assert.Null(GameObject.Find("Level" + (level - 1)));
            AssertNear(new Vector3(20 * (level - 1), 0, 0), TankAt());
            AssertNear(new Vector3(20 * (level - 1), 20, 2), GameObject.Find("TopCamera").transform.position);
            Assert.StartsWith(abotsLines[level - 2], AbotSays());
        }
        // After the last warp the test expects Level1 shown again, the Win marker shown and the
        // count back at 1.
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.NotNull(GameObject.Find("Win"));
        Assert.Equal(1, Find<GameState>().GetLevel());
    }

    [Fact]
    public void CameraButtonsHandTheViewScreenOver()
    {
        Act("click start");
        CameraManager cameras = Find<CameraManager>();
        foreach ((string button, Camera cam) in new[] { ("top", cameras.topCam), ("tank", cameras.tankCam), ("follow", cameras.followCam) })
        {
            Act("click " + button);
            foreach (Camera other in new[] { cameras.followCam, cameras.topCam, cameras.tankCam })
            {
                // Only the chosen camera holds the view screen texture; the other two have none.
                Assert.Equal(other == cam ? cameras.rt : null, other.targetTexture);
            }
        }
    }

    [Fact]
    public void TheFollowCameraGlidesAfterTheTankAndLooksAtIt()
    {
        Act("click start", "click console");
        Transform cam = GameObject.Find("FollowCamera").transform;
        // The offset starts at (0, 5, -6), the camera's placement with the tank at the origin.
        Vector3 offset = cam.position - TankAt();
        Vector3 before = cam.position;

        CustomInputField field = Find<CustomInputField>();
        // Typed and entered on the field itself, then five frames stepped by hand, to catch the
        // camera mid-glide.
        field.Type("MOVE 9");
        field.PressEnter();
        for (int i = 0; i < 5; i++)
        {
            Engine.RunFrame(Program.FrameStep);
        }
        // The camera's z must have left -6 by at least 0.01 yet still fall short of where the
        // offset puts it.
        Assert.InRange(cam.position.z, before.z + 0.01f, TankAt().z + offset.z - 0.01f);

        Act("wait");
        AssertNear(TankAt() + offset, cam.position);
        // Travelling the camera-to-tank distance along forward lands on the tank, so the camera
        // looks straight at it.
        AssertNear(TankAt(), cam.position + cam.forward * Vector3.Distance(cam.position, TankAt()));
    }

    [Fact]
    public void FiringShattersTheCrate()
    {
        // At z 2 the tank is level with the crate at (3, 0, 2), and TUR R aims the turret along +x
        // at it.
        Act("click start", "click console", "MOVE 2", "TUR R", "FIRE");

        Assert.Null(GameObject.Find("Crate"));
        Assert.Null(GameObject.Find("Projectile(Clone)"));
        AssertNear(new Vector3(3, 0, 2), GameObject.Find("CrateDebris(Clone)").transform.position);

        Act("TUR L", "FIRE");
        // Aimed along +z, the shot starts at the muzzle at z 3, and the expected point adds 20
        // units a second over one action's time.
        AssertNear(new Vector3(0, 0.5f, 3 + 20 * Program.SecondsPerAction), GameObject.Find("Projectile(Clone)").transform.position);
    }

    [Fact]
    public void CollidingKillsTheTank()
    {
        // ROT L faces -x, and MOVE 3 from (0, 0, 2) runs into the hazard at (-3, 0, 2).
        Act("click start", "click console", "MOVE 2", "ROT L", "MOVE 3");

        Assert.Equal("", AbotSays());
        Assert.True(GameObject.Find("ABOT").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Angry"));
        Assert.Null(GameObject.Find("NextButton"));
        Assert.Null(GameObject.Find("C64Screen"));
        Assert.NotNull(GameObject.Find("FuzzScreen"));
        Assert.NotNull(GameObject.Find("ResetButton"));
    }

    [Fact]
    public void TheFuzzScreenFlickersEveryFifthOfASecond()
    {
        Act("click start");
        Image fuzz = GameObject.Find("FuzzScreen").GetComponent<Image>();
        Sprite shown = fuzz.sprite;
        int changes = 0;
        for (int frame = 0; frame < 100; frame++)
        {
            Engine.RunFrame(Program.FrameStep);
            changes += fuzz.sprite == shown ? 0 : 1;
            shown = fuzz.sprite;
        }
        Assert.InRange(changes, 9, 10);
    }

    [Fact]
    public void ResetRestartsTheGameAtLevelOne()
    {
        // After the warp the tank is at (20, 0, 0); MOVE 2, ROT L, MOVE 3 crashes it into level
        // 2's hazard at (17, 0, 2).
        Act("click start", "click console", "MOVE 4", "WARP", "MOVE 2", "ROT L", "MOVE 3");
        Assert.Equal(2, Find<GameState>().GetLevel());

        Act("click reset");
        Assert.Equal(1, Find<GameState>().GetLevel());
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.Null(GameObject.Find("ResetButton"));
        AssertNear(new Vector3(0, 0, 0), TankAt());

        // Reset brings the level back to 1 whatever the static counter held.
        GameState.currentLevel = 3;
        Find<GameState>().Reset();
        Assert.Equal(1, Find<GameState>().GetLevel());
    }

    [Fact]
    public void AnExplosionLeavesItsMarkAndGoes()
    {
        // Fired along -x from z 2, the shell meets the hazard box spanning x -3.5 to -2.5; with
        // the shell's 0.2 box they overlap once it passes x -2.4, near where the scorch must lie.
        Act("click start", "click console", "MOVE 2", "ROT L", "FIRE");

        // The explosion is gone after its one-second event while its scorch stays.
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        GameObject scorch = GameObject.Find("Scorch(Clone)");
        Assert.InRange(scorch.transform.position.x, -2.7f, -2.3f);
    }

    [Fact]
    public void MoveTakesOneToNineSpaces()
    {
        // 0 and 10 are both rejected with the syntax error, so the tank stays at the origin.
        Act("click start", "click console", "MOVE 0", "MOVE 10");

        Assert.EndsWith("MOVE 0\n?SYNTAX  ERROR\nREADY.\nMOVE 10\n?SYNTAX  ERROR\nREADY.\n", Find<CustomInputField>().text);
        AssertNear(new Vector3(0, 0, 0), TankAt());
    }

    [Fact]
    public void AbotMovesOnOnlyForTheFirstMoveAndVisitOfTheTutorial()
    {
        Act("click start", "click console", "MOVE");
        // A MOVE before the tutorial does not count as its first move.
        Assert.False(Find<DialogueTrigger>().completedMove);

        StartTutorial();
        Animator dialogue = Find<DialogueTrigger>().GetComponent<Animator>();
        // From z 1, turning about and moving twice puts the tank at z -1; stateInt rises to 2 only
        // once, not once per move.
        Act("ROT L", "ROT L", "MOVE", "MOVE");
        Assert.Equal(2, dialogue.GetInteger("stateInt"));
        Assert.StartsWith("Good... good.", AbotSays());

        // MOVE 5 from z -1 enters the zone at z 4 and lifts stateInt to 3; backing out to z 2,
        // outside the 2.1 to 5.9 overlap, and returning to z 4 does not raise it again.
        Act("ROT R", "ROT R", "MOVE 5", "ROT L", "ROT L", "MOVE 2", "ROT R", "ROT R", "MOVE 2");
        Assert.True(GameObject.Find("WarpZone1").GetComponent<ExitZone>().inZone);
        Assert.Equal(3, dialogue.GetInteger("stateInt"));
        Assert.StartsWith("Ok youre in the warp zone now", AbotSays());
    }
}
