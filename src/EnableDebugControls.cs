/*
 * Switches on the Debug action map of the attached PlayerInput.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class EnableDebugControls : MonoBehaviour
{
    void Awake()
    {
        GetComponent<PlayerInput>().actions.FindActionMap("Debug").Enable();
    }
}
