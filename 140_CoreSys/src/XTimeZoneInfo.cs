using System;

namespace Core.Sys
{
	/// <summary>
	/// Pairs a TimeZoneInfo with a zone name string; both stay settable afterwards.
	/// </summary>
	public class XTimeZoneInfo
	{
		public TimeZoneInfo Tzi { get; set; }
		public string ZoneName { get; set; }

		public XTimeZoneInfo(TimeZoneInfo tzi, string zoneName)
		{
			Tzi = tzi;
			ZoneName = zoneName;
		}
	}
}
