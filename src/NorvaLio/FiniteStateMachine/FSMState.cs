/*
 * A state machine keyed by state type: each state holds its GameObject and Transform and, when
 * ticked, names the type to move to, which the machine looks up in its dictionary before raising
 * OnStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NorvaLio.FiniteStateMachine
{
    public abstract class FSMState
    {
        protected GameObject gameObject;
        protected Transform transform;

        public FSMState(GameObject obj)
        {
            gameObject = obj; 
            transform = obj.transform;
        }

        /// <summary>
        /// Return null or the state's own type to stay; any other type must be a key in the
        /// machine's dictionary.
        /// </summary>
        public abstract Type Tick();
    }

    [Serializable]
    public class FiniteStateMachine
    {
        public FSMState CurrentState { get; private set; }

        public event Action<FSMState> OnStateChanged;

        private Dictionary<Type, FSMState> _states;

        public FiniteStateMachine(Dictionary<Type, FSMState> states)
        {
            SetStates(states);
        }

        public void SetStates(Dictionary<Type, FSMState> states)
        {
            _states = states;
        }

        // Moves the machine to the next state
        // Automatically gets the first state if machine has no state
        public void Tick()
        {
            // With no current state, the first one the dictionary enumerates is taken without
            // raising OnStateChanged; an empty dictionary makes First throw.
            if (CurrentState == null) CurrentState = _states.Values.First();

            var next = CurrentState?.Tick();
            // if the next state is not null we go to the state 
            if (next != null && next != CurrentState.GetType())
            {
                // The new state is first ticked on the next call to Tick.
                SwitchToNextState(next);
            }
        }

        private void SwitchToNextState(Type type)
        {
            // A type missing from the dictionary throws KeyNotFoundException here.
            CurrentState = _states[type];
            OnStateChanged?.Invoke(CurrentState);
        }

    }
}
