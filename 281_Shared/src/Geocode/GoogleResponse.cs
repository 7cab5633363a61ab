/*
 * Top-level shape of a Google geocoding JSON reply: the result list plus the raw status text,
 * which Status maps to GeocodeResultStatus.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Geocode
{
	public class GoogleResponse
	{
		public List<GoogleResponseResult> Results { get; set; }

		public string status;

		/// <summary>
		/// JsonIgnore leaves the JSON "status" key to the string field above, and this property
		/// only reads that field.
		/// </summary>
		[JsonIgnore]
		public GeocodeResultStatus Status
		{
			get
			{
				if (string.IsNullOrEmpty(status))
				{
					return GeocodeResultStatus.Unknown;
				}
				switch (status)
				{
					case "OK":
						return GeocodeResultStatus.Successful;
					case "ZERO_RESULTS":
						return GeocodeResultStatus.SuccessfulNoResult;
					case "OVER_QUERY_LIMIT":
						return GeocodeResultStatus.OverQueryLimit;
					case "REQUEST_DENIED":
						return GeocodeResultStatus.RequestDenied;
					case "INVALID_REQUEST":
						return GeocodeResultStatus.InvalidRequest;
				}
				// Any status text not listed here is reported as Unknown.
				return GeocodeResultStatus.Unknown;
			}
		}
	}
}
