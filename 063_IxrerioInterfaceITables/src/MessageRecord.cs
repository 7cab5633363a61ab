/*
 * Mutable message row for a user, holding text fields that default to empty strings, a date, a
 * status, an inbox flag and optional attachment bytes.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public class MessageRecord
	{
		private string _userID = string.Empty;
		/// <summary>
		/// The default name is the current tick count divided by 0x8000 and written in uppercase
		/// hex; for example, 0x10000 ticks gives "2".
		/// </summary>
		private string _name = string.Format("{0:X}", DateTime.Now.Ticks / 0x8000);
		private string _from = string.Empty;
		private string _to = string.Empty;
		private string _subject = string.Empty;
		private XWDateTime _date = new XWDateTime(true);
		private string _message = string.Empty;

		public byte[] Attach { get; set; }

		public XWDateTime Date
		{
			get { return _date; }
			set { _date = value; }
		}

		public string From
		{
			get { return _from; }
			set { _from = value; }
		}

		public bool Inbox { get; set; }

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public MessageStatus Status { get; set; }

		public string Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}

		public string To
		{
			get { return _to; }
			set { _to = value; }
		}

		public string UserID
		{
			get { return _userID; }
			set { _userID = value; }
		}
	};
}
