/*
 * Two-way map between SharedInstanceDataType values and their stored text, built once in a single
 * private instance and reached through the static conversion methods.
 */
namespace Core.Interface.ITables
{
	#region using
	
	#endregion

	public class SharedInstanceDataTypes : EnumStringMapBase<SharedInstanceDataType>
	{
		/// <summary>
		/// Unknown is the value this map gives as its default.
		/// </summary>
		public override SharedInstanceDataType Default
		{
			get { return SharedInstanceDataType.Unknown; }
		}
		/// <summary>
		/// Protected, so outside code goes through the static methods rather than building its own
		/// map.
		/// </summary>
		protected SharedInstanceDataTypes()
		{
			AddToDictionaries(SharedInstanceDataType.AllowedProfileVersions, "AllowedProfileVersions");
			AddToDictionaries(SharedInstanceDataType.DesiredProfileVersions, "DesiredProfileVersions");
			AddToDictionaries(SharedInstanceDataType.LiveProfileVersions, "LiveProfileVersions");
			AddToDictionaries(SharedInstanceDataType.LastInstalledProfilesCRC, "LastInstalledProfilesCRC");
			// The text need not match the enum member name: VersionsLookup1 maps to
			// VersionsLookup.
			AddToDictionaries(SharedInstanceDataType.VersionsLookup1, "VersionsLookup");
			AddToDictionaries(SharedInstanceDataType.VersionsLookup2, "VersionsLookup2");
			AddToDictionaries(SharedInstanceDataType.SharedSettings, "SharedSettings");
			AddToDictionaries(SharedInstanceDataType.AltaBexSuiteIDs, "AltaBexSuiteIDs");
			AddToDictionaries(SharedInstanceDataType.AltaBexCompanyName, "AltaBexCompanyName");
			AddToDictionaries(SharedInstanceDataType.DatabaseVersion, "DatabaseVersion");
		}

		public static string EnumToString(SharedInstanceDataType type)
		{
			return INSTANCE.GetString(type);
		}

		public static SharedInstanceDataType StringToEnum(string text)
		{
			return INSTANCE.GetEnum(text);
		}

		/// <summary>
		/// Created during static initialization of the type, before either static method can use
		/// it.
		/// </summary>
		private static readonly SharedInstanceDataTypes INSTANCE = new SharedInstanceDataTypes();
	}
}
