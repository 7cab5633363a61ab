using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Data;
using Microsoft.Win32;
using XiWrapper.Res;

namespace xiwrapper
{
	/// <summary>
	/// The wizard's state and rules: the versions on the install media (one folder a version under
	/// the source path, named "major.minor"), the install found on this machine, the choices made on
	/// each page, and the product-key exchange with the licensing server. The wizard copies it before
	/// each page so that Back restores the earlier choices.
	/// </summary>
	internal class InstallWrapperBusi : IDisposable
	{
		private const string REGISTRY_BASE = @"SOFTWARE\Fendanex\";
		private const string SHARED_SUFFIX = "_Shared";
		private const int SQL_NAME_MAX_LENGTH = 128;
		private const int FIRST_XACTNET_MAJOR = 23;

		private readonly string _sourcePath;
		private bool _disposed;
		private Settings _settings;
		private string _databasePrefix;
		private int _licenses = -1;

		internal BuildProductEnum Product { get; private set; }
		internal InstallTypeEnum InstallType { get; set; }
		internal string BaseDataPath { get; private set; }
		internal bool Advanced { get; set; }

		internal string CDKey { get; set; }
		internal string Address { get; private set; }
		internal string IP { get; set; }
		internal int Port { get; set; }
		internal bool RegisterExisting { get; set; }
		internal string EmailAddress { get; set; }
		internal string SecurityCode { get; set; }

		/// <summary>
		/// The versions on the install media.
		/// </summary>
		internal Xm8VersionList DvdVersions { get; private set; }

		/// <summary>
		/// The versions the product key licenses, each with its licensed profiles.
		/// </summary>
		internal Xm8VersionList XactNetVersions { get; private set; }

		/// <summary>
		/// Versions the key's registration and data-set profiles name; a minor of -1 stands for the
		/// whole major.
		/// </summary>
		internal Xm8VersionList AllowedVersions { get; private set; }

		internal InstallVersionList SelectedVersions { get; private set; }

		/// <summary>
		/// The known profiles by ID, read from profiles.xml in the media's version folders; the
		/// licensing server renames them.
		/// </summary>
		internal Dictionary<int, Profile> Profiles { get; private set; }

		/// <summary>
		/// Display names of versions; the media carries none, so versions show as "major.minor".
		/// </summary>
		internal VersionDataDoc VersionLookupList { get { return null; } }

		/// <summary>
		/// The install of this product found through this machine's registry.
		/// </summary>
		internal ExistingInstall PreviousInstall { get; private set; }

		/// <summary>
		/// The network install a workstation install joins, found through the data path.
		/// </summary>
		internal ExistingInstall NetworkInstall { get; private set; }

		internal InstallWrapperBusi(string sourcePath)
		{
			_sourcePath = sourcePath;
			InstallType = InstallTypeEnum.Local;
			DvdVersions = new Xm8VersionList();
			XactNetVersions = new Xm8VersionList();
			AllowedVersions = new Xm8VersionList();
			SelectedVersions = new InstallVersionList();
			Profiles = new Dictionary<int, Profile>();
		}

		internal InstallWrapperBusi(InstallWrapperBusi objectToCopy)
		{
			_sourcePath = objectToCopy._sourcePath;
			_settings = objectToCopy._settings == null ? null : new Settings(objectToCopy._settings);
			_databasePrefix = objectToCopy._databasePrefix;
			_licenses = objectToCopy._licenses;
			Product = objectToCopy.Product;
			InstallType = objectToCopy.InstallType;
			BaseDataPath = objectToCopy.BaseDataPath;
			Advanced = objectToCopy.Advanced;
			CDKey = objectToCopy.CDKey;
			Address = objectToCopy.Address;
			IP = objectToCopy.IP;
			Port = objectToCopy.Port;
			RegisterExisting = objectToCopy.RegisterExisting;
			EmailAddress = objectToCopy.EmailAddress;
			SecurityCode = objectToCopy.SecurityCode;
			DvdVersions = CopyVersions(objectToCopy.DvdVersions);
			XactNetVersions = CopyVersions(objectToCopy.XactNetVersions);
			AllowedVersions = CopyVersions(objectToCopy.AllowedVersions);
			SetSelectedVersions(objectToCopy.SelectedVersions);
			Profiles = new Dictionary<int, Profile>();
			foreach (var pair in objectToCopy.Profiles)
				Profiles.Add(pair.Key, new Profile(pair.Value.ID, pair.Value.Application, pair.Value.Code, pair.Value.Name, pair.Value.Folder));
			if (objectToCopy.PreviousInstall != null)
				PreviousInstall = new ExistingInstall(objectToCopy.PreviousInstall);
			if (objectToCopy.NetworkInstall != null)
				NetworkInstall = new ExistingInstall(objectToCopy.NetworkInstall);
		}

