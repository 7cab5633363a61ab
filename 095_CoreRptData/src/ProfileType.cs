using Core.Data;

namespace Core.Rpt.Data
{
	public static class ProfileType
	{
		/// <summary>
		/// This fields will be applied to all computers
		/// </summary>
		public const string CODE_ALL = "All";
		/// <summary>
		/// This fields will be inapplicable with all computers
		/// </summary>
		public const string CODE_EXCLUDE_ALL = "!All";

		/// <summary>
		/// An empty code or empty filter includes everything. A filter starting with '!' is an
		/// exclude list. The filter is split at commas and spaces, and the code must equal one
		/// whole entry, without its leading '!'.
		/// </summary>
		public static bool IsProfileIncluded(string profileCode, string profileFilterStr)
		{
			if (profileCode.Length == 0)
			{
				return true;
			}

			if (profileFilterStr.Length == 0)
			{
				return true;
			}
			
			if (profileFilterStr == CODE_ALL)
			{
				return true;
			}
			
			if (profileFilterStr == CODE_EXCLUDE_ALL)
			{
				// "!All" is included only while permanent reports may be modified.
				return DebugMode.ModifyPermanentReports;
			}

			var excludeListFlag = profileFilterStr[0] == '!';
			var contained = System.Array.Exists(profileFilterStr.Split(',', ' '), t => t.TrimStart('!') == profileCode);

			if ((excludeListFlag && !contained) || (!excludeListFlag && contained))
			{
				return true;
			}

			return false;
		}
	}
}
