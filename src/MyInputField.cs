/*
 * An InputField that raises onInputFieldStartEdit when it is clicked while isEditing is false, and
 * that can also be opened from code.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class MyInputField : InputField
{
    
    public delegate void InputFieldStartEditHandler();

    public event InputFieldStartEditHandler onInputFieldStartEdit;

    public bool isEditing = false;
    
    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData e)
    {
        if(!isEditing && onInputFieldStartEdit != null)
        {
            onInputFieldStartEdit();
        }

        base.OnPointerClick(e);
    }

    public void CustomStartEdit()
    {
        EventSystem.current.SetSelectedGameObject(gameObject, null);
        // Selecting first and then calling the base click starts editing without raising the
        // event.
        base.OnPointerClick(new PointerEventData(EventSystem.current));
    }
}
