/*
 * Every frame, calls DispatchDelayedMessages on the shared MessageDispatcher.
 */
using UnityEngine;

public class MessageManager : MonoBehaviour 
{
	void Update () 
	{
		MessageDispatcher.Instance().DispatchDelayedMessages();
	}
}
