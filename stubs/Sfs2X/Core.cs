// Small working replacement for the SmartFox client API's events (Sfs2X.Core): the event names the
// game listens to, the listener delegate and the event with its Params.
using System.Collections.Generic;

namespace Sfs2X.Core
{
	public delegate void EventListenerDelegate(BaseEvent evt);

	public class SFSEvent
	{
		public const string CONNECTION = "connection";
		public const string CONNECTION_LOST = "connectionLost";
		public const string LOGIN = "login";
		public const string LOGIN_ERROR = "loginError";
		public const string EXTENSION_RESPONSE = "extensionResponse";
		public const string UDP_INIT = "udpInit";
	}

	public class BaseEvent
	{
		internal readonly string type;

		internal BaseEvent(string type, Dictionary<string, object> args)
		{
			this.type = type;
			Params = args;
		}

		/// <summary>The event's values by name, e.g. "success", "data", "cmd", "params".</summary>
		public Dictionary<string, object> Params { get; private set; }
	}
}
