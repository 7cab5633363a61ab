using System;
using System.Runtime.Serialization;
using Core.Instance.Sys;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data.GlobalProfileDataDoc;
using Ixrerio.Interface.ITables.Enumerations;
using NodeItem = Core.Sys.ScaledXML.Node.Item;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////////////////////////////////////////
	[Serializable]
	[DataContract]
	public class GlobalProfileDataRecord : GlobalProfileDataSelectionItem
	{
		/// <summary>
		/// Holds the stored data as raw bytes, and this class does no parsing of them.
		/// </summary>
		[DataMember]
		public Byte[] Bytes { get; set; }

		//////////////////////////////
		public GlobalProfileDataRecord()
		{
		}
	} // GlobalProfileDataRecord
}
