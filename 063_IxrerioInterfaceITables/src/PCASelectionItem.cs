/*
 * Data-contract row identifying a PCA entry by country, state, type and code; the constructor sets
 * Country to the enum default.
 */
using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class PCASelectionItem
	{
		public PCASelectionItem()
		{
			Country = default(CountryType);
		}

		[DataMember]
		public CountryType Country { get; set; }

		[DataMember]
		public string State { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Code { get; set; }
	}
}
