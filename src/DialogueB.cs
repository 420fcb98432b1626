/*
 * Returns the same one-line array for the second bot, whatever state is passed.
 */
using UnityEngine;

public class DialogueB : MonoBehaviour
{
    private string[] sentences;

    private string[] listOfStrings = { "Yep, Im here, mostly just for sarcastic humor really." };

    public string[] GetSentences(int state)
    {
        return listOfStrings;
    }
}
