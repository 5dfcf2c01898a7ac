/*
 * On click, records the time in a static field shared by all instances, then calls the named
 * method on the target, passing this object's name.
 */
using UnityEngine;
public class SendMessageToGameObject : MonoBehaviour
{
    [SerializeField]
    GameObject send;
    [SerializeField]
    string ReceiveFunction;
    static float time = 0;
    void OnClick()
    {
        if (send == null || ReceiveFunction == string.Empty) return;
        time = Time.time;
        if (send != null)
            send.SendMessage(ReceiveFunction, name);
    }
}
