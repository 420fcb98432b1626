/*
 * Feeds the first bot's lines to the dialogue panel one at a time. Each ReadDialogue method loads
 * one stage's lines from DialogueA into a queue once, then shows a sentence. Each sentence is
 * typed out one character per frame and adds one to BotAState. Update reads that counter every
 * frame to show or hide the NEXT button and to fire screen and tutorial events at fixed sentence
 * numbers. DialogueTrigger resets the counter and queue between stages, and the stage flags stop a
 * stage from loading twice and pick which Update block runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    private DialogueTrigger dTrigger;
    /// <summary>
    /// Holds the sentences still to show for the current stage, in the same order as the DialogueA
    /// array.
    /// </summary>
    private Queue<string> sentences = new Queue<string>();
    private Queue<string> sentences2 = new Queue<string>();

    private string[] sentencesA;
    private string[] sentencesALevel1;
    private string[] sentencesALevel1_2;
    private string[] sentencesALevel2;
    private string[] sentencesALevel3;
    private string[] sentencesALevel4;
    private string[] sentencesB;

    public GameObject nextButton;
    public GameObject exitZone1;

    public GameObject abotObj;

    public Text nameText;

    public Text dialogueText;
    public Text dialogueText2;

    /// <summary>
    /// Counts the sentences started in the current stage, and ResetCounter sets it back to 0. The
    /// ReadDialogue methods do anything only while it is 0.
    /// </summary>
    public int BotAState;
    public int BotBState;

    private bool inTutorial;
    /// <summary>
    /// Each stage flag is set once that stage's lines are queued and is never cleared here. So each
    /// stage loads only once per scene load, and the flag also tells Update the stage has been
    /// reached.
    /// </summary>
    private bool openingProcessed;
    private bool level1Processed;
    private bool level1_2Processed;
    private bool level2Processed;
    private bool level3Processed;
    private bool level4Processed;

    // Start is called before the first frame update
    void Start()
    {
        dTrigger = FindObjectOfType(typeof(DialogueTrigger)) as DialogueTrigger;
        nextButton.SetActive(false);
    }

    private void Update()
    {
        // Opening stage. NEXT shows from the first sentence, and the console screen turns on from
        // the fourth. These calls repeat every frame while the condition holds.
        if(openingProcessed && !level1Processed)
        {
            if (BotAState >= 1)
            {
                nextButton.SetActive(true);
            }
            if(BotAState >= 4)
            {
                dTrigger.ActivateScreen();
            }

            // Both the >=1 and >=12 branches run in the same frame, so the later SetActive(false)
            // decides and NEXT stays hidden while the player types MOVE.
            if(BotAState >= 12)
            {
                dTrigger.TutorialStarted();
                nextButton.SetActive(false);
            }
        }

        // Level one stage. NEXT hides at the fifth and last sentence. This block keeps running
        // after level1_2Processed is set, because only level2Processed ends it.
        if(level1Processed && !level2Processed)
        {
            if(BotAState >= 1)
            {
                nextButton.SetActive(true);
            }

            if(BotAState >= 5)
            {
                nextButton.SetActive(false);

                // IF THE TANK IS IN THE WARP ZONE
                if(exitZone1.GetComponent<ExitZone>().inZone)
                {
                    nextButton.SetActive(false);
                }
            }
        }

        // Runs after the level one block in the same frame and overrides its SetActive(true). So
        // NEXT stays hidden for the whole warp-zone stage.
        if (level1_2Processed && !level2Processed)
        {
            nextButton.SetActive(false);
        }

        // Levels two to four each have three sentences. NEXT shows from the first and hides on the
        // third, and each block is limited to its own stage by the next stage's flag.
        if (level2Processed && !level3Processed)
        {
            if (BotAState >= 1)
            {
                nextButton.SetActive(true);
            }

            if(BotAState >= 3)
            {
                nextButton.SetActive(false);
            }
        }

        if(level3Processed && !level4Processed)
        {
            if (BotAState >= 1)
            {
                nextButton.SetActive(true);
            }

            if (BotAState >= 3)
            {
                nextButton.SetActive(false);
            }
        }

        // No later flag closes the final stage, so this block runs until the scene reloads.
        if(level4Processed)
        {
            if (BotAState >= 1)
            {
                nextButton.SetActive(true);
            }
            if (BotAState >= 3)
            {
                nextButton.SetActive(false);
            }
        }
    }

    // STARTING LEVEL DIALOGUE
    // TRIGGERS AFTER ENTERING COLLISIONTRIGGER ON INITIAL LOAD

    public void ReadDialogueOpening(DialogueA dialogue)
    {
        // DialogueTrigger calls this every frame once its delay has passed. Only the first call
        // does anything, because after it BotAState is 1. Later sentences come only through
        // DisplayNextSentenceA.
        if(BotAState == 0)
        {
            if (!openingProcessed)
            {
                Debug.Log("Starting opening convo with " + dialogue.name);
                // Clearing first drops any sentences left over from an earlier stage.
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesA = dialogue.GetSentences(0);
                Debug.Log("Sentances number = " + sentencesA.Length);
                foreach (string sentence in sentencesA)
                {
                    sentences.Enqueue(sentence);
                }

                openingProcessed = true;
            }

            // If the stage was loaded before and ResetCounter has emptied the queue since, this
            // shows nothing.
            DisplayNextSentenceA();
        }
    }

    /// <summary>
    /// An empty queue returns without touching BotAState or the text, so calls past the last
    /// sentence leave that sentence on screen.
    /// </summary>
    public void DisplayNextSentenceA()
    {
        if (sentences.Count == 0)
        {
            return;
        }

        string sentence = sentences.Dequeue();
        // Stopping the running typer first keeps two coroutines from adding to the same text. A
        // sentence cut off this way is replaced, not finished.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    // COROUTINE FUNCTION TO LOOP THROUGH SENTENCE CHARS
    IEnumerator TypeSentence(string sentence)
    {
        // This runs inside StartCoroutine, before the first yield, so BotAState already counts the
        // sentence when DisplayNextSentenceA returns. For example, starting the fourth opening
        // line sets it to 4, and Update turns the screen on that frame or the next.
        BotAState++;
        Debug.Log("BotState: " + BotAState);
        dialogueText.text = "";
        abotObj.GetComponent<Animator>().SetTrigger("play");
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Yielding null waits one frame per character, so a 60-character sentence takes 60
            // frames to type.
            yield return null;
        }
    }

    //LEVEL 1 DIALOGUE
    public void ReadDialogueLevel1(DialogueA dialogue)
    {
        // Stage 1 follows the opening's pattern and also turns the console screen on once while
        // loading.
        if (BotAState == 0)
        {
            if(!level1Processed)
            {
                Debug.Log("Progressing to Level 1");
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesALevel1 = dialogue.GetSentences(1);
                Debug.Log("Sentences number = " + sentencesALevel1.Length);
                foreach (string sentence in sentencesALevel1)
                {
                    sentences.Enqueue(sentence);
                }

                dTrigger.ActivateScreen();
                level1Processed = true;
            }
            
            DisplayNextSentenceA();
        }
    }

    public void ReadDialogueLevel1_2(DialogueA dialogue)
    {
        // Stage 2, the single warp-zone line, uses the same load-once guard that needs the counter
        // at 0.
        if (BotAState == 0)
        {
            if(!level1_2Processed)
            {
                Debug.Log("Progressing to Level 1_2");
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesALevel1_2 = dialogue.GetSentences(2);
                Debug.Log("Sentences number = " + sentencesALevel1_2.Length);
                foreach (string sentence in sentencesALevel1_2)
                {
                    sentences.Enqueue(sentence);
                }

                level1_2Processed = true;
            }

            DisplayNextSentenceA();
        }
    }

    public void ReadDialogueLevel2(DialogueA dialogue)
    {
        // Stage 3, the lines for level two, uses the same guard.
        if (BotAState == 0)
        {
            if (!level2Processed)
            {
                Debug.Log("Progressing to Level 1");
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesALevel2 = dialogue.GetSentences(3);
                Debug.Log("Sentences number = " + sentencesALevel2.Length);
                foreach (string sentence in sentencesALevel2)
                {
                    sentences.Enqueue(sentence);
                }

                level2Processed = true;
            }

            DisplayNextSentenceA();
        }
    }

    public void ReadDialogueLevel3(DialogueA dialogue)
    {
        // Stage 4, the lines for level three.
        if (BotAState == 0)
        {
            if (!level3Processed)
            {
                Debug.Log("Progressing to Level 1");
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesALevel3 = dialogue.GetSentences(4);
                Debug.Log("Sentences number = " + sentencesALevel3.Length);
                foreach (string sentence in sentencesALevel3)
                {
                    sentences.Enqueue(sentence);
                }

                level3Processed = true;
            }

            DisplayNextSentenceA();
        }
    }

    public void ReadDialogueLevel4(DialogueA dialogue)
    {
        // Stage 5, the lines for level four.
        if (BotAState == 0)
        {
            if (!level4Processed)
            {
                Debug.Log("Progressing to Level 1");
                sentences.Clear();

                // actually returns a list of sentences on call
                sentencesALevel4 = dialogue.GetSentences(5);
                Debug.Log("Sentences number = " + sentencesALevel4.Length);
                foreach (string sentence in sentencesALevel4)
                {
                    sentences.Enqueue(sentence);
                }

                level4Processed = true;
            }

            DisplayNextSentenceA();
        }
    }

    /// <summary>
    /// DialogueTrigger calls this at each stage change so the next ReadDialogue call finds the
    /// counter at 0. Clearing the queue drops any unread lines from the stage just left.
    /// </summary>
    public void ResetCounter()
    {
        BotAState = 0;
        sentences.Clear();
    }

    /// <summary>
    /// Stops typing mid-sentence, empties the counter and queue, blanks the text, hides NEXT and
    /// sets the bot's angry animator flag. The stage flags stay set, so later ReadDialogue calls
    /// for stages already loaded find an empty queue.
    /// </summary>
    public void PlayerJustDiedYo()
    {
        StopAllCoroutines();
        ResetCounter();
        dialogueText.text = "";
        nextButton.SetActive(false);
        abotObj.GetComponent<Animator>().SetBool("angry", true);
    }

    private void EndDialogue()
    {
        Debug.Log("End of conversation");
    }

}
