/*
 * Transfer form of PCADocRecord that carries the document as saved bytes instead of a
 * MultLangTextDoc.
 */
using System;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public class PCADocRecordDataTransferObject
	{
		public PCADocRecordDataTransferObject()
		{
		}

		/// <summary>
		/// A null record leaves all three properties null. A record with a null Doc copies only
		/// Type and Code.
		/// </summary>
		public PCADocRecordDataTransferObject([CanBeNull] PCADocRecord record)
		{
			if (record != null)
			{
				Type = record.Type;
				Code = record.Code;
				if (record.Doc != null)
				{
					byte[] bytes;
					record.Doc.Save(out bytes, true);
					Doc = bytes;
				}
			}
		}

		public String Type { get; set; }

		public String Code { get; set; }

		public byte[] Doc { get; set; }
	}
}
