using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// States keyed by StateID. ChangeState exits the current state and enters the new one; the new
/// state is current before its Enter runs, so Enter may change state again.
/// </summary>
public class FiniteStateMachine<TEntity, TState>
{
    private readonly TEntity _owner;
    private readonly Dictionary<TState, FSMState<TEntity, TState>> _states = new Dictionary<TState, FSMState<TEntity, TState>>();
    private FSMState<TEntity, TState> _currentState;

    public FiniteStateMachine(TEntity owner)
    {
        _owner = owner;
    }

    public void RegisterState(FSMState<TEntity, TState> state)
    {
        state.entity = _owner;
        _states[state.StateID] = state;
    }

    public void ChangeState(TState id)
    {
        FSMState<TEntity, TState> newState;
        if (!_states.TryGetValue(id, out newState))
        {
            Debug.LogError("FSM: state " + id + " is not registered");
            return;
        }

        if (_currentState != null)
            _currentState.Exit();

        _currentState = newState;
        _currentState.Enter();
    }

    /// <summary>
    /// Before the first ChangeState this is the default value of TState.
    /// </summary>
    public TState GetCurrentState()
    {
        return _currentState != null ? _currentState.StateID : default(TState);
    }

    public void Update()
    {
        if (_currentState != null)
            _currentState.Execute();
    }
}
