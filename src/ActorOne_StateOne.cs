/*
 * Singleton ActorOne state that records the actor's position in oriV3 on entry, then switches to
 * ActorOne_StateTwo on its first Execute, so it lasts one update and handles no telegrams.
 */
using UnityEngine;

public class ActorOne_StateOne : State<ActorOne>
{
    private static ActorOne_StateOne instance;

    public static ActorOne_StateOne Instance()
    {
        if (instance == null)
        {
            instance = new ActorOne_StateOne();
        }
        return instance;
    }

    public override void Enter(ActorOne Entity)
    {
        Entity.oriV3 = Entity.transform.position;
    }

    public override void Execute(ActorOne Entity)
    {
        Entity.GetFSM().ChangeState(ActorOne_StateTwo.Instance());
    }

    public override void Exit(ActorOne Entity)
    {

    }

    public override bool OnMessage(ActorOne Entity, Telegram telegram)
    {
        return false;
    }
}
