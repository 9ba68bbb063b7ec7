using UnityEngine;

/**
 * Base state class
 */
public class State<T>
{
    public virtual void Enter(T obj) { }

    public virtual void Execute(T obj) { }
    
    public virtual void Exit(T obj) { }
}

/**
 * State machine class
 */
public class StateMachine<T>
{
    /// <summary>
    /// Generic state machine that calls Enter, Execute and Exit on State objects for a single
    /// target. A null state is allowed and does nothing.
    /// </summary>
    private State<T> m_currentState;
    private State<T> m_previousState;

    private State<T> m_stateToEnter;
    private float m_stateSwitchTimer;

    private T m_target = default(T);

    public StateMachine(T target, State<T> initialState)
    {
        m_target = target;
        State = initialState;
    }

    public void Update()
    {
        // A delayed switch is applied before Execute, so on the frame it fires the new state
        // already executes.
        UpdateDelayedStateSwitch();

        //execute the current state, unless it's null
        if (m_currentState != null)
        {
            m_currentState.Execute(m_target);
        }
    }

    /*
     * MARK: Delayed State Switch
     */

    public void DelayedStateSwitch(State<T> state, float delay)
    {
        // When the requested state is already current, any pending switch is cancelled and the
        // request is dropped.
        if (state == m_currentState)
        {
            CancelDelayedStateSwitch();
            return;
        }

        // Asking again for the same pending state does not restart its timer.
        if (state == m_stateToEnter)
            return;

        m_stateToEnter = state;
        m_stateSwitchTimer = delay;
    }

    private void UpdateDelayedStateSwitch()
    {
        // A delay of zero or less is never counted down, so such a switch never fires.
        if (m_stateSwitchTimer > 0)
        {
            m_stateSwitchTimer -= Time.deltaTime;

            if (m_stateSwitchTimer <= 0)
                State = m_stateToEnter;
        }
    }

    public void CancelDelayedStateSwitch()
    {
        m_stateToEnter = null;
        m_stateSwitchTimer = 0;
    }

    /*
     *  MARK: Getters and setters
     */

    public State<T> State
    {
        get { return m_currentState; }
        // Order is: Exit the old state, record it as previous, then Enter the new one. Setting the
        // same state runs Exit and Enter again. Any pending delayed switch is always cleared.
        set
        {
            //turn off current state if it isn't null
            if (m_currentState != null)
            {
                m_currentState.Exit(m_target);
            }

            //store the current state as the previous state, then switch to the new state
            m_previousState = m_currentState;
            m_currentState = value;

            //enter the new state if it isn't null
            if (m_currentState != null)
            {
                m_currentState.Enter(m_target);
            }

            //cancel any delayed state switches
            CancelDelayedStateSwitch();
        }
    }

    public State<T> Previous { get { return m_previousState; } }
};
