namespace Ixrerio.Data
{
	/// <summary>A profile as the profile lists show it: its name and its code.</summary>
	public class ProfileItem
	{
		public string Name { get; private set; }

		public string ProfileCode { get; private set; }

		/// <summary>
		/// What the lists show and sort by: the name in its display form (the English CARRIER/CONTRACTOR names
		/// localised; a name that callers hand in already translated stays as it is).
		/// </summary>
		public string DisplayName { get { return Core.Data.Language.GetTranslatedProfileName(Name); } }

		public ProfileItem(string name, string code)
		{
			Name = name;
			ProfileCode = code;
		}
	}
}
