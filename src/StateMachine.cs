/// <summary>
/// Runs an entity's current state and its global state each update, and offers them the
/// telegrams sent to the entity.
/// </summary>
public class StateMachine<entity_type>
{
    private entity_type m_pOwner;
    private State<entity_type> m_pCurrentState;
    private State<entity_type> m_pGlobalState;

    public StateMachine(entity_type owner)
    {
        m_pOwner = owner;
    }

    /// <summary>
    /// Sets the state without calling its Enter.
    /// </summary>
    public void SetCurrentState(State<entity_type> s)
    {
        m_pCurrentState = s;
    }

    public void SetGlobalStateState(State<entity_type> s)
    {
        m_pGlobalState = s;
    }

    public void SMUpdate()
    {
        if (m_pGlobalState != null)
        {
            m_pGlobalState.Execute(m_pOwner);
        }
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Execute(m_pOwner);
        }
    }

    /// <summary>
    /// The current state is offered the telegram first, then the global state.
    /// </summary>
    public bool HandleMessage(Telegram telegram)
    {
        if (m_pCurrentState != null && m_pCurrentState.OnMessage(m_pOwner, telegram))
        {
            return true;
        }
        return m_pGlobalState != null && m_pGlobalState.OnMessage(m_pOwner, telegram);
    }

    public void ChangeState(State<entity_type> pNewState)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Exit(m_pOwner);
        }
        m_pCurrentState = pNewState;
        m_pCurrentState.Enter(m_pOwner);
    }
}
