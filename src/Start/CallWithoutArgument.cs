using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An event entry that calls methods without the event's argument, as a scene's inspector entry
/// can: the settings dialog's Dropdown calls OnValueChanged, which calls LanguageDropdownHandler.
/// A component, so that a copy of the dialog calls its own handler.
/// </summary>
public class CallWithoutArgument : MonoBehaviour
{
    public UnityEvent call = new UnityEvent();

    public void OnValueChanged(int value)
    {
        call.Invoke();
    }
}
