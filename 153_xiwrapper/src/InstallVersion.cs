using System.IO;

namespace xiwrapper
{
	/// <summary>
	/// One version chosen for install, with where it goes. Historical marks an older build of a
	/// major installed beside the newest one (it installs from the media's multi-version folder).
	/// </summary>
	internal class InstallVersion
	{
		internal readonly Xm8Version Version;
		internal bool Historical;
		internal bool ExpectingServicePacksToRun;
		internal string DataPath;
		internal string LocalDataPath;

		internal InstallVersion(Xm8Version version)
		{
			Version = version;
		}

		internal InstallVersion(InstallVersion objectToCopy)
		{
			Version = new Xm8Version(objectToCopy.Version);
			Historical = objectToCopy.Historical;
			ExpectingServicePacksToRun = objectToCopy.ExpectingServicePacksToRun;
			DataPath = objectToCopy.DataPath;
			LocalDataPath = objectToCopy.LocalDataPath;
		}

		/// <summary>
		/// The folder under the user's temp path that holds this version's install logs, e.g.
		/// "Jalterel Installer\27.005".
		/// </summary>
		internal string TempFolder
		{ get { return Path.Combine(string.Format("{0} Installer", Program.TempProductFolder), Version.JalterelKey + (Historical ? "h" : string.Empty)); } }

		/// <summary>
		/// The version's install key, relative to the user or machine hive, e.g.
		/// SOFTWARE\Fendanex\Jalterel27.
		/// </summary>
		internal bool GetRegistryKey(out string installKey, out string reason)
		{
			installKey = InstallWrapperBusi.GetInstallKey(Version.Major);
			reason = null;
			return true;
		}
	}
}
