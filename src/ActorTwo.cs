/*
 * ActorTwo claims ID m_ActorTwo, builds a state machine starting in ActorTwo_StateOne with
 * ActorTwo_GloballState as global state, ticks it every frame and forwards telegrams to it.
 */
using UnityEngine;

public class ActorTwo : BaseGameEntity
{
    StateMachine<ActorTwo> m_pStateMachine;

    public Transform TwoTransform;

    void Start()
    {
        SetID(((int)EntityID.m_ActorTwo));
        m_pStateMachine = new StateMachine<ActorTwo>(this);
        m_pStateMachine.SetCurrentState(ActorTwo_StateOne.Instance());
        m_pStateMachine.SetGlobalStateState(ActorTwo_GloballState.Instance());
        // Registration must come after SetID, because the manager keys entities by their ID.
        EntityManager.Instance().RegisterEntity(this);
    }

    void Update()
    {
        m_pStateMachine.SMUpdate();
    }

    public StateMachine<ActorTwo> GetFSM()
    {
        return m_pStateMachine;
    }

	public override bool HandleMessage(Telegram telegram)
    {
        return m_pStateMachine.HandleMessage(telegram);
    }
}
