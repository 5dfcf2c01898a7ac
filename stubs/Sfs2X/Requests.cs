// Small working replacement for the SmartFox client API's requests (Sfs2X.Requests). Each request
// holds the message it puts on the wire to the game server stand-in (see Sfs2X.Protocol.WireFormat).
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public class LoginRequest
	{
		internal readonly SFSObject message = new SFSObject();

		public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
		{
			message.PutUtfString("t", "login");
			message.PutUtfString("user", userName);
			message.PutUtfString("pass", password);
			message.PutUtfString("zone", zoneName);
			message.PutSFSObject("params", parameters);
		}
	}

	/// <summary>A call to a server extension. The stand-in carries UDP requests over TCP too.</summary>
	public class ExtensionRequest
	{
		internal readonly SFSObject message = new SFSObject();

		public ExtensionRequest(string extCmd, ISFSObject parameters, Room room = null, bool useUDP = false)
		{
			message.PutUtfString("t", "extension");
			message.PutUtfString("cmd", extCmd);
			message.PutSFSObject("params", parameters);
		}
	}
}
