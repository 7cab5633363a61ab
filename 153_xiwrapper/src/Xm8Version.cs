using System;
using System.IO;
using Core.Data;

namespace xiwrapper
{
	/// <summary>
	/// One product version (major.minor) as the install media, the licence key and the installed
	/// copy name it. A minor of -1 stands for every minor of that major (a key's registration
	/// entry). Versions order by major, then minor.
	/// </summary>
	internal class Xm8Version : IComparable<Xm8Version>
	{
		internal readonly int Major;
		internal readonly int Minor;
		internal readonly ProfileList Profiles = new ProfileList();

		/// <summary>
		/// The version's folder under the source path, when the media holds it.
		/// </summary>
		internal DirectoryInfo DvdDirectory;
		internal int UnassignedLicenses;
		internal bool Available;
		internal bool CheckedByDefault;
		internal string ExtraText;

		internal Xm8Version(int major, int minor)
		{
			Major = major;
			Minor = minor;
		}

		internal Xm8Version(Xm8Version objectToCopy)
		{
			Major = objectToCopy.Major;
			Minor = objectToCopy.Minor;
			DvdDirectory = objectToCopy.DvdDirectory;
			UnassignedLicenses = objectToCopy.UnassignedLicenses;
			Available = objectToCopy.Available;
			CheckedByDefault = objectToCopy.CheckedByDefault;
			ExtraText = objectToCopy.ExtraText;
			foreach (var profile in objectToCopy.Profiles)
				Profiles.AddOrUpdate(new Profile(profile.ID, profile.Application, profile.Code, profile.Name, profile.Folder));
		}

		/// <summary>
		/// Orders the version lists: 27.5 is 27005, 27 with any minor is 26999.
		/// </summary>
		internal int Key
		{ get { return Major * 1000 + Minor; } }

		/// <summary>
		/// The hundreds of the minor name the product (Program.GetBaseMinor): 27.305 is EasyJalterel's 27.5.
		/// </summary>
		internal int BaseMinorVersion
		{ get { return Minor < 0 ? 0 : Minor / 100 * 100; } }

		internal int XactNetMajor
		{ get { return GetXactNetMajor(Major); } }

		/// <summary>
		/// The stored form the installed program keeps, e.g. "27.005".
		/// </summary>
		internal string JalterelKey
		{ get { return VersionData.FormatVersionActualValue(Major.ToString(), Math.Max(Minor, 0).ToString()); } }

		internal string GetDisplayText(VersionDataDoc versionLookupList)
		{ return VersionData.ActualVersionToDisplay(JalterelKey, versionLookupList); }

		/// <summary>
		/// Any version is larger than none.
		/// </summary>
		public int CompareTo(Xm8Version other)
		{
			if (other == null)
				return 1;
			int result = Major.CompareTo(other.Major);
			return result != 0 ? result : Minor.CompareTo(other.Minor);
		}

		/// <summary>
		/// Licensing names majors 23 to 89 by year: 23 is 2003.
		/// </summary>
		internal static int GetXactNetMajor(int major)
		{ return int.Parse(VersionData.JalterelToXactNetMajor(major.ToString())); }

		/// <summary>
		/// Null when either part is not a number.
		/// </summary>
		internal static Xm8Version CreateFromXactNetVersion(string xnMajor, string xnMinor)
		{
			int major, minor;
			if (!int.TryParse(VersionData.XactNetToJalterelMajor(xnMajor), out major) || !int.TryParse(xnMinor, out minor))
				return null;
			return new Xm8Version(major, minor);
		}

		internal static Xm8Version GetProductEquivalentVersion(int major, int minor, BuildProductEnum product)
		{ return new Xm8Version(major, minor + Program.GetBaseMinor(product)); }
	}
}
