/*
 * Extends the UI input field with two public flags: Focused moves the caret to the text end once
 * after activation, and Deactivated, set on deselect, is read by C64CanvasControl and cleared on
 * the next click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomInputField : InputField
{
    public bool Focused;
    public bool Deactivated;

    public void ActivateInputField()
    {
        Focused = true;
        base.ActivateInputField();
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        Deactivated = true;
        base.DeactivateInputField();
        base.OnDeselect(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if(Deactivated)
        {
            MoveTextEnd(true);
            Deactivated = false;
        }

        base.OnPointerClick(eventData);
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // Focused is cleared after a single use, so the caret move happens only in the frame after
        // ActivateInputField.
        if (Focused)
        {
            MoveTextEnd(true);
            Focused = false;
        }
    }
}
