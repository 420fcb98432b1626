/*
 * Toggles keyboard focus on the console input field and, each time it gains focus, has the
 * DialogueTrigger show the console screen in place of the fuzz screen.
 */
using UnityEngine;

public class C64CanvasControl : MonoBehaviour
{
    public CustomInputField inField;

    private bool selected;
    private DialogueTrigger dTrigger;

    // Start is called before the first frame update
    void Start()
    {
        dTrigger = (FindObjectOfType(typeof(DialogueTrigger)) as DialogueTrigger).GetComponent<DialogueTrigger>();
    }

    public void ToggleFieldSelect()
    {
        selected = !selected;

        if (selected)
        {
            if (inField)
            {
                inField.ActivateInputField();
                dTrigger.ActivateScreen();
            }
        }
        else if(!selected)
        {
            if(inField)
            {
                inField.DeactivateInputField();
            }
        }

        Debug.Log("Field select value is now: " + selected.ToString());
        
    }

    private void Update()
    {
        // The field sets Deactivated when deselected, so the next toggle focuses it again instead
        // of turning it off.
        if(inField.Deactivated)
        {
            selected = false;
        }
    }
}
