using System.Collections.Generic;

namespace xiwrapper
{
	/// <summary>
	/// The versions chosen for install by Xm8Version.Key, oldest first, with the key's unassigned
	/// licences.
	/// </summary>
	internal class InstallVersionList : SortedList<int, InstallVersion>
	{
		internal int UnassignedLicenses;
	}
}
