/*
 * Shows the game's version on a button: the label starts as the shared base version, then the Itch
 * checker's callback replaces it and, when it passes a click action, adds that action as a button
 * listener.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameVersionDisplay : MonoBehaviour
{
    public GameVersionChecker itchChecker;
    public GameVersionChecker steamChecker;
    private GameVersionChecker selectedChecker;

    public TextMeshProUGUI text;
    public Button button;

    private void Start()
    {
        InitButton();

        selectedChecker = itchChecker;
        // With no checker asset assigned, the null-conditional call skips the request and the base
        // version stays shown.
        selectedChecker?.GetVersionText(UpdateButton);
    }

    private void InitButton()
    {
        text.text = GameVersionChecker.baseVersion;
    }

    private void UpdateButton(string newText, System.Action onClick)
    {
        text.text = newText;

        if (onClick == null)
        {
            return;
        }

        button.onClick.AddListener(delegate
        {
            onClick?.Invoke();
        });
    }
}
