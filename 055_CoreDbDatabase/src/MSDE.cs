/*
 * Detects SQL Server client tools through the registry, maps SQL Server instance names to Windows
 * service names, and starts those services. GetSqlRegistryValue collects one registry value across
 * every numbered SQL Server version key, reading both the 64-bit and the ordinary registry views.
 * IsInstalled caches the outcome of the version check. InstanceToService is also used by Server to
 * choose a default SQL Server instance.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data.Res;

namespace Core.Db.Database
{
	public class MSDE
	{
        /// <summary>
        /// Null until IsInstalled first runs; after that it holds the cached answer.
        /// </summary>
        private static bool? _installed;

        /// <summary>
        /// The result maps a negated version key number to an inner list keyed by -64 (64-bit
        /// registry view) or -32 (ordinary view). Because the keys are negative, iterating in
        /// ascending order visits the newest version and the 64-bit value first. Returns false,
        /// with a reason, when no value is found in any view.
        /// </summary>
        internal static bool GetSqlRegistryValue(string additionalPath, string key, out SortedList<int, SortedList<int, string>> values, out string reason)
        {
            reason = null;
            values = new SortedList<int, SortedList<int, string>>();
            try
            {
                // find paths to instances, the most recent first
                SortedList<int, string> instances = new SortedList<int, string>();
                foreach (string name in Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, @"Software\Microsoft\Microsoft SQL Server"))
                {
                    int value;
                    // Only numeric subkey names count. For example, "90" and "100" become keys -90
                    // and -100, so "100" is visited first.
                    if (int.TryParse(name, out value))
                        instances.Add(0 - value, name);
                }
                foreach (int instance in instances.Keys)
                {
                    // `additionalPath` is appended after formatting, so any braces it contains are
                    // never treated as format placeholders.
                    string path = string.Format(@"Software\Microsoft\Microsoft SQL Server\{0}\" + additionalPath, instances[instance]);
                    string found;
                    if (Registry64.GetValue(path, key, out found) && !string.IsNullOrEmpty(found))
                    {
                        if (!values.ContainsKey(instance))
                            values.Add(instance, new SortedList<int, string>());
                        if (!values[instance].ContainsKey(-64))
                            values[instance].Add(-64, found);
                    }

                    found = Registry.GetValue(RegistryRootEnum.LocalMachine, path, key);
                    if (!string.IsNullOrEmpty(found))
                    {
                        if (!values.ContainsKey(instance))
                            values.Add(instance, new SortedList<int, string>());
                        if (!values[instance].ContainsKey(-32))
                            values[instance].Add(-32, found);
                    }
                }
            }
            catch
            {
            }

            if (values.Count == 0)
            {
                reason = RS.CANNOT_LOCATE_REGISTRY_VALUE_FOR(additionalPath, key);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts a dotted version whose first part parses as 8 or more, e.g. "9.00.1399" passes
        /// and "7.0" fails. A null or non-numeric version fails.
        /// </summary>
        private static bool IsAllowedVersion(string version)
        {
            if (version == null)
                return false;

            string[] ss = version.Split('.');
            if (ss.Length == 0)
                return false;

            int major;
            if (!int.TryParse(ss[0], out major))
                return false;

            return (major >= 8);
        }

        private static bool Installed()
        {
            string reason;

            SortedList<int, SortedList<int, string>> values;
            // Returns true as soon as any instance, in either registry view, reports a client
            // tools version of at least 8.
            if (MSDE.GetSqlRegistryValue(@"Tools\ClientSetup\CurrentVersion", "CurrentVersion", out values, out reason))
                foreach (int instance in values.Keys)
                    foreach (int bitness in values[instance].Keys)
                        if (MSDE.IsAllowedVersion(values[instance][bitness]))
                            return true;

            // The data source enumeration can fail on a machine without networking or SQL
            // components; any exception is ignored.
            try
            {
                System.Data.Sql.SqlDataSourceEnumerator se = System.Data.Sql.SqlDataSourceEnumerator.Instance;
                _installed = (se.GetDataSources().Rows.Count > 0);
            }
            catch
            {
            }
            return false;
        }
        
		/// <summary>
		/// The first call does the registry and enumeration work; later calls return the cached
		/// value.
		/// </summary>
		public static bool IsInstalled()
		{
			if (!_installed.HasValue)
				_installed = MSDE.Installed();
            return (_installed.Value);
		}

        /// <summary>
        /// An instance name has the form `host\instance`. For a named instance such as
        /// `(local)\FENDANEX`, the candidate service is `MSSQL$FENDANEX`. A bare host, `SQLEXPRESS`
        /// or `MSSQLSERVER` checks the default `MSSQLSERVER` service instead. Returns an empty
        /// string when the chosen service does not exist.
        /// </summary>
        internal static string InstanceToService(string instance)
        {
            string[] ss = instance.Split('\\');
            string suffix = (ss.Length > 1) ? ss[1].ToUpper() : String.Empty;
            if (suffix.Length > 0 && suffix != "SQLEXPRESS" && suffix != "MSSQLSERVER")
            {
                // try to start instance specific service
                string service = "MSSQL$" + suffix;
                if (Server.ServiceExists(service))
                    return service;
            }
            else
            {
                // looking for a common instance name so look for the default service
                string service = "MSSQLSERVER";
                if (Server.ServiceExists(service))
                    return service;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns false when no service matches the instance, or when starting or waiting throws
        /// for any reason.
        /// </summary>
        internal static bool StartService(string instance)
        {
            string service = InstanceToService(instance);
            if (service.Length == 0)
                return false;

            bool ret = false;
            try
            {
                System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(service);
                sc.Start();
                // Blocks with no timeout until the service reports Running.
                sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
                // wait a few seconds for it to become available to OLEDB
                System.Threading.Thread.Sleep(10000);
                ret = (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running);
            }
            catch
            {
            }

            return ret;
        }
	}
}
