/// <summary>
/// One state of an entity's state machine: Enter when it becomes current, Execute each update,
/// Exit when it is left, and OnMessage for a telegram (true when the state handled it).
/// </summary>
public abstract class State<entity_type>
{
    public abstract void Enter(entity_type Entity);

    public abstract void Execute(entity_type Entity);

    public abstract void Exit(entity_type Entity);

    public abstract bool OnMessage(entity_type Entity, Telegram telegram);
}
