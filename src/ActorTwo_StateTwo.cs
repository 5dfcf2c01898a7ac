/*
 * Singleton ActorTwo state that posts one message through the dispatcher each time it is entered;
 * Execute does nothing and every telegram is reported unhandled.
 */
using UnityEngine;

public class ActorTwo_StateTwo : State<ActorTwo>
{
    private static ActorTwo_StateTwo instance;

    public static ActorTwo_StateTwo Instance()
    {
        if (instance == null)
        {
            instance = new ActorTwo_StateTwo();
        }
        return instance;
    }

    public override void Enter(ActorTwo Entity)
    {
        MessageDispatcher.Instance().DispatchMessage(1, Entity.ID(), 0, 1, Entity);
    }

    public override void Execute(ActorTwo pMiner)
    {

    }

    public override void Exit(ActorTwo Entity)
    {

    }

    public override bool OnMessage(ActorTwo Entity, Telegram telegram)
    {
        return false;
    }
}
