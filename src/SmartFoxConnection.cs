using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Holds the connection that NetWorld opened and sends the game's requests on it. A request goes to
/// the "commandRequest" extension as {cmd: "Module.action", params: {...}}, and its reply comes back
/// on that extension with the same name under "cmd". Chat goes to the "chatRequest" extension.
/// </summary>
public class SmartFoxConnection
{
    public static SmartFox Connection;

    public static void SendExtensionMessage(string cmd)
    {
        SFSObject data = new SFSObject();
        data.PutUtfString(Constants.CMD, cmd);
        Connection.Send(new ExtensionRequest("commandRequest", data));
    }

    public static void SendExtensionMessage(string cmd, ISFSObject param)
    {
        SFSObject data = new SFSObject();
        data.PutUtfString(Constants.CMD, cmd);
        data.PutSFSObject(Constants.Params, param);
        Connection.Send(new ExtensionRequest("commandRequest", data));
    }

    public static void SendExtensionMessageChat(SFSObject param)
    {
        SFSObject data = new SFSObject();
        data.PutSFSObject(Constants.Params, param);
        Connection.Send(new ExtensionRequest("chatRequest", data));
    }
}
