using System.Collections.Generic;

namespace xiwrapper
{
	/// <summary>
	/// Versions by Xm8Version.Key, oldest first; UnassignedLicenses is the key's count of
	/// licences not yet given to a seat.
	/// </summary>
	internal class Xm8VersionList : SortedList<int, Xm8Version>
	{
		internal int UnassignedLicenses;
	}
}