		private static Xm8VersionList CopyVersions(Xm8VersionList versions)
		{
			var copy = new Xm8VersionList { UnassignedLicenses = versions.UnassignedLicenses };
			foreach (var pair in versions)
				copy.Add(pair.Key, new Xm8Version(pair.Value));
			return copy;
		}

		~InstallWrapperBusi()
		{ Dispose(false); }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing) {
				if (PreviousInstall != null)
					PreviousInstall.Dispose();
				if (NetworkInstall != null)
					NetworkInstall.Dispose();
			}
			_disposed = true;
		}

		#region Initialize

		/// <summary>
		/// Reads the versions on the media (the product is named by the newest one's base minor),
		/// looks for this product's install on this machine, and sets the licensing server address:
		/// the install's, else the media's FirstTime.ini "XactNet Addresses" ("host,port;..."), else
		/// the product's default.
		/// </summary>
		internal bool Initialize(out string reason)
		{
			foreach (var directory in Directory.GetDirectories(_sourcePath)) {
				string major, minor;
				bool isHistorical;
				int majorValue, minorValue;
				if (!VersionData.SplitVersionStoredValue(Path.GetFileName(directory), out major, out minor, out isHistorical) ||
					!int.TryParse(major, out majorValue) || !int.TryParse(minor, out minorValue))
					continue;
				var version = new Xm8Version(majorValue, minorValue) { DvdDirectory = new DirectoryInfo(directory) };
				if (DvdVersions.ContainsKey(version.Key))
					continue;
				DvdVersions.Add(version.Key, version);
				if (!LoadProfiles(directory, out reason))
					return false;
			}
			if (DvdVersions.Count == 0) {
				reason = string.Format(RC.GetStr("NO_VALID_INSTALLS_AT"), _sourcePath);
				return false;
			}
			Product = Program.GetProductFromBaseMinor(LargestDvdVersion.BaseMinorVersion);
			if (Product == BuildProductEnum.None) {
				reason = string.Format(RC.GetStr("UNSUPPORTED_VERSION_FOUND"), LargestDvdVersion.JalterelKey);
				return false;
			}
			FindPreviousInstall();
			if (HasPreviousInstall) {
				CDKey = PreviousInstall.CDKey;
				Address = PreviousInstall.Address;
				IP = PreviousInstall.IP;
				Port = PreviousInstall.Port;
			}
			if (string.IsNullOrEmpty(IP))
				SetDefaultAddress();
			reason = null;
			return true;
		}

		/// <summary>
		/// Rows of &lt;PROFILES&gt;&lt;PROFILE id="" application="" code="" name="" folder=""/&gt;; a
		/// version folder without the file adds none.
		/// </summary>
		private bool LoadProfiles(string directory, out string reason)
		{
			var file = Path.Combine(directory, "profiles.xml");
			if (!File.Exists(file)) {
				reason = null;
				return true;
			}
			List<System.Xml.XmlNode> rows;
			using (var reader = new StreamReader(file))
				if (!XmlUtils.ReadRows(reader, "PROFILES", null, "PROFILE", out rows, out reason))
					return false;
			foreach (var row in rows) {
				int id, application;
				if (row.Attributes == null || !int.TryParse(GetAttribute(row, "id"), out id) ||
					!int.TryParse(GetAttribute(row, "application"), out application)) {
					reason = string.Format(RC.GetStr("EXPECTING_VALID_DATA_AT"), file);
					return false;
				}
				if (!Profiles.ContainsKey(id))
					Profiles.Add(id, new Profile(id, application, GetAttribute(row, "code"), GetAttribute(row, "name"), GetAttribute(row, "folder")));
			}
			reason = null;
			return true;
		}

		private static string GetAttribute(System.Xml.XmlNode node, string name)
		{
			var attribute = node.Attributes[name];
			return attribute == null ? string.Empty : attribute.Value;
		}

		/// <summary>
		/// Looks at the install keys from the newest major on the media down to the first
		/// licensed major; the first one found is the previous install. One that cannot be reached
		/// (its database does not answer) is logged and left out.
		/// </summary>
		private void FindPreviousInstall()
		{
			for (int major = LargestDvdVersion.Major; major >= FIRST_XACTNET_MAJOR; major--) {
				var installKey = GetInstallKey(major);
				var key = OpenInstallKey(installKey, false);
				if (key == null)
					continue;
				key.Close();
				var install = new ExistingInstall();
				string reason;
				if (install.ConnectViaRegistry(installKey, out reason) && install.LoadProperties(out reason)) {
					PreviousInstall = install;
					return;
				}
				Program.Log(string.Format("Previous install at {0}: {1}", installKey, reason));
				install.Dispose();
				return;
			}
		}

		private void SetDefaultAddress()
		{
			FirstTimeIni firstTimeIni;
			string installationPath;
			if (GetFirstTimeIniFromPath(out firstTimeIni, out installationPath) && !string.IsNullOrEmpty(firstTimeIni.XactNetAddresses)) {
				var first = firstTimeIni.XactNetAddresses.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
				var ipPort = first.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				int port;
				if (ipPort.Length == 2 && int.TryParse(ipPort[1], out port)) {
					IP = ipPort[0].Trim();
					Port = port;
					return;
				}
			}
			List<string> ips, ports;
			FirstTimeIni.GetIPsAndPorts(ApplicationRegion.GetApplicationRegion(Product), out ips, out ports);
			IP = ips[0];
			Port = int.Parse(ports[0]);
		}

		#endregion

		#region Versions and existing installs

		internal Xm8Version LargestDvdVersion
		{ get { return DvdVersions.Count == 0 ? null : DvdVersions.Values[DvdVersions.Count - 1]; } }

		internal bool HasPreviousInstall
		{ get { return PreviousInstall != null && PreviousInstall.Exists && PreviousInstall.Version != null; } }

		internal bool HasNetworkInstall
		{ get { return NetworkInstall != null && NetworkInstall.Exists && NetworkInstall.Version != null; } }

		internal bool HasExisting
		{ get { return HasPreviousInstall || HasNetworkInstall; } }

		/// <summary>
		/// The install on this machine, else the network install joined.
		/// </summary>
		internal ExistingInstall ExistingInstall
		{ get { return HasPreviousInstall ? PreviousInstall : HasNetworkInstall ? NetworkInstall : null; } }

		/// <summary>
		/// A newer build of the major already installed here is put on top of it by the media's
		/// stand-alone updater; minorVersion is the installed build it starts from.
		/// </summary>
		internal bool IsMinorUpdate(InstallVersion version, out InstallVersion minorVersion)
		{
			minorVersion = null;
			if (!HasPreviousInstall || version.Historical)
				return false;
			var installed = PreviousInstall.Version;
			if (installed.Major != version.Version.Major || installed.Minor >= version.Version.Minor)
				return false;
			minorVersion = new InstallVersion(new Xm8Version(installed));
			return true;
		}

		internal bool IsMinorUpdate(InstallVersion version)
		{
			InstallVersion minorVersion;
			return IsMinorUpdate(version, out minorVersion);
		}

		/// <summary>
		/// The media's FirstTime.ini: in the source folder, else in the newest version's folder.
		/// </summary>
		internal bool GetFirstTimeIniFromPath(out FirstTimeIni firstTimeIni, out string installationPath)
		{
			var paths = new List<string> { _sourcePath };
			if (LargestDvdVersion != null && LargestDvdVersion.DvdDirectory != null)
				paths.Add(LargestDvdVersion.DvdDirectory.FullName);
			foreach (var path in paths) {
				var ini = new FirstTimeIni();
				string reason;
				if (ini.Load(path, out reason)) {
					firstTimeIni = ini;
					installationPath = path;
					return true;
				}
			}
			firstTimeIni = null;
			installationPath = null;
			return false;
		}

		/// <summary>
		/// -1: the key names no company type, and msiexec gets no COMPANY_TYPE.
		/// </summary>
		internal int GetCompanyType()
		{ return -1; }

		#endregion

		#region Type page

		internal string DefaultBaseDataPath
		{ get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fendanex"); } }

		/// <summary>
		/// A previous install fixes the type (a workstation stays one) and the base data path.
		/// </summary>
		internal void SetTypeDefaults()
		{
			if (HasPreviousInstall) {
				InstallType = PreviousInstall.IsWorkstation == true ? InstallTypeEnum.Workstation : InstallTypeEnum.Local;
				BaseDataPath = PreviousInstall.BaseDataPath;
			}
			else if (BaseDataPath == null)
				BaseDataPath = DefaultBaseDataPath;
		}

		internal bool ValidateInstallType(string label, out string reason)
		{
			if (HasPreviousInstall) {
				var previous = PreviousInstall.IsWorkstation == true ? InstallTypeEnum.Workstation : InstallTypeEnum.Local;
				if (InstallType != previous) {
					reason = string.Format(RC.GetStr("INSTALL_TYPE_MUST_MATCH_PREVIOUS_INSTALL"), label);
					return false;
				}
			}
			reason = null;
			return true;
		}

		internal void SetBaseDataPath(string path)
		{ BaseDataPath = path; }

		/// <summary>
		/// A workstation joins the network install whose data folder is under the path (its
		/// database must answer); a network install needs an existing folder that holds no data of
		/// the version yet.
		/// </summary>
		internal bool ValidateBaseDataPath(string label, out string reason)
		{
			if (string.IsNullOrEmpty(BaseDataPath)) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			var dataPath = Path.Combine(BaseDataPath, GetDataFolder(LargestDvdVersion.Major));
			switch (InstallType) {
				case InstallTypeEnum.Workstation:
					if (!Directory.Exists(dataPath)) {
						reason = string.Format(RC.GetStr("CANNOT_NAVIGATE_TO_DATA_PATH"), dataPath);
						return false;
					}
					if (NetworkInstall != null)
						NetworkInstall.Dispose();
					NetworkInstall = new ExistingInstall();
					if (!NetworkInstall.ConnectViaDataPath(dataPath, true, out reason) || !NetworkInstall.LoadProperties(out reason))
						return false;
					CDKey = NetworkInstall.CDKey;
					Address = NetworkInstall.Address;
					if (!string.IsNullOrEmpty(NetworkInstall.IP)) {
						IP = NetworkInstall.IP;
						Port = NetworkInstall.Port;
					}
					break;
				case InstallTypeEnum.Network:
				case InstallTypeEnum.Both:
					if (!Directory.Exists(BaseDataPath)) {
						reason = string.Format(RC.GetStr("PATH_DOES_NOT_EXIST"), BaseDataPath);
						return false;
					}
					if (Directory.Exists(dataPath) && Directory.EnumerateFileSystemEntries(dataPath).Any()) {
						reason = string.Format(RC.GetStr("NETWORK_DIRECTORY_ALREADY_CONTAINS_DATA"), dataPath);
						return false;
					}
					break;
			}
			reason = null;
			return true;
		}

		#endregion

		#region Product key page

		/// <summary>
		/// 20 characters once the dashes are gone.
		/// </summary>
		internal bool ValidateCDKey(string label, out string reason)
		{
			if (string.IsNullOrEmpty(CDKey) || CDKey.Replace("-", "").Length != 20) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			reason = null;
			return true;
		}

		internal bool ValidateEmailAddress(string label, out string reason)
		{
			if (RegisterExisting && string.IsNullOrEmpty(EmailAddress)) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			reason = null;
			return true;
		}

		internal bool ValidateSecurityCode(string label, out string reason)
		{
			if (RegisterExisting && string.IsNullOrEmpty(SecurityCode)) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Asks the licensing server which versions and profiles the key holds, then marks each
		/// version available when the media holds it; the newest available one is checked.
		/// </summary>
		internal bool GetCDKeyVersions(out string reason)
		{
			XactNetVersions = new Xm8VersionList();
			AllowedVersions = new Xm8VersionList();
			using (var connection = new XactNetConnect())
				if (!connection.GetCDKeyFeatures(this, out reason))
					return false;
			if (XactNetVersions.Count == 0) {
				reason = RC.GetStr("NO_ACTIVE_PROFILES_ON_CD_KEY");
				return false;
			}
			Xm8Version largestAvailable = null;
			foreach (var version in XactNetVersions.Values) {
				Xm8Version dvdVersion;
				version.Available = DvdVersions.TryGetValue(version.Key, out dvdVersion);
				if (version.Available) {
					version.DvdDirectory = dvdVersion.DvdDirectory;
					if (version.CompareTo(largestAvailable) > 0)
						largestAvailable = version;
				}
				else
					version.ExtraText = RC.GetStr("NOT_ON_SOURCE_MEDIA");
			}
			if (largestAvailable != null)
				largestAvailable.CheckedByDefault = true;
			reason = null;
			return true;
		}

		/// <summary>
		/// Asks the licensing server to mail the key's security codes to EmailAddress.
		/// </summary>
		internal bool GetRegister(out string reason)
		{
			using (var connection = new XactNetConnect())
				return connection.RequestRegistrationEmail(this, out reason);
		}

		/// <summary>
		/// Formats a product key being typed as XXXX-XXXX-XXXX-XXXX-XXXX and keeps the caret after
		/// the same key character; typing at a group's end moves it past the dash. The backspace and
		/// delete flags are used up.
		/// </summary>
		internal static string FormatCDKey(string text, ref int selectionStart, ref bool isBackspace, ref bool isDelete)
		{
			text = text ?? string.Empty;
			int caret = Math.Max(0, Math.Min(selectionStart, text.Length));
			int charsBeforeCaret = text.Substring(0, caret).Count(c => c != '-');
			var key = text.Replace("-", "");
			if (key.Length > 20)
				key = key.Substring(0, 20);
			var formatted = new System.Text.StringBuilder();
			for (int i = 0; i < key.Length; i++) {
				if (i > 0 && i % 4 == 0)
					formatted.Append('-');
				formatted.Append(key[i]);
			}
			charsBeforeCaret = Math.Min(charsBeforeCaret, key.Length);
			selectionStart = charsBeforeCaret + (charsBeforeCaret == 0 ? 0 : (charsBeforeCaret - 1) / 4);
			if (!isBackspace && !isDelete && charsBeforeCaret > 0 && charsBeforeCaret % 4 == 0 && charsBeforeCaret < key.Length)
				selectionStart++;
			isBackspace = false;
			isDelete = false;
			return formatted.ToString();
		}

		#endregion

		#region Versions page

		/// <summary>
		/// Takes the checked versions; each installs from its media folder into the data folder
		/// named for its major under the base data path.
		/// </summary>
		internal void SetSelectedVersions(Xm8VersionList versions)
		{
			SelectedVersions = new InstallVersionList { UnassignedLicenses = XactNetVersions.UnassignedLicenses };
			foreach (var pair in versions) {
				var version = pair.Value;
				Xm8Version dvdVersion;
				if (version.DvdDirectory == null && DvdVersions.TryGetValue(version.Key, out dvdVersion))
					version.DvdDirectory = dvdVersion.DvdDirectory;
				var installVersion = new InstallVersion(version)
				{
					Historical = Program.AllowHistorical && DvdVersions.Values.Any(v => v.Major == version.Major && v.Minor > version.Minor),
					ExpectingServicePacksToRun = AllowedVersions.Values.Any(v => v.Major == version.Major && v.Minor > version.Minor)
				};
				SetPaths(installVersion);
				SelectedVersions.Add(pair.Key, installVersion);
			}
		}

		internal void SetSelectedVersions(InstallVersionList versions)
		{
			SelectedVersions = new InstallVersionList { UnassignedLicenses = versions.UnassignedLicenses };
			foreach (var pair in versions)
				SelectedVersions.Add(pair.Key, new InstallVersion(pair.Value));
		}

		/// <summary>
		/// At least one version must be checked, and each checked one must hold a profile.
		/// </summary>
		internal bool ValidateSelectedVersions(out string reason)
		{
			if (SelectedVersions.Count == 0 || SelectedVersions.Values.Any(v => v.Version.Profiles.Count == 0)) {
				reason = RC.GetStr("NO_INSTALL_ITEM_SELECTED");
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// True when this is a network install and no chosen version is the one the network
		/// install already has or an older build beside a newer one.
		/// </summary>
		internal bool AllRealNetworkInstalls()
		{
			return InstallType == InstallTypeEnum.Network &&
				SelectedVersions.Values.All(v => !v.Historical && (!HasNetworkInstall || NetworkInstall.Version.CompareTo(v.Version) != 0));
		}

		#endregion

		#region Advanced page

		/// <summary>
		/// The SQL Server on this machine, signed in as the Windows user.
		/// </summary>
		internal static Settings DefaultSettings
		{
			get {
				return new Settings
				{
					Driver = FirstTimeIni.ANSWER_SQL_SERVER,
					Server = Environment.MachineName,
					User = string.Empty,
					EncryptedPassword = string.Empty,
					Database = string.Empty,
					Owner = string.Empty
				};
			}
		}

		/// <summary>
		/// The existing install's prefix, else the product folder and major, e.g. "Jalterel27".
		/// </summary>
		internal string DefaultDatabasePrefix
		{
			get {
				if (HasExisting && !string.IsNullOrEmpty(ExistingInstall.DatabasePrefix))
					return ExistingInstall.DatabasePrefix;
				return GetDataFolder(LargestDvdVersion.Major);
			}
		}

		/// <summary>
		/// What the Advanced page would hold untouched: the existing install's server or the
		/// default one, the licences left as they are, the default prefix.
		/// </summary>
		internal void SetAdvancedDefaults()
		{
			_settings = HasExisting && ExistingInstall.Settings != null ? new Settings(ExistingInstall.Settings) : DefaultSettings;
			_licenses = -1;
			_databasePrefix = DefaultDatabasePrefix;
		}

		/// <summary>
		/// Sets each chosen version's data folders for the install type and base path now chosen.
		/// </summary>
		internal void ApplyAdvancedToSelectedVersions()
		{
			foreach (var version in SelectedVersions.Values)
				SetPaths(version);
		}

		private void SetPaths(InstallVersion version)
		{
			var folder = GetDataFolder(version.Version.Major);
			version.DataPath = Path.Combine(BaseDataPath ?? DefaultBaseDataPath, folder);
			version.LocalDataPath = InstallType == InstallTypeEnum.Local ? version.DataPath : Path.Combine(DefaultBaseDataPath, folder);
		}

		/// <summary>
		/// -1 leaves the server's licence count as it is.
		/// </summary>
		internal void SetLicenses(int licenses)
		{ _licenses = licenses; }

		internal bool ValidateLicenses(out string reason)
		{
			if (_licenses == 0) {
				reason = RC.GetStr("ZERO_LICENSES_NOT_ALLOWED");
				return false;
			}
			if (_licenses > SelectedVersions.UnassignedLicenses) {
				reason = RC.GetStr("NO_LICENSES_AVAIABLE");
				return false;
			}
			reason = null;
			return true;
		}

		internal void SetSettings(Settings settings)
		{ _settings = settings; }

		/// <summary>
		/// The server must be named and must answer.
		/// </summary>
		internal bool ValidateSettings(string label, out string reason)
		{
			if (_settings == null || string.IsNullOrEmpty(_settings.Server)) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			return SqlServer.CanConnectToServer(_settings, out reason);
		}

		internal void SetDatabasePrefix(string databasePrefix)
		{ _databasePrefix = databasePrefix; }

		/// <summary>
		/// A SQL Server name (letter or underscore, then letters, digits, underscores) that stays
		/// within 128 characters with the shared database's suffix.
		/// </summary>
		internal bool ValidateDatabasePrefixSyntax(string label, out string reason)
		{
			if (string.IsNullOrEmpty(_databasePrefix)) {
				reason = string.Format(RC.GetStr("FIELD_MAY_NOT_BE_EMPTY"), label);
				return false;
			}
			if (_databasePrefix.Length + SHARED_SUFFIX.Length > SQL_NAME_MAX_LENGTH) {
				reason = string.Format(RC.GetStr("SQL_NAME_TOO_LONG"), label);
				return false;
			}
			if (!Regex.IsMatch(_databasePrefix, "^[A-Za-z_][A-Za-z0-9_]*$")) {
				reason = string.Format(RC.GetStr("SQL_NAME_DOES_NOT_CONFORM"), label);
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// The server must answer and hold neither the prefix's database nor its shared one.
		/// </summary>
		internal bool ValidateDatabasePrefixConnectability(string label, out string reason)
		{
			var settings = _settings ?? DefaultSettings;
			Dictionary<string, object> databases;
			if (!SqlServer.GetDatabases(settings, out databases, out reason))
				return false;
			var prefix = (_databasePrefix ?? DefaultDatabasePrefix).ToLower();
			if (databases.ContainsKey(prefix) || databases.ContainsKey(prefix + SHARED_SUFFIX.ToLower())) {
				reason = string.Format(RC.GetStr("DATABASE_IN_USE"), _databasePrefix ?? DefaultDatabasePrefix);
				return false;
			}
			reason = null;
			return true;
		}

		#endregion

		#region Configuration

		/// <summary>
		/// Writes the answers the installed program's silent configuration reads into FirstTime.ini
		/// in its core folder, on top of the media's FirstTime.ini.
		/// </summary>
		internal static bool ModifyFirstTimeIni(InstallVersion version, InstallWrapperBusi busi, out string reason)
		{
			string softwarePath;
			if (!GetRegistryPath(version, out softwarePath, out reason))
				return false;
			var ini = new FirstTimeIni(false);
			FirstTimeIni mediaIni;
			string mediaPath;
			if (busi.GetFirstTimeIniFromPath(out mediaIni, out mediaPath))
				ini.Load(mediaPath, out reason);
			ini.DataPath = version.DataPath;
			ini.LocalDataPath = version.LocalDataPath;
			ini.CDKey = busi.CDKey;
			ini.XactNetAddresses = string.Format("{0},{1}", busi.IP, busi.Port);
			if (busi.RegisterExisting) {
				ini.RegistrationEmail = busi.EmailAddress;
				ini.RegistrationSecurityCode = busi.SecurityCode;
			}
			ini.Profiles = string.Join(",", version.Version.Profiles.Select(p => p.ID.ToString()).ToArray());
			if (busi._licenses > 0)
				ini.NumberofInstalls = busi._licenses.ToString();
			var settings = busi._settings;
			if (settings != null) {
				var prefix = busi._databasePrefix ?? busi.DefaultDatabasePrefix;
				foreach (var shared in new[] { false, true }) {
					ini.SetDatabaseDriver(shared, false, settings.Driver);
					ini.SetDatabaseServer(shared, false, settings.Server);
					ini.SetDatabaseUser(shared, false, settings.User);
					ini.SetDatabaseEncryptedPassword(shared, false, settings.EncryptedPassword);
					ini.SetDatabaseName(shared, false, shared ? prefix + SHARED_SUFFIX : prefix);
				}
			}
			return ini.Save(Path.Combine(softwarePath, "core"), out reason);
		}

		#endregion

		#region Registry, paths and test flags

		/// <summary>
		/// The install key of a major, e.g. SOFTWARE\Fendanex\Jalterel27.
		/// </summary>
		internal static string GetInstallKey(int major)
		{ return REGISTRY_BASE + GetDataFolder(major); }

		private static string GetDataFolder(int major)
		{ return Program.ProductFolder + major; }

		/// <summary>
		/// A key under the current user wins over the same path under the local machine; null
		/// when neither exists. The caller closes the key.
		/// </summary>
		internal static RegistryKey OpenInstallKey(string path, bool writable)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(path, writable);
			return key ?? Registry.LocalMachine.OpenSubKey(path, writable);
		}

		/// <summary>
		/// The installed program's folder: the "Software" value of the version's install key.
		/// </summary>
		internal static bool GetRegistryPath(InstallVersion version, out string path, out string reason)
		{
			path = null;
			string installKey;
			if (!version.GetRegistryKey(out installKey, out reason))
				return false;
			try {
				var key = OpenInstallKey(installKey, false);
				if (key != null) {
					path = key.GetValue("Software") as string;
					key.Close();
					if (!string.IsNullOrEmpty(path)) {
						reason = null;
						return true;
					}
				}
			}
			catch (Exception e) {
				Program.LogException(e);
				reason = e.Message;
				return false;
			}
			reason = string.Format(RC.GetStr("COULD_NOT_FIND_VALUE_IN_REGISTRY"), "Software", installKey);
			return false;
		}

		/// <summary>
		/// The major is the number that ends the data folder's name: ...\Jalterel27 gives 27.
		/// </summary>
		internal static bool GetMajorFromDataPath(string dataPath, out int major, out string reason)
		{
			major = 0;
			var name = (dataPath ?? string.Empty).TrimEnd('\\', '/');
			name = name.Substring(name.LastIndexOfAny(new[] { '\\', '/' }) + 1);
			var digits = Regex.Match(name, "[0-9]+$");
			if (!digits.Success || !int.TryParse(digits.Value, out major)) {
				reason = string.Format(RC.GetStr("COULD_NOT_DETERMINE_MAJOR_VERSION_FROM_FILE"), dataPath);
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Same folder whatever the letter case, a trailing separator or a relative form; two
		/// nulls are equal.
		/// </summary>
		internal static bool PathsEqual(string path1, string path2)
		{
			if (path1 == null || path2 == null)
				return path1 == path2;
			return string.Equals(NormalizePath(path1), NormalizePath(path2), StringComparison.OrdinalIgnoreCase);
		}

		private static string NormalizePath(string path)
		{
			try {
				path = Path.GetFullPath(path);
			}
			catch {}
			return path.TrimEnd('\\', '/');
		}

		/// <summary>
		/// Test modes (TestFlag bits) from the "TestFlags" value of SOFTWARE\Fendanex\XIWrapper.
		/// </summary>
		internal static bool FlagOn(TestFlag flag)
		{
			try {
				var key = OpenInstallKey(REGISTRY_BASE + "XIWrapper", false);
				if (key == null)
					return false;
				var value = key.GetValue("TestFlags");
				key.Close();
				int flags;
				if (value == null || !int.TryParse(value.ToString(), out flags))
					return false;
				return (flags & (int)flag) != 0;
			}
			catch {
				return false;
			}
		}

		#endregion
	}
}
