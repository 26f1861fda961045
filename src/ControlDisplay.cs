/*
 * Shows one control binding as an action label and a key label, copying the serialized strings
 * into both text fields and into the object's name whenever Unity validates the component in the
 * editor.
 */
using TMPro;
using UnityEngine;

public class ControlDisplay : MonoBehaviour
{
    public string ActionName;
    public string Key;

    public TextMeshProUGUI actionText;
    public TextMeshProUGUI keyText;
    
    private void OnValidate()
    {
        gameObject.name = GetActionString();
        actionText.text = GetActionString();
        keyText.text = GetKeyString();
    }

    public string GetKeyString()
    {
        return Key;
    }
    
    public string GetActionString()
    {
        return ActionName;
    }
}
