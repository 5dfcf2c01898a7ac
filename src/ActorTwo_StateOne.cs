using UnityEngine;

/// <summary>
/// ActorTwo waits here until message 0 arrives, then moves to ActorTwo_StateTwo.
/// </summary>
public class ActorTwo_StateOne : State<ActorTwo>
{
    private static ActorTwo_StateOne instance;

    /// <summary>
    /// One shared instance serves every ActorTwo, so this state must hold no per-entity data. It is
    /// created on the first call.
    /// </summary>
    public static ActorTwo_StateOne Instance()
    {
        if (instance == null)
        {
            instance = new ActorTwo_StateOne();
        }
        return instance;
    }

    public override void Enter(ActorTwo Entity)
    {

    }

    public override void Execute(ActorTwo Entity)
    {

    }

    public override void Exit(ActorTwo Entity)
    {

    }

    public override bool OnMessage(ActorTwo Entity, Telegram telegram)
    {
        // Only message 0 is consumed. Any other message returns false, telling the caller it was
        // not handled here.
        if (telegram.Msg == 0)
        {
            Entity.GetFSM().ChangeState(ActorTwo_StateTwo.Instance());
            return true;
        }
        return false;
    }
}
