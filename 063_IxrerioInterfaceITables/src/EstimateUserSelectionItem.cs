/*
 * Data-contract row holding two strings, User and Name, both serialized as data members.
 */
using System.Runtime.Serialization;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class EstimateUserSelectionItem
	{
		[DataMember]
		public string User { get; set; }
		[DataMember]
		public string Name { get; set; }
	};
}
