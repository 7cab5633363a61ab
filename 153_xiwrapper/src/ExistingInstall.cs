/*
 * Finds a previous installation and reads its properties. The installation is found either from a
 * registry key or from a given data path. The data path leads to core\paths.xml, which gives the
 * common data path. Each path's core\config.xml gives SQL Server settings: the data path for the
 * local database and the common data path for the shared one. ConnectViaRegistry or
 * ConnectViaDataPath must succeed before LoadProperties or any query method runs, because they
 * fill the paths, the settings and both connections that every query reads. LoadProperties then
 * fills the address, CD key, version and installed profiles from those databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using XiWrapper.Res;

namespace xiwrapper {

    /// <summary>
    /// Owns two SqlConnection objects, so instances should be disposed. Dispose releases the
    /// connections.
    /// </summary>
    internal class ExistingInstall : IDisposable {
       
        private bool _disposed;
        private string 
            _dataPath,
            _commonDataPath;

        private SqlConnection
            _connection,
            _sharedConnection;

        private Settings _settings;

        /// <summary>
        /// Set by LoadVersion; LoadInstalledProfiles reads it, so it must be loaded first.
        /// </summary>
        internal Xm8Version Version;
        /// <summary>
        /// True only when LoadInstalledProfiles found rows under the historical version key. If the
        /// fallback key was used or no rows were found, it is left as it was.
        /// </summary>
        internal bool Historical;
        internal string CDKey;
        internal string Address;
        internal string IP;
        internal int Port;
        /// <summary>
        /// Used as a set of profile ids; the values stay null as added by LoadInstalledProfiles.
        /// </summary>
        internal readonly Dictionary<int, object> InstalledProfiles = new Dictionary<int, object>();

        public ExistingInstall() { }

        /// <summary>
        /// Builds a copy that shares no disposable state with the source. Each connection is
        /// recreated from its connection string, so each instance disposes only its own. Settings
        /// and Version are copied into new objects; the profile dictionary is refilled entry by
        /// entry.
        /// </summary>
        public ExistingInstall(ExistingInstall objectToCopy) {
            _dataPath = objectToCopy.DataPath;
            _commonDataPath = objectToCopy.CommonDataPath;
            if (objectToCopy.Version != null)
                Version = new Xm8Version(objectToCopy.Version);
            Historical = objectToCopy.Historical;
            CDKey = objectToCopy.CDKey;
            Address = objectToCopy.Address;
            IP = objectToCopy.IP;
            Port = objectToCopy.Port;
            InstalledProfiles = new Dictionary<int, object>();
            foreach (KeyValuePair<int, object> pair in objectToCopy.InstalledProfiles)
                InstalledProfiles.Add(pair.Key, pair.Value);
            if (objectToCopy._settings != null)
                _settings = new Settings(objectToCopy._settings);
            if (objectToCopy._connection != null)
                _connection = new SqlConnection(objectToCopy._connection.ConnectionString);
            if (objectToCopy._sharedConnection != null)
                _sharedConnection = new SqlConnection(objectToCopy._sharedConnection.ConnectionString);
            DatabasePrefix = objectToCopy.DatabasePrefix;
            IsWorkstation = objectToCopy.IsWorkstation;
            Exists = objectToCopy.Exists;
        }

        /// <summary>
        /// Finalizer path passes false, so connections are not touched here; they may already have
        /// been finalized.
        /// </summary>
        ~ExistingInstall() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (_disposed) 
                return;

            if (disposing) {
                if (_connection != null) _connection.Dispose();
                if (_sharedConnection != null) _sharedConnection.Dispose();
            }

            _disposed = true;
        }

        internal string CommonDataPath {
            get { return _commonDataPath; }
        }

        internal string DataPath {
            get { return _dataPath; }
        }

        /// <summary>
        /// Parent folder of DataPath, for example "C:\A\B" gives "C:\A". A root path or a DataPath
        /// that DirectoryInfo rejects (which throws into the empty catch) yields null.
        /// </summary>
        internal string BaseDataPath {
            get {
                try {
                    DirectoryInfo info = new DirectoryInfo(DataPath);
                    if (info.Parent != null)
                        return info.Parent.FullName;
                }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Set only during the shared connect, from the shared database name; otherwise it keeps
        /// its previous value.
        /// </summary>
        internal string DatabasePrefix { get; private set; }

        /// <summary>
        /// Null means unknown. From the registry it is true when the data location differs from the
        /// install location.
        /// </summary>
        internal bool? IsWorkstation { get; private set; }

        /// <summary>
        /// Set to true only after the common data path and both database connections have all
        /// succeeded.
        /// </summary>
        internal bool Exists { get; private set; }

        /// <summary>
        /// After ConnectViaDataPath this holds the shared database's settings, because the shared
        /// connect runs last and overwrites the local ones. The Owner used by the queries comes
        /// from here.
        /// </summary>
        internal Settings Settings {
            get { return _settings; }
        }

        #region Connection and Properties

        internal bool ConnectViaRegistry(string previousInstallRegistry, out string reason) {
            // Short-circuits, so reason describes the first step that failed. HasPreviousVersion
            // fills _dataPath and IsWorkstation, which are then passed straight back in.
            return HasPreviousVersion(previousInstallRegistry, out reason) && ConnectViaDataPath(_dataPath, IsWorkstation, out reason);
        }

        internal bool ConnectViaDataPath(string dataPath, bool? isWorkstation, out string reason) {
            _dataPath = dataPath;
            IsWorkstation = isWorkstation;

            // The common data path must be known before the shared connection, since that
            // connection's config.xml is read from it.
            if (!GetCommonDataPath(_dataPath, out _commonDataPath, out reason))
                return false;

            if (!ConnectToPreviousDatabase(false, out _connection, out reason))
                return false;

            if (!ConnectToPreviousDatabase(true, out _sharedConnection, out reason))
                return false;

            Exists = true;
            return true;
        }

        internal bool LoadProperties(out string reason) {
            // LoadVersion must come before LoadInstalledProfiles, which builds its version keys
            // from Version.
            if (!LoadVelmeRoInfo(out reason))
                return false;
            
            if (!LoadVersion(out reason))
                return false;
            
            if (!LoadInstalledProfiles(out reason))
                return false;
            
            reason = null;
            return true;
        }

        private bool LoadVelmeRoInfo(out string reason) {
            try {
                // Brackets the owner and doubles any ']' so it stays one delimited identifier. An
                // empty owner leaves the table name unqualified.
                string owner = Settings.Owner.Length > 0 ? string.Format("[{0}].", Settings.Owner.Replace("]", "]]")) : string.Empty;
                string query = string.Format("select [section], [key], [value] from {0}[ini_files] where [instance] = 0 and [file] = 'xcentral.ini'", owner);
                DataSet dataSet = new DataSet();
                // Prefers the shared connection and falls back to the local one.
                if (!SqlServer.TryFillDataSet(query, _sharedConnection ?? _connection, dataSet, out reason))
                    return false;

                if (dataSet.Tables.Count > 0) {
                    foreach (DataRow row in dataSet.Tables[0].Rows) {
                        // Section and key are matched case-insensitively after trimming; the value
                        // keeps its case. Unknown sections and keys are skipped, and a later row
                        // for the same key overwrites an earlier one.
                        string section = SqlServer.ObjectToString(row["section"], false).Trim().ToLower();
                        string key = SqlServer.ObjectToString(row["key"], false).Trim().ToLower();
                        string val = SqlServer.ObjectToString(row["value"], false).Trim();
                        switch (section) {
                            case "velmero":
                                switch (key) {
                                    case "ip address":
                                        string[] IPs = val.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (IPs.Length == 0)
                                            continue;
                                        IP = IPs[0];
                                        continue;
                                    case "port":
                                        string[] ports = val.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (ports.Length == 0)
                                            continue;
                                        // A port that is not an integer fails the whole load,
                                        // unlike an empty value, which is skipped.
                                        if (!int.TryParse(ports[0], out Port)) {
                                            reason = RC.GetStr("CANT_CONVERT_PORT_TO_INTEGER", ports[0]);
                                            return false;
                                        }
                                        continue;
                                }
                                continue;
                            case "user":
                                switch (key) {
                                    case "address":
                                        Address = val;
                                        continue;
                                    case "cd key":
                                        CDKey = val;
                                        continue;
                                }
                                continue;
                        }

                    }
                }
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
            reason = null;
            return true;
        }

        private bool LoadVersion(out string reason) {
            int major;
            // The major version comes from the data path; the minor version comes from the local
            // database.
            if (!InstallWrapperBusi.GetMajorFromDataPath(_dataPath, out major, out reason))
                return false;

            int minor;
            if (!LoadMinorVersion(out minor, out reason))
                return false;

            Version = new Xm8Version(major, minor);
            return true;
        }

        private bool LoadMinorVersion(out int minor, out string reason) {
            minor = 0;
            try {
                string owner = !string.IsNullOrEmpty(Settings.Owner) ? string.Format("[{0}].", Settings.Owner.Replace("]", "]]")) : string.Empty;
                string query = string.Format("select [description] from {0}[global_data] where [type] = 'VersionControl' and [code] = ''", owner);
                DataSet dataSet = new DataSet();
                // Reads from the local connection only, not the shared one.
                if (!SqlServer.TryFillDataSet(query, _connection, dataSet, out reason))
                    return false;
                if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0) {
                    reason = RC.GetStr("COULD_NOT_DETERMINE_MINOR_VERSION_FROM_DATABASE");
                    return false;
                }
                DataRow row = dataSet.Tables[0].Rows[0];
                // Only the first row is used. A non-numeric or null description becomes 0 through
                // ObjectToInteger and still counts as success.
                minor = SqlServer.ObjectToInteger(row["description"]);
                return true;
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
        }

        private bool LoadInstalledProfiles(out string reason) {
            try {
                string owner = Settings.Owner.Length > 0 ? string.Format("[{0}].", Settings.Owner.Replace("]", "]]")) : string.Empty;
                bool isHistorical = true;
                // The historical key is tried first. If it has no rows, the plain "major.minor"
                // key is tried, and Historical records which key matched.
                string version = Version.JalterelKey + "h";
                string query =
                    string.Format(
                        "select [id], [current] from {0}[installed_profiles] where [instance] = 0 and [version] = '{1}'",
                        owner, version.Replace("'", "''"));
                DataSet dataSet = new DataSet();
                if (!SqlServer.TryFillDataSet(query, _sharedConnection ?? _connection, dataSet, out reason))
                    return false;
                if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0) {
                    // no historical data in the database so try no historical data
                    isHistorical = false;
                    // The minor is zero-padded to three digits, for example Major 8 with
                    // BaseMinorVersion 5 gives "8.005".
                    version = string.Format("{0}.{1:000}", Version.Major, Version.BaseMinorVersion);
                    string query2 =
                        string.Format(
                            "select [id], [current] from {0}[installed_profiles] where [instance] = 0 and [version] = '{1}'",
                            owner, version.Replace("'", "''"));
                    dataSet = new DataSet();
                    if (!SqlServer.TryFillDataSet(query2, _sharedConnection ?? _connection, dataSet, out reason))
                        return false;
                }
                if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0) {
                    Historical = isHistorical;
                    foreach (DataRow row in dataSet.Tables[0].Rows) {
                        int id = SqlServer.ObjectToInteger(row["id"]);
                        // Only rows whose current flag reads "Y" are added. A bit column also
                        // qualifies, because ObjectToString turns true into "Y". Duplicate ids are
                        // skipped, and existing entries are never cleared, so repeated calls add
                        // to the set.
                        if (SqlServer.ObjectToString(row["current"], false) != "Y" || InstalledProfiles.ContainsKey(id))
                            continue;
                        InstalledProfiles.Add(id, null);
                    }
                }
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
            reason = null;
            return true;
        }

        internal bool GetActualVersion(string standardVersion, out string actualVersion, out string reason) {
            actualVersion = null;
            try {
                // A null standardVersion formats as an empty key. The table is not
                // owner-qualified, and the query runs only on the shared connection.
                string query = string.Format("select [value] from ini_files where [instance] = 0 and [file] = 'versions.ini' and [section] = 'Actual Versions' and [key] = '{0}'", standardVersion == null ? null : standardVersion.Replace("'", "''"));
                DataSet dataSet = new DataSet();
                if (!SqlServer.TryFillDataSet(query, _sharedConnection, dataSet, out reason))
                    return false;
                // Exactly one mapping row gives the mapped value. Zero or several rows return
                // standardVersion unchanged.
                if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count == 1)
                    actualVersion = SqlServer.ObjectToString(dataSet.Tables[0].Rows[0]["value"], false);
                else
                    actualVersion = standardVersion;
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Leaves result untouched on any failure or exception, or when the minimum is not
        /// positive. min() returns a row even when nothing matches; its null becomes 0, so the
        /// caller's value stays. Otherwise, for example, a minimum of 7 sets result to 6.
        /// </summary>
        internal void GetFirstServicePackMinor(ref int result) {
            try {
                DataSet dataSet = new DataSet();
                string reason;
                const string query = "select min([version]) from inventory where [instance] = 0 and [target] = 1 and [type] in (51, 53)";
                if (!SqlServer.TryFillDataSet(query, _sharedConnection, dataSet, out reason))
                    return;
                if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count == 1) {
                    int value = SqlServer.ObjectToInteger(dataSet.Tables[0].Rows[0][0]);
                    if (value > 0) {
                        result = value - 1;
                    }
                }
            } catch { }
        }

        private static bool GetPreviousRegistryValue(string previousInstallRegistry, string variable, out string value, out string reason) {
            value = null;
            try {
                RegistryKey key = InstallWrapperBusi.OpenInstallKey(previousInstallRegistry, false);
                if (key != null) {
                    // The key is closed right after the read. Non-string values come back through
                    // ToString, so a DWORD becomes decimal text.
                    object obj = key.GetValue(variable);
                    key.Close();
                    if (obj != null) {
                        value = obj.ToString();
                        reason = null;
                        return true;
                    }
                }
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
            // Reached when the key or the value is missing, as opposed to an exception, which
            // reports its own message.
            reason = string.Format(RC.GetStr("COULD_NOT_FIND_VALUE_IN_REGISTRY"), variable, previousInstallRegistry);
            return false;
        }

        /// <summary>
        /// Reads the "path" attribute of the first PATH under the top-level PATHS element in
        /// dataPath\core\paths.xml. A relative value is resolved against dataPath and then
        /// normalized, for example dataPath "D:\Data" and "..\Common" give "D:\Common".
        /// </summary>
        internal static bool GetCommonDataPath(string dataPath, out string commonDataPath, out string reason) {
            commonDataPath = null;
            FileInfo pathsFileInfo = new FileInfo(Path.Combine(Path.Combine(dataPath, "core"), "paths.xml"));
            string pathsFilePath = pathsFileInfo.FullName;
            if (!pathsFileInfo.Exists) {
                reason = string.Format(RC.GetStr("FILE_NOT_FOUND"), pathsFilePath);
                return false;
            }
            try {
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are not fetched.
                document.XmlResolver = null;
                document.LoadXml(File.ReadAllText(pathsFilePath));

                XmlNode node = FindNode(document, "PATHS", null, null);
                if (node != null)
                    node = FindNode(node, "PATH", null, null);

                if (node == null || node.Attributes == null) {
                    reason = string.Format(RC.GetStr("CANNOT_DETERMINE_COMMON_DATA_PATH_FROM_FILE"), pathsFilePath);
                    return false;
                }

                XmlAttribute attribute = node.Attributes["path"];
                if (attribute == null) {
                    reason = string.Format(RC.GetStr("CANNOT_DETERMINE_COMMON_DATA_PATH_FROM_FILE"), pathsFilePath);
                    return false;
                }
                string path = attribute.Value;
                if (!Path.IsPathRooted(path))
                    path = Path.Combine(dataPath, path);
                commonDataPath = Path.GetFullPath(path);
                reason = null;
                return true;
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
                return false;
            }
        }

        private bool HasPreviousVersion(string previousInstallRegistry, out string reason) {
            // "Location" becomes the data path. "LocalData" is read only to compare with it.
            if (!GetPreviousRegistryValue(previousInstallRegistry, "Location", out _dataPath, out reason))
                return false;
            string dataLocation;
            if (!GetPreviousRegistryValue(previousInstallRegistry, "LocalData", out dataLocation, out reason))
                return false;
            // Workstation means the local data folder is different from the install location.
            IsWorkstation = !InstallWrapperBusi.PathsEqual(_dataPath, dataLocation);
            return true;
        }

        private bool ConnectToPreviousDatabase(bool shared, out SqlConnection connection, out string reason) {
            connection = null;
            // Each call overwrites _settings, so after both calls it holds the shared settings.
            if (!LoadConfigurationSettings(shared ? _commonDataPath : _dataPath, out _settings, out reason))
                return false;
            if (shared) {
                var database = this.Settings.Database.ToLower();
                // The search is case-insensitive. The prefix is the text before "shared" with
                // trailing underscores removed, for example "abc_shared" gives "abc". A name that
                // starts with "shared", or lacks it, leaves DatabasePrefix unchanged.
                int offset = database.IndexOf("shared");
                if (offset > 0)
                    DatabasePrefix = this.Settings.Database.Substring(0, offset).TrimEnd('_');
            }
            // The driver must equal exactly "SQL Server"; any other driver stops the check.
            if (Settings.Driver != "SQL Server") {
                reason = string.Format(RC.GetStr("CANNOT_CHECK_VERSIONS_USING_DRIVER"), Settings.Driver);
                return false;
            }
            string connectionString;
            if (!SqlServer.GetConnectionString(Settings, out connectionString, out reason))
                return false;
            // The connection is handed out even if the test below fails, so Dispose still releases
            // it. The test leaves it closed; later fills open and close it themselves.
            connection = new SqlConnection(connectionString);
            return SqlServer.CanConnectToDatabase(connection, out reason);
        }

        /// <summary>
        /// Expects path\core\config.xml. The out FileInfo is set even when the file is missing.
        /// </summary>
        internal static bool GetConfigFile(string path, out FileInfo file, out string reason) {
            file = new FileInfo(Path.Combine(Path.Combine(path, "core"), "config.xml"));
            if (!File.Exists(file.FullName)) {
                reason = string.Format(RC.GetStr("FILE_NOT_FOUND"), file.FullName);
                return false;
            }
            reason = null;
            return true;
        }

        internal static bool LoadConfigurationSettings(string path, out Settings settings, out string reason) {
            settings = null;
            FileInfo file;
            if (!GetConfigFile(path, out file, out reason))
                return false;
            try {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(File.ReadAllText(file.FullName));

                // Database settings are read from Jalterel\PrimaryDatabase\Database when
                // PrimaryDatabase exists, otherwise from Jalterel\Database. All six attributes
                // must be present; a missing one throws inside the try and the method returns
                // false.
                XmlNode node = FindNode(document, "Jalterel", null, null);
                XmlNode child = FindNode(node, "PrimaryDatabase", null, null);
                if (child != null)
                    node = child;
                if (node != null)
                    node = FindNode(node, "Database", null, null);

                if (node != null && node.Attributes != null) {
                    XmlAttributeCollection attributes = node.Attributes;
                    settings = new Settings {
                        Driver = attributes["Driver"].Value,
                        Server = attributes["Server"].Value,
                        User = attributes["User"].Value,
                        EncryptedPassword = attributes["Password"].Value,
                        Database = attributes["Database"].Value,
                        Owner = attributes["Owner"].Value
                    };
                    return true;
                }
            } catch (Exception e) {
                Program.LogException(e);
                reason = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Checks only direct children and returns the first whose name matches exactly. Every
        /// caller in this class passes a null attribute, so only the name is compared.
        /// </summary>
        private static XmlNode FindNode(XmlNode parentNode, string name, string attribute, string value) {
            for (XmlNode node = parentNode.FirstChild; node != null; node = node.NextSibling) {
                if (node.Name != name)
                    continue;
                if (attribute == null)
                    return node;
                if (node.Attributes != null && node.Attributes[attribute].Value == value)
                    return node;
            }
            return null;
        }

        #endregion
    }
}
