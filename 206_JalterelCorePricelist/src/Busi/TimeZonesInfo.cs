/*
 * Turns a GMT offset label into a time zone ID name. The tzApply flag chooses between two zones
 * for a few offsets and for the fallback.
 */
namespace Jalterel.Core.Pricelist.Busi
{
	public static class TimeZonesInfo
	{
		public static string GetTimeZoneID (string gmtOffset, bool tzApply)
		{
			// Any label that is not in the switch, null included, keeps this default. For example,
			// "GMT-6.5" with tzApply true returns "Mountain Standard Time".
			string timeZoneID = tzApply ? "Mountain Standard Time" : "US Mountain Standard Time";

			// Labels must match exactly, sign and decimal included: "GMT-5" matches, while "GMT
			// -5" or "gmt-5" falls to the default. tzApply changes the result only for GMT-5,
			// GMT-6, GMT-7 and the default.
			switch (gmtOffset) {
			case "GMT":
				timeZoneID = "GMT Standard Time";
				break;
			case "GMT-3.5":
				timeZoneID = "Newfoundland Standard Time";
				break;
			case "GMT-4":
				timeZoneID = "Atlantic Standard Time";
				break;
			case "GMT-5":
				timeZoneID = tzApply ? "Eastern Standard Time" : "US Eastern Standard Time";
				break;
			case "GMT-6":
				timeZoneID = tzApply ? "Central Standard Time" : "Canada Central Standard Time";
				break;
			case "GMT-7":
				timeZoneID = tzApply ? "Mountain Standard Time" : "US Mountain Standard Time";
				break;
			case "GMT-8":
				timeZoneID = "Pacific Standard Time";
				break;
			case "GMT-9":
				timeZoneID = "Alaskan Standard Time";
				break;
			case "GMT-10":
				timeZoneID = "Hawaiian Standard Time";
				break;
			case "GMT+1":
				timeZoneID = "Central European Standard Time";
				break;
			case "GMT+8":
				timeZoneID = "W. Australia Standard Time";
				break;
			case "GMT+9.5":
				timeZoneID = "Cen. Australia Standard Time";
				break;
			case "GMT+10":
				timeZoneID = "E. Australia Standard Time";
				break;
			case "GMT+12":
				timeZoneID = "New Zealand Standard Time";
				break;
			case "GMT-3":
				timeZoneID = "E. South America Standard Time";
				break;
			}

			return timeZoneID;
		}
	}
}
