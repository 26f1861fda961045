// Stand-in for the Input System package's UnityEngine.InputSystem.InputAction, its CallbackContext and phases.
using System;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }

    public sealed class InputAction
    {
        private InputActionPhase m_Phase = InputActionPhase.Waiting;
        private object m_Value;

        public InputAction(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        public bool enabled { get; private set; }

        public InputActionPhase phase => enabled ? m_Phase : InputActionPhase.Disabled;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public TValue ReadValue<TValue>() where TValue : struct => m_Value is TValue value ? value : default;

        public void Enable()
        {
            enabled = true;
        }

        /// <summary>
        /// An action in progress is canceled first, as when its device lets go.
        /// </summary>
        public void Disable()
        {
            Release();
            enabled = false;
        }

        /// <summary>
        /// Host only: actuates the action with a value (a Vector2, a float, or null for none).
        /// Raises started (unless already in progress) then performed; nothing while disabled.
        /// </summary>
        public void Press(object value = null)
        {
            if (!enabled)
                return;

            m_Value = value;
            if (m_Phase == InputActionPhase.Waiting)
                Raise(started, InputActionPhase.Started);
            Raise(performed, InputActionPhase.Performed);
        }

        /// <summary>
        /// Host only: lets go of the action; raises canceled with the value reset to default.
        /// </summary>
        public void Release()
        {
            if (!enabled || m_Phase == InputActionPhase.Waiting)
                return;

            m_Value = null;
            Raise(canceled, InputActionPhase.Canceled);
            m_Phase = InputActionPhase.Waiting;
        }

        private void Raise(Action<CallbackContext> callbacks, InputActionPhase callbackPhase)
        {
            m_Phase = callbackPhase;
            callbacks?.Invoke(new CallbackContext(this, callbackPhase, m_Value));
        }

        public readonly struct CallbackContext
        {
            private readonly object m_Value;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value)
            {
                this.action = action;
                this.phase = phase;
                m_Value = value;
            }

            public InputAction action { get; }
            public InputActionPhase phase { get; }
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            public TValue ReadValue<TValue>() where TValue : struct => m_Value is TValue value ? value : default;
        }
    }
}
