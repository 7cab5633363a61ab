using TinyMessenger;

namespace Shared.Messages
{
	/// <summary>
	/// Is sent when the device has been deauthenticated from the server.
	/// </summary>
	public class ServerDeauthenticationMessage : GenericTinyMessage<bool>
	{
		/// <summary>
		/// Content is always false; the message type alone signals deauthentication.
		/// </summary>
		public ServerDeauthenticationMessage(object sender) : base(sender, false)
		{
		}
	}
}
