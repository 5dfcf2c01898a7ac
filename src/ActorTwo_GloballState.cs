using UnityEngine;

/// <summary>
/// ActorTwo's global state: runs beside the current one and handles no message.
/// </summary>
public class ActorTwo_GloballState : State<ActorTwo>
{
    private static ActorTwo_GloballState instance;

    public static ActorTwo_GloballState Instance()
    {
        if (instance == null)
        {
            instance = new ActorTwo_GloballState();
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
        return false;
    }
}
