/*
 * Holds the key fields of a notification; the copy constructor leaves the defaults in place when
 * it is given null.
 */
namespace Core.Interface.ITables
{
	public class NotificationKey
	{
		public NotificationKey()
		{
		}

		public NotificationKey(NotificationKey peer)
		{
			if (peer == null)
			{
				return;
			}
			Local = peer.Local;
			ID = peer.ID;
		}

		public bool Local { get; set; }

		public string ID { get; set; }
	}
}
