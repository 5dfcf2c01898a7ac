using UnityEngine;

/// <summary>
/// Moves towards TwoTransform, tells ActorTwo on the way, and turns back to where it started once
/// its state has handled the answer.
/// </summary>
public class ActorOne : BaseGameEntity
{
    StateMachine<ActorOne> m_pStateMachine;

    public Transform TwoTransform;
    public Vector3 oriV3;
    public bool isBackToPosition = false;

    void Start()
    {
        SetID(((int)EntityID.m_ActorOne));
        m_pStateMachine = new StateMachine<ActorOne>(this);
        m_pStateMachine.ChangeState(ActorOne_StateOne.Instance());
        EntityManager.Instance().RegisterEntity(this);
    }

    void Update()
    {
        m_pStateMachine.SMUpdate();
    }

    public StateMachine<ActorOne> GetFSM()
    {
        return m_pStateMachine;
    }

    public override bool HandleMessage(Telegram telegram)
    {
        if (m_pStateMachine.HandleMessage(telegram))
        {
            isBackToPosition = true;
            return true;
        }
        return false;
    }
}
