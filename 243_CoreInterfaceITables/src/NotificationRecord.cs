/*
 * Full notification row built on NotificationKey. The copy constructor lets the base copy the key
 * fields and then copies every other property; with a null peer, all of them stay at their
 * defaults.
 */
using System;
using Core.Sys;


namespace Core.Interface.ITables
{
	public class NotificationRecord: NotificationKey
	{
		public NotificationRecord()
		{
		}
		
		/// <summary>
		/// Any property added to this class must also be copied here, or copies made with this
		/// constructor will lose it.
		/// </summary>
		public NotificationRecord(NotificationRecord peer): base(peer)
		{
			if (peer == null)
			{
				return;
			}
			Xid = peer.Xid;
			Instance = peer.Instance;
			From = peer.From;
			Created = peer.Created;
			Sent = peer.Sent;
			Type = peer.Type;
			Subject = peer.Subject;
			Body = peer.Body;
			Status = peer.Status;
		}

		public long Xid { get; set; }

		public int Instance { get; set; }

		public string From { get; set; }

		public XWDateTime Created { get; set; }

		public XWDateTime Sent { get; set; }

		public int Type { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		public int Status { get; set; }
	}
}
