/*
 * Sealed data-contract message describing one XactNet item: its id, name, type, size, status,
 * accept status and message text, all kept as strings, including Size.
 */
using System.Runtime.Serialization;

namespace Core.Data
{
	[DataContract]
	public sealed class XnItemMessage
	{
		[DataMember]
		public string Id { get; set; } 

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Size { get; set; }

		[DataMember]
		public string Status { get; set; }

		[DataMember]
		public string AcceptStatus { get; set; }

		[DataMember]
		public string Message { get; set; }
	}
}
