/*
 * Price-list request fields: a country, then a name when UseName is set or else a state and city,
 * plus an optional date.
 */
using Core.Sys;

namespace Ixrerio.UI.DataTransfer
{
	internal struct PLRequestData
	{
		internal bool UseName { get; set; }

		internal string Country { get; set; }

		internal string State { get; set; }

		internal string City { get; set; }

		internal string Name { get; set; }

		[CanBeNull]
		internal string Date { get; set; }
	}
}
