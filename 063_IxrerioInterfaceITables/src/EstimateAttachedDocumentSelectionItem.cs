/*
 * Serializable data-contract rows describing documents attached to an estimate. One is keyed by a
 * long ID and carries a file name and size. The other is keyed by an int ID and carries a
 * description, a sent/received time and an XactNet-generated flag.
 */
using System.Runtime.Serialization;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class EstimateAttachedDocumentSelectionItem
	{
		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public long FileSize { get; set; }

		[DataMember]
		public long ID { get; set; }
	}

	[DataContract]
	public class EstimateXactNetAttachmentDocumentSelectionItem
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public XWDateTime DateSentReceived { get; set; }

		[DataMember]
		public bool IsXactNetGenerated { get; set; }
	}
}
