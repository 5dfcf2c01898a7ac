/// <summary>
/// One chat line as shown in the chat list, with its sender.
/// </summary>
public class chat_mesage
{
	public string mes;
	public sender sender_info;
}
