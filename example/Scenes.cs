/*
 * Builds both scenes in code and registers them with the SceneManager, so loading a scene clears
 * the engine and runs one of these methods to create every object and link the scripts expect.
 * LD46GameScene builds objects before the components that take references to them: the console,
 * projectile, tank, warp zone and panels all exist before their fields are filled in. Make, Box,
 * WarpZone, Animate and Button are the shared helpers, and objects that start hidden are
 * deactivated right after they are built.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The scenes in build order, laid out as the editor's scene files hold them. Missing art is a blank placeholder.
public static class Scenes
{
    /// <summary>
    /// Starting text of the console field; the tests check only how the field's text ends, after
    /// commands are added to it.
    /// </summary>
    public const string C64Text = "\n    **** COMMODORE 64 BASIC V2 ****\n\n 64K RAM SYSTEM  38911 BASIC BYTES FREE\n\nREADY.\n";

    // Hands the scenes to the engine and loads the first
    public static void Load()
    {
        // Clearing first lets Load run again, as each test's constructor does, without duplicate
        // entries, so index 0 is always Title.
        SceneManager.buildScenes.Clear();
        SceneManager.buildScenes.Add(("Title", Title));
        SceneManager.buildScenes.Add(("LD46GameScene", LD46GameScene));
        SceneManager.LoadScene(0);
    }

    public static void Title()
    {
        // The title scene holds only this button, whose click runs ButtonStart.StartPressed.
        GameObject start = Make("StartButton", null, 0, 0, 0);
        Button(start, start.AddComponent<ButtonStart>().StartPressed);
    }

    public static void LD46GameScene()
    {
        // ABOT AND HIS PANELS
        GameObject aPanel = Make("APanel", null, 0, 0, 0);
        // The Animator here reads an unset bool as false, so panel A reports Closed until next is
        // set.
        Animate(aPanel, anim => anim.GetBool("next") ? "Open" : "Closed");
        GameObject bPanel = Make("BPanel", null, 0, 0, 0);
        // This rule ignores every parameter, so panel B always reports Closed.
        Animate(bPanel, anim => "Closed");
        GameObject abot = Make("ABOT", aPanel, 0, 0, 0);
        Animate(abot, anim => anim.GetBool("angry") ? "Angry" : "Talking");
        GameObject nextButton = Make("NextButton", aPanel, 0, 0, 0);
        GameObject resetButton = Make("ResetButton", null, 0, 0, 0);
        resetButton.SetActive(false);

        // THE MONITOR: THE C64 CONSOLE UNDER THE FUZZ
        GameObject monitor = Make("C64Canvas", null, 0, 0, 0);
        GameObject c64Screen = Make("C64Screen", monitor, 0, 0, 0);
        // The console starts hidden behind the fuzz; DialogueTrigger is given both screens further
        // down.
        c64Screen.SetActive(false);
        GameObject inputField = Make("C64InputField", c64Screen, 0, 0, 0);
        CustomInputField field = inputField.AddComponent<CustomInputField>();
        field.text = C64Text;
        TextInputControl console = inputField.AddComponent<TextInputControl>();
        // Each finished edit hands the field's whole text to ReadCommand, whose tank, turret,
        // muzzle and projectile are set in the tank section.
        field.onEndEdit.AddListener(console.ReadCommand);
        GameObject fuzzScreen = Make("FuzzScreen", monitor, 0, 0, 0);
        fuzzScreen.AddComponent<Image>();
        fuzzScreen.AddComponent<PlayImages>().sprites = new[] { new Sprite { name = "Fuzz1" }, new Sprite { name = "Fuzz2" }, new Sprite { name = "Fuzz3" } };
        C64CanvasControl canvasControl = monitor.AddComponent<C64CanvasControl>();
        canvasControl.inField = field;
        // C64CanvasControl toggles the field's focus on a click and needs inField, set on the line
        // above.
        Button(monitor, canvasControl.ToggleFieldSelect);

        // PREFABS, KEPT OUT OF PLAY
        GameObject prefabs = Make("Prefabs", null, 0, 0, 0);
        // The templates sit under this inactive parent, so they stay out of play while copies of
        // them are spawned.
        prefabs.SetActive(false);
        GameObject explosion = Make("Explosion", prefabs, 0, 0, 0);
        // The animator event below sends RemoveObj one second after the explosion starts playing;
        // a Scorch copy is what stays behind.
        explosion.AddComponent<SimpleRemove>().addOnDeath = Make("Scorch", prefabs, 0, 0, 0);
        Animator blast = explosion.AddComponent<Animator>();
        blast.eventFunction = "RemoveObj";
        blast.eventTime = 1.0f;
        GameObject projectile = Make("Projectile", prefabs, 0, 0, 0);
        projectile.tag = "Projectile";
        Box(projectile, 0.2f, false);
        projectile.AddComponent<Projectile>().explosion = explosion;

        // THE TANK
        GameObject tank = Make("Tank", null, 0, 0, 0);
        tank.tag = "Tank";
        Box(tank, 0.8f, false);
        tank.AddComponent<TankCollision>();
        // The turret sits 0.5 above the tank and the muzzle 1 ahead of the turret along z, so with
        // the tank at z 2 a shot aimed along z starts at (0, 0.5, 3).
        GameObject turret = Make("Turret", tank, 0, 0.5f, 0);
        console.tank = tank;
        console.turret = turret;
        console.muzzle = Make("Muzzle", turret, 0, 0, 1);
        console.projectile = projectile;

        // THE LEVELS, EACH WITH A BLUE WARP ZONE BUT THE LAST
        GameObject level1 = Make("Level1", null, 0, 0, 0);
        // Only level 1's zone is kept, for the dialogue manager.
        GameObject exitZone1 = WarpZone(level1, 0);
        // A solid block 3 to the left at z 2: MOVE 2, ROT L, MOVE 3 drives the tank into it.
        Box(Make("GlowingHazard", level1, -3, 0, 2), 1, false);
        // 3 to the right at z 2, so MOVE 2, TUR R, FIRE hits it.
        GameObject crate = Make("Crate", level1, 3, 0, 2);
        Box(crate, 1, false);
        crate.AddComponent<ShatterOnHit>().debrisObj = Make("CrateDebris", prefabs, 0, 0, 0);
        GameObject level2 = Make("Level2", null, 0, 0, 0);
        WarpZone(level2, 20);
        Box(Make("GlowingHazard", level2, 17, 0, 2), 1, false);
        GameObject level3 = Make("Level3", null, 0, 0, 0);
        WarpZone(level3, 40);
        GameObject level4 = Make("Level4", null, 0, 0, 0);
        // Levels 2 to 4 are filled first and then hidden, along with their zones and hazards.
        level2.SetActive(false);
        level3.SetActive(false);
        level4.SetActive(false);
        // Four ahead of the level 4 spawner at x 60, the same offset each earlier level gives its
        // warp zone from where the tank arrives.
        GameObject win = Make("Win", null, 60, 0, 4);
        win.SetActive(false);

        // THE CAMERAS AND THE VIEW SCREEN BUTTONS
        Camera followCam = Make("FollowCamera", null, 0, 5, -6).AddComponent<Camera>();
        SmoothFollow follow = followCam.gameObject.AddComponent<SmoothFollow>();
        follow.targetObj = tank;
        follow.lookTarget = tank;
        follow.smoothSpeed = 0.1f;
        Camera topCam = Make("TopCamera", null, 0, 20, 2).AddComponent<Camera>();
        // A child of the turret, so it turns with it.
        Camera tankCam = Make("FollowCamera2", turret, 0, 1, 0).AddComponent<Camera>();
        CameraManager cameraManager = Make("CameraManager", null, 0, 0, 0).AddComponent<CameraManager>();
        cameraManager.followCam = followCam;
        cameraManager.topCam = topCam;
        cameraManager.tankCam = tankCam;
        cameraManager.rt = new RenderTexture { name = "ViewScreen" };
        // One button per camera, named from its object, e.g. TopCameraButton.
        foreach (Camera cam in new[] { followCam, topCam, tankCam })
        {
            CameraSwitch camSwitch = Make(cam.name + "Button", null, 0, 0, 0).AddComponent<CameraSwitch>();
            camSwitch.assignCamera = cam;
            Button(camSwitch.gameObject, camSwitch.SwitchToCamera);
        }

        // THE GAME STATE
        GameState gameState = Make("GameState", null, 0, 0, 0).AddComponent<GameState>();
        // Both arrays are indexed by level minus 2: reaching level 3 uses index 1, putting the
        // tank at (40, 0, 0) and the top camera at (40, 20, 2).
        gameState.levelSpawners = new[] { Make("Level2Spawner", null, 20, 0, 0), Make("Level3Spawner", null, 40, 0, 0), Make("Level4Spawner", null, 60, 0, 0) };
        gameState.topCamLocations = new[] { Make("Level2TopCam", null, 20, 20, 2), Make("Level3TopCam", null, 40, 20, 2), Make("Level4TopCam", null, 60, 20, 2) };
        gameState.tank = tank;
        gameState.topCam = topCam.gameObject;
        gameState.win = win;
        gameState.inputField = inputField;
        gameState.level1 = level1;
        gameState.level2 = level2;
        gameState.level3 = level3;
        gameState.level4 = level4;
        Button(resetButton, gameState.RestartScene);

        // THE DIALOGUE
        GameObject dialogue = Make("Dialogue", null, 0, 0, 0);
        string[] states = { "StartState", "OpeningDialogue", "Level1Dialogue", "Level1_2Dialogue", "Level2Dialogue", "Level3Dialogue", "Level4Dialogue" };
        // dead overrides everything; otherwise stateInt indexes states, e.g. 2 gives
        // Level1Dialogue, and 7 or more gives End.
        Animate(dialogue, anim => anim.GetBool("dead") ? "Dead" : anim.GetInteger("stateInt") < states.Length ? states[anim.GetInteger("stateInt")] : "End");
        DialogueTrigger dialogueTrigger = dialogue.AddComponent<DialogueTrigger>();
        dialogueTrigger.APanel = aPanel;
        dialogueTrigger.BPanel = bPanel;
        dialogueTrigger.C64Screen = c64Screen;
        dialogueTrigger.FuzzScreen = fuzzScreen;
        dialogueTrigger.ResetButton = resetButton;
        DialogueManager dialogueManager = dialogue.AddComponent<DialogueManager>();
        dialogueManager.nextButton = nextButton;
        dialogueManager.exitZone1 = exitZone1;
        dialogueManager.abotObj = abot;
        dialogueManager.nameText = Make("NameText", aPanel, 0, 0, 0).AddComponent<Text>();
        dialogueManager.nameText.text = "ABOT";
        dialogueManager.dialogueText = Make("DialogueText", aPanel, 0, 0, 0).AddComponent<Text>();
        dialogueManager.dialogueText2 = Make("DialogueText2", bPanel, 0, 0, 0).AddComponent<Text>();
        dialogue.AddComponent<DialogueA>();
        dialogue.AddComponent<DialogueB>();
        Button(nextButton, dialogueManager.DisplayNextSentenceA);
    }

    private static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        GameObject obj = new GameObject(name);
        // Reading parent.transform on null would throw, so no parent makes a root object.
        obj.transform.parent = parent ? parent.transform : null;
        // Local to the parent, so a turret child's offset turns and moves with the turret.
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    private static void Box(GameObject obj, float size, bool isTrigger)
    {
        Collider box = obj.AddComponent<Collider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = isTrigger;
    }

    // A FEW SPACES AHEAD OF WHERE THE TANK ARRIVES
    private static GameObject WarpZone(GameObject level, float x)
    {
        // Named from the level name's sixth character on, so Level1 gives WarpZone1, the name the
        // tests look up.
        GameObject zone = Make("WarpZone" + level.name.Substring(5), level, x, 0, 4);
        // As a trigger it is no hit; with the tank's 0.8 box the two overlap while the tank is
        // within (3 + 0.8) / 2 = 1.9 of z 4, from z 2.1 to 5.9.
        Box(zone, 3, true);
        zone.AddComponent<ExitZone>();
        return zone;
    }

    private static void Animate(GameObject obj, Func<Animator, string> controller)
    {
        // The rule gives a state name whenever a script reads the animator's current state.
        obj.AddComponent<Animator>().controller = controller;
    }

    private static void Button(GameObject obj, Action onClick)
    {
        obj.AddComponent<Button>().onClick.AddListener(onClick);
    }
}
