using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Interface.ITables
{
	//////////////////////////////////////////////////////////////////
	[DataContract]
	public class CustomFormSelectionItem
	{
		///////////////////////////////////////////////////
		// Properties
		///////////////////////////////////////////////////
		#region Properties
		//////////////////////////////
		[DataMember]
		public String Name { get; set; }

		//////////////////////////////
		[DataMember]
		public String Description { get; set; }

		//////////////////////////////
		[DataMember]
		public XWDateTime LastModified { get; set; }
		#endregion Properties
	} // CustomFormSelectionItem
}
