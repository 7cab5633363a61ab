using System;
using System.Collections.Generic;
using Core.Data;

namespace xiwrapper
{
	/// <summary>
	/// One licensable profile: Application says what it is (1 a product suite, 15 registration
	/// data for the version in Code, 18 a data set whose Folder is "major.minor"); Name is what
	/// the versions page shows. Profiles sort by name.
	/// </summary>
	internal class Profile : IComparable<Profile>
	{
		internal readonly int ID;
		internal readonly int Application;
		internal readonly string Code;
		internal readonly string Folder;
		internal string Name;

		internal Profile(int id, int application, string code, string name, string folder)
		{
			ID = id;
			Application = application;
			Code = code;
			Name = name;
			Folder = folder;
		}

		/// <summary>
		/// Suite IDs that license a product, and the product each licenses.
		/// </summary>
		internal static Dictionary<int, BuildProductEnum> LicensedProductIDs
		{ get { return BuildType.LicensedProductIDs; } }

		internal static BuildProductEnum InstallingProduct
		{ get { return Program.Product; } }

		/// <summary>
		/// The suite ID that licenses the product being installed.
		/// </summary>
		internal static int LicensedProductID
		{ get { return BuildType.GetLicensedProductID(InstallingProduct); } }

		public int CompareTo(Profile other)
		{
			if (other == null)
				return 1;
			int result = string.Compare(Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
			return result != 0 ? result : ID.CompareTo(other.ID);
		}
	}
}
