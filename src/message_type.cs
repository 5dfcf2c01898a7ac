/*
 * Two message kinds; msg_oneMessage, at zero, is the default value.
 */
using UnityEngine;

public enum message_type
{
	msg_oneMessage,

	msg_twoMessage
}
