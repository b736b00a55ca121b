/*
 * Maps keys of type T to State objects that hold enter, update and exit handlers, and switches
 * between them. SetState runs the old state's exit, then the new state's enter, and caches the new
 * state's update so UpdateState can call it each frame.
 */
using System;
using System.Collections.Generic;

public class StateMachine<T>
{
    private State.Handle OnUpdate;
    private Dictionary<T, State> States;

    public StateMachine()
    {
        States = new Dictionary<T, State>();
    }

    public T ActiveStateEnum { get; private set; }
    public State ActiveState { get { return States[ActiveStateEnum]; } }

    /// <summary>
    /// Write-only: each key can be registered once, and a second assignment throws.
    /// </summary>
    public State this[T newStateName]
    {
        set
        {
            if (!States.ContainsKey(newStateName))
            {
                States.Add(newStateName, value);
            }
            else
            {
                throw new Exception("You have already defined a state with name: " + newStateName + "!");
            }
        }
    }

    public void UpdateState()
    {
        if (OnUpdate != null) { OnUpdate(); }
    }

    public void SetState(T newOne)
    {
        // Before any switch, the active key is default(T), so that key must be registered or this
        // lookup throws.
        if (ActiveState.onExit != null)
        {
            ActiveState.onExit();
        }

        ActiveStateEnum = newOne;

        if (!(States.ContainsKey(newOne)))
        {
            throw new Exception("You are trying to enter state: " + newOne + ", but it does not exist!");
        }
        
        if (ActiveState.onEnter != null)
        {
            ActiveState.onEnter();
        }

        // A state made without an update handler leaves this null, so UpdateState does nothing.
        OnUpdate = ActiveState.onUpdate;
    }
}

/// <summary>
/// Stores concrete methods triggered upon State events
/// </summary>
public class State
{
    public delegate void Handle();
    public delegate void StateHandle(int valChange);
    public delegate void BoolHandle(bool visible);
    public Handle onEnter, onExit, onUpdate;

    public State(Handle enter, Handle update, Handle exit)
    {
        onEnter = enter;
        onUpdate = update;
        onExit = exit;
    }

    /// <summary>
    /// Shorter constructors pass null for the handlers they leave out.
    /// </summary>
    public State(Handle enter, Handle update) : this(enter, update, null) { }

    public State(Handle enter) : this(enter, null, null) { }
}
