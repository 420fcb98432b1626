/*
 * Runs the dialogue stages from an Animator. Each frame, Update maps the name of the current
 * layer-0 state to the State enum. Once the stage's delay has passed, it asks DialogueManager to
 * read that stage's lines every frame. Gameplay events such as the first MOVE command, reaching
 * the exit area and each level start add one to the animator's stateInt, lower the delay and reset
 * the manager's counter. The class also swaps the console between the live screen and the fuzz
 * screen.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    private DialogueA dialogueA;
    private DialogueB dialogueB;
    private DialogueManager dManager;

    public bool dialogueAActive; // HASNT BEEN USED YET
    public GameObject APanel;
    public GameObject BPanel;
    public GameObject C64Screen;
    public GameObject FuzzScreen;
    public GameObject ResetButton;
    /// <summary>
    /// The wait in seconds is 2 before the panel opens, then 1, then 0.5 after each gameplay event.
    /// </summary>
    private float delay;
    /// <summary>
    /// Time is added only while it has not passed the delay, and it is never reset. For example, it
    /// ends the start wait just above 2, so the later 1.0 and 0.5 delays have already passed and
    /// each stage acts on its first frame.
    /// </summary>
    private float elapsed;

    private Animator anim;
    private Animator animA;
    private Animator animB;

    public int animState;
    public int iterator;

    /// <summary>
    /// Makes the start-state action happen once. The opening stage also sets it, but only the start
    /// state reads it.
    /// </summary>
    private bool actionComplete;
    public bool completedMove;
    public bool tutorialStarted;
    public bool tutorialExitPart;

    /// <summary>
    /// Set every frame from the animator's current state name.
    /// </summary>
    private State _state;

    // Start is called before the first frame update
    void Start()
    {
        dManager = GetComponent<DialogueManager>();

        animA = APanel.GetComponent<Animator>();
        animB = BPanel.GetComponent<Animator>();
        anim = GetComponent<Animator>();
        animState = anim.GetInteger("stateInt");

        dialogueA = GetComponent<DialogueA>();
        dialogueB = GetComponent<DialogueB>();
        delay = 2.0f;

    }
    private void Update()
    {

        // During a transition this still reports the state being left.
        AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (animStateInfo.IsName("StartState"))
        {
            _state = State.StartState;
        }
        else if (animStateInfo.IsName("OpeningDialogue"))
        {
            _state = State.OpeningDialogue;
        }
        else if (animStateInfo.IsName("Level1Dialogue"))
        {
            _state = State.Level1Dialogue;
        }
        else if (animStateInfo.IsName("Level1_2Dialogue"))
        {
            _state = State.Level1_2Dialogue;
        }
        else if (animStateInfo.IsName("Level2Dialogue"))
        {
            _state = State.Level2Dialogue;
        }
        else if (animStateInfo.IsName("Level3Dialogue"))
        {
            _state = State.Level3Dialogue;
        }
        else if (animStateInfo.IsName("Level4Dialogue"))
        {
            _state = State.Level4Dialogue;
        }
        else if (animStateInfo.IsName("End"))
        {
            _state = State.End;
        }
        else if (animStateInfo.IsName("Dead"))
        {
            _state = State.Dead;
        }
        else
        {
            _state = State.Null;
        }



        // Null, Dead and End all fall to the default branch, so no dialogue is read in those
        // states.
        switch (_state)
        {
            case State.StartState:

                // After more than 2 seconds this opens bot A's panel and adds one to stateInt
                // itself. It is the only stage change not caused by a gameplay event.
                if (!actionComplete)
                {
                    if (elapsed > delay)
                    {
                        OpenBotADialogue();
                        delay = 1.0f;
                        actionComplete = true;
                        anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
                    }
                    else
                    {
                        elapsed = elapsed + Time.deltaTime;
                    }
                }
                break;

            case State.OpeningDialogue:

                // From the opening on, each stage calls its read method every frame once elapsed
                // is past delay. DialogueManager ignores every call after the first sentence
                // because its counter is no longer 0.
                if (elapsed > delay)
                {
                    TriggerADialogueIntro();
                    delay = 1.0f;
                    actionComplete = true;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }
                break;

            case State.Level1Dialogue:

                if (elapsed > delay)
                {
                    TriggerADialogueLevel1();
                    delay = 1.0f;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }
                break;

            case State.Level1_2Dialogue:

                if (elapsed > delay)
                {
                    TriggerADialogueLevel1_2();
                    delay = 1.0f;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }

                break;

            case State.Level2Dialogue:

                if (elapsed > delay)
                {
                    TriggerADialogueLevel2();
                    delay = 1.0f;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }

                break;

            case State.Level3Dialogue:

                if (elapsed > delay)
                {
                    TriggerADialogueLevel3();
                    delay = 1.0f;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }

                break;

            case State.Level4Dialogue:

                if (elapsed > delay)
                {
                    TriggerADialogueLevel4();
                    delay = 1.0f;
                }
                else
                {
                    elapsed = elapsed + Time.deltaTime;
                }

                break;

            default:
                break;
        }
    }

    public void OpenBotADialogue()
    {
        animA.SetTrigger("next");
    }

    /// <summary>
    /// Each Trigger method passes this object's DialogueA to the matching DialogueManager reader.
    /// </summary>
    public void TriggerADialogueIntro()
    {
        dManager.ReadDialogueOpening(dialogueA);
    }

    public void TriggerADialogueLevel1()
    {
        dManager.ReadDialogueLevel1(dialogueA);
    }
    public void TriggerADialogueLevel1_2()
    {
        dManager.ReadDialogueLevel1_2(dialogueA);
    }

    public void TriggerADialogueLevel2()
    {
        dManager.ReadDialogueLevel2(dialogueA);
    }

    public void TriggerADialogueLevel3()
    {
        dManager.ReadDialogueLevel3(dialogueA);
    }

    public void TriggerADialogueLevel4()
    {
        dManager.ReadDialogueLevel4(dialogueA);
    }

    /// <summary>
    /// Called from C64CanvasControl, from DialogueManager's Update and when level one loads.
    /// Repeating it changes nothing further.
    /// </summary>
    public void ActivateScreen()
    {
        C64Screen.SetActive(true);
        FuzzScreen.SetActive(false);
    }

    public void TutorialStarted()
    {
        tutorialStarted = true;
    }
    /// <summary>
    /// Ends the tutorial's MOVE step. This method has no guard, unlike ExitAreaReached, so each
    /// call adds one to stateInt again and clears the manager's queue.
    /// </summary>
    public void MoveCommandRecieved()
    {
        completedMove = true;
        delay = 0.5f;
        anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
        dManager.ResetCounter();
    }

    public void ExitAreaReached()
    {
        // Only the first entry into the exit area moves the stage on, and later entries do
        // nothing.
        if (!tutorialExitPart)
        {
            Debug.Log("Exit area called");
            delay = 0.5f;
            anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
            dManager.ResetCounter();
            tutorialExitPart = true;
        }
    }

    /// <summary>
    /// GameState.NextLevel calls Level2Started, Level3Started and Level4Started after moving the
    /// tank. Each adds one to stateInt and resets the manager.
    /// </summary>
    public void Level2Started()
    {
        delay = 0.5f;
        anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
        dManager.ResetCounter();
    }

    public void Level3Started()
    {
        delay = 0.5f;
        anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
        dManager.ResetCounter();
    }

    public void Level4Started()
    {
        delay = 0.5f;
        anim.SetInteger("stateInt", anim.GetInteger("stateInt") + 1);
        dManager.ResetCounter();
    }

    /// <summary>
    /// Empties the manager's queue and stops typing first, then undoes ActivateScreen and shows the
    /// reset button.
    /// </summary>
    public void PlayerDied()
    {
        GetComponent<DialogueManager>().PlayerJustDiedYo();
        anim.SetBool("dead", true);
        C64Screen.SetActive(false);
        FuzzScreen.SetActive(true);
        ResetButton.SetActive(true);
    }

    /// <summary>
    /// Null stands for any animator state whose name is not listed in Update.
    /// </summary>
    public enum State 
    {
        StartState,
        OpeningDialogue,
        Level1Dialogue,
        Level1_2Dialogue,
        Level2Dialogue,
        Level3Dialogue,
        Level4Dialogue,
        Null,
        Dead,
        End
    }

}
