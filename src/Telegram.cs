/*
 * Message record with sender and receiver IDs, message code, dispatch time and a MonoBehaviour;
 * the constructor takes time first, then sender, receiver and message.
 */
using UnityEngine;

public class Telegram
{
    public int Sender;
    public int Receiver;
    public int Msg;
    public float DispatchTime;
    public MonoBehaviour _Behaviour;

    public Telegram(float atime, int asender, int areceiver, int amsg, MonoBehaviour _Be)
    {
        DispatchTime = atime;
        Sender = asender;
        Receiver = areceiver;
        Msg = amsg;
        _Behaviour = _Be;
    }
}
