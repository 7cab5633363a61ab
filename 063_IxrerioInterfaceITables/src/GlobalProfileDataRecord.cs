/*
 * Adds a serializable raw byte payload to the global profile data selection item. Its only
 * constructor passes null for all four base constructor arguments.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////////////////////////////////////////
	[Serializable]
	[DataContract]
	public class GlobalProfileDataRecord : GlobalProfileDataSelectionItem
	{
		[DataMember]
		public Byte[] Bytes { get; set; }

		//////////////////////////////
		public GlobalProfileDataRecord()
			: base(null, null, null, null)
		{
		}
	} // GlobalProfileDataRecord
}
