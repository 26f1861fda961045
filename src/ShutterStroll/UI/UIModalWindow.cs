/*
 * Shows a question with two answers and reports which one was picked. Show fills the title, text
 * and both button labels, keeps the callback and opens the screen. Choose hides the window, then
 * passes the callback the index of the pressed button.
 */
using System;
using TMPro;
using UnityEngine;

namespace ShutterStroll.UI
{
    /// <summary>
    /// A question with two answers. The buttons target Choose with 0 for the first and 1 for the
    /// second.
    /// </summary>
    public class UIModalWindow : UIScreen
    {
        public static UIModalWindow Instance;

        [SerializeField] private TextMeshProUGUI m_Title;
        [SerializeField] private TextMeshProUGUI m_Text;
        [SerializeField] private TextMeshProUGUI m_FirstButtonText;
        [SerializeField] private TextMeshProUGUI m_SecondButtonText;

        private Action<int> m_OnChoice;

        protected override void Awake()
        {
            base.Awake();
            // Instance points at the window that woke most recently; each Awake overwrites it.
            Instance = this;
        }

        public void Show(string title, string text, string firstButton, string secondButton, Action<int> onChoice)
        {
            m_Title.text = title;
            m_Text.text = text;
            m_FirstButtonText.text = firstButton;
            m_SecondButtonText.text = secondButton;
            m_OnChoice = onChoice;
            Show();
        }

        public void Choose(int button)
        {
            // The window is hidden before the callback runs. The callback stays stored, so a later
            // Choose without a new Show calls the same one again.
            Hide();
            m_OnChoice(button);
        }
    }
}
