/*
 * Transfer form of a PCALinkRecord: it keeps the four selection fields and replaces the PCADoc
 * with its saved bytes.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class PcaLinkDataTransferObject : PCASelectionItem
	{
		public PcaLinkDataTransferObject()
		{
		}

		/// <summary>
		/// A null record leaves every property at its default. A record with a null Doc copies the
		/// fields but leaves DocBytes null.
		/// </summary>
		public PcaLinkDataTransferObject([CanBeNull] PCALinkRecord record)
		{
			if (record != null && record.Doc != null)
			{
				byte[] bytes;
				record.Doc.Save(out bytes, true);
				DocBytes = bytes;
			}

			if (record != null)
			{
				Code = record.Code;
				Type = record.Type;
				State = record.State;
				Country = record.Country;
			}
		}

		[DataMember]
		public byte[] DocBytes { get; set; }
	}
}
