/*
 * Declares a data-contract-serializable country filter and a country product type with fixed
 * values.
 */
using System.Runtime.Serialization;

namespace Jalterel.Core.Pricelist.Busi {

	[DataContract]
	public enum CountryFilterTypeEnum {
		[EnumMember]	None,
		[EnumMember]	US,
		[EnumMember]	Canada
	}

	public enum CountryProductType {
		USACAN = 0,
		Global = 1
	}
}
