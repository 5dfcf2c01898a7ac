using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers telegrams to entities by ID: at once when there is no delay, otherwise from
/// DispatchDelayedMessages once the delay (in seconds) has passed.
/// </summary>
public class MessageDispatcher
{
    private static MessageDispatcher instance;
    private List<Telegram> m_PriorityQ = new List<Telegram>();

    public static MessageDispatcher Instance()
    {
        if (instance == null)
        {
            instance = new MessageDispatcher();
        }
        return instance;
    }

    /// <summary>
    /// A telegram for an unregistered receiver is dropped.
    /// </summary>
    public void DispatchMessage(float delay, int sender, int receiver, int msg, MonoBehaviour _Be)
    {
        Telegram telegram = new Telegram(0, sender, receiver, msg, _Be);
        if (delay <= 0)
        {
            Discharge(telegram);
            return;
        }
        telegram.DispatchTime = Time.time + delay;
        m_PriorityQ.Add(telegram);
    }

    public void DispatchDelayedMessages()
    {
        foreach (Telegram telegram in m_PriorityQ.ToArray())
        {
            if (telegram.DispatchTime <= Time.time)
            {
                m_PriorityQ.Remove(telegram);
                Discharge(telegram);
            }
        }
    }

    private void Discharge(Telegram telegram)
    {
        BaseGameEntity receiver = EntityManager.Instance().GetEntityFromID(telegram.Receiver);
        if (receiver != null)
        {
            receiver.HandleMessage(telegram);
        }
    }
}
