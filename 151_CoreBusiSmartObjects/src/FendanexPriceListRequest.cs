using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;

namespace Core.Busi.SmartObjects
{
	/// <summary>
	/// Request for a price list. It replaces the base operation type with "REQ RO COPY".
	/// </summary>
	public class FendanexPriceListRequest : PriceListRequest
	{
		public FendanexPriceListRequest(ICoreState coreState)
			: base(SmartObjectTypeEnum.PriceListRequest, coreState)
		{
			// Remove the 'TELDAFEN' that comes from base constructor
			this.Properties.Remove(PropertyID.Operation);

			// Adds the new compliant 'REQ RO COPY' value
			((List<Property>)this.Properties).Add(new Property(PropertyID.Operation, "REQ RO COPY"));
		}

		public void SetItemName(string country, string state, string city)
		{
			// State and city are joined without a separator. Example: "CA" and "Los Angeles" give
			// "US,CALos Angeles" when the country is "US".
			this.Name = BuildPLName(country, state + city);
		}

		public void SetItemName(string country, string plName)
		{
			this.Name = BuildPLName(country, plName);
		}

		// Format of pl name "US,CA|Los Angeles"
		internal static string BuildPLName(string country, string plName)
		{
			// The country "UK", in any letter case, is written as "GB". Example: ("uk", "London")
			// gives "GB,London".
			if (string.Compare(country, "UK", System.StringComparison.OrdinalIgnoreCase) == 0) country = "GB";
			return country + "," + plName;
		}
	}
}
