/*
 * Singleton ActorOne state that posts a message through the dispatcher on entry, then each update
 * eases the actor toward TwoTransform or, once isBackToPosition is true, back to the oriV3 saved
 * by ActorOne_StateOne.
 */
using UnityEngine;

public class ActorOne_StateTwo : State<ActorOne>
{
    private static ActorOne_StateTwo instance;

    public static ActorOne_StateTwo Instance()
    {
        if (instance == null)
        {
            instance = new ActorOne_StateTwo();
        }
        return instance;
    }

    public override void Enter(ActorOne Entity)
    {
        MessageDispatcher.Instance().DispatchMessage(5, Entity.ID(), 1, 0, Entity);
    }

    public override void Execute(ActorOne Entity)
    {
        if (!Entity.isBackToPosition)
        {
            // Lerp with t = 0.3 × deltaTime covers that fraction of the remaining gap per frame:
            // at 60 fps t ≈ 0.005, so motion slows near the target and never lands exactly.
            Entity.transform.position = Vector3.Lerp(Entity.transform.position, Entity.TwoTransform.position, 0.3f * Time.deltaTime);

        }
        else
        {
            Entity.transform.position = Vector3.Lerp(Entity.transform.position, Entity.oriV3, 0.3f * Time.deltaTime);
        }
    }

    public override void Exit(ActorOne Entity)
    {

    }

    public override bool OnMessage(ActorOne Entity, Telegram telegram)
    {
        // Message 1 is reported as handled without any change of state.
        if (telegram.Msg == 1)
        {
            return true;
        }
        return false;
    }
}
