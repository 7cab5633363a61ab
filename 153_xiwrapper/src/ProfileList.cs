using System.Collections.Generic;

namespace xiwrapper
{
	/// <summary>
	/// A version's profiles, one per ID.
	/// </summary>
	internal class ProfileList : List<Profile>
	{
		internal void AddOrUpdate(Profile profile)
		{
			int index = FindIndex(p => p.ID == profile.ID);
			if (index < 0)
				Add(profile);
			else
				this[index] = profile;
		}
	}
}
