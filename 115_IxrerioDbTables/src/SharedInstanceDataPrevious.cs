/*
 * Describes the "shared_instance_data" table of a previous database: per instance, rows keyed by a
 * type name and a code, each with an optional description and a zipped data blob. The constructor
 * passes the layout and the nine names in TYPES.AllTypes to the type-aware base table.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SharedInstanceDataPrevious : SimpleInstanceTypeTable
    {
        protected const int colInstance = 0;
        protected const int colType = 1;
        protected const int colCode = 2;

	    #region Definition

	    /// <summary>
	    /// Index i0 makes instance, type and code the row key; the data blob allows up to 2097152
	    /// bytes.
	    /// </summary>
	    [NotNull]
        internal static TableLayout GetLayout()
	    {
		    Column[] columns =
			    {
				    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
				    new Column("type", Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.Unknown),
				    new Column("code", Column.DataTypeEnum.String, false, 64, 0),
				    new Column("description", Column.DataTypeEnum.String, true, 256, 0),
				    Column.BlobColumn("data", true, 2097152, ".zip", true)
			    };

		    Column[] index_i0_columns =
			    {
				    columns[colInstance],
				    columns[colType],
				    columns[colCode],
			    };

		    Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true)
			    };

            return new TableLayout("shared_instance_data", columns, indexes);
	    }

	    internal SharedInstanceDataPrevious([NotNull] PreviousDatabase database)
		    : base(GetLayout(), database.Database, TYPES.AllTypes) { }

	    #endregion

		/// <summary>
		/// Holds the known type names; each constant is a value of the type column.
		/// </summary>
		public class TYPES
		{
			#region Members

			public const string TYPE_ALLOWED_PROFILE_VERSIONS = "AllowedProfileVersions";
			public const string TYPE_DESIRED_PROFILE_VERSIONS = "DesiredProfileVersions";
			public const string TYPE_LIVE_PROFILE_VERSIONS = "LiveProfileVersions";
			public const string TYPE_LAST_INSTALLED_PROFILES_CRC = "LastInstalledProfilesCRC";
			public const string TYPE_VERSIONS_LOOKUP_1 = "VersionsLookup";
			public const string TYPE_VERSIONS_LOOKUP_2 = "VersionsLookup2";
			public const string TYPE_SHARED_SETTINGS = "SharedSettings";

			public const string TYPE_ALTABEX_SUITE_IDS = "AltaBexSuiteIDs";
			public const string TYPE_ALTABEX_COMPANY_NAME = "AltaBexCompanyName";

			/// <summary>
			/// Built on first use and cached in _allTypes; if two threads race, each builds an
			/// equal array and one of them is kept.
			/// </summary>
			static string[] _allTypes;
			[NotNull]
			public static string[] AllTypes
			{
				get
				{
					// The field is read once into a local, so the value returned is the one just
					// checked or built.
					string[] types = _allTypes;
					if (types == null)
					{
						types = new string[] { TYPE_ALLOWED_PROFILE_VERSIONS, TYPE_DESIRED_PROFILE_VERSIONS, TYPE_LIVE_PROFILE_VERSIONS, TYPE_LAST_INSTALLED_PROFILES_CRC, TYPE_VERSIONS_LOOKUP_1, TYPE_VERSIONS_LOOKUP_2, TYPE_SHARED_SETTINGS, TYPE_ALTABEX_SUITE_IDS, TYPE_ALTABEX_COMPANY_NAME };
						_allTypes = types;
					}

					return types;
				}
			}

			#endregion
		}
	}

}
