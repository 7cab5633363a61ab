/*
 * Data-contract summary of a message (name, inbox flag, sender, recipient, subject, date and
 * status), with every property serialized.
 */
using System.Runtime.Serialization;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class MessageSelectionItem
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public bool Inbox { get; set; }

		[DataMember]
		public string From { get; set; }

		[DataMember]
		public string To { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public XWDateTime Date { get; set; }

		[DataMember]
		public MessageStatus Status { get; set; }
	};
}
