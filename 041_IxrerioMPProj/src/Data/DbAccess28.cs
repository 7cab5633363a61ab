/*
 * Finds where an earlier install (the 28 values) and the current one (the 29 values) keep their
 * data, and caches each path in a static field the first time it is read. The 28 data path and
 * local data folder come from a name=value .dat file chosen by the Region value. When that file is
 * missing, they come from the 32-bit machine registry, which then writes the file for later runs.
 * The 29 path is the Location value under the base key that Core.Sys.Registry reloads, and each
 * migration folder is a DataMigration folder beside its data path.
 */
#region

using System;
using System.IO;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.Interface;
using Microsoft.Win32;
using Ixrerio.Interface.ITables;

#endregion

namespace Ixrerio.MP.Proj.Data
{
    public class DbAccess28
    {
        /// <summary>
        /// A null cache means not yet resolved, so its getter resolves again on the next read; an
        /// empty string stays cached.
        /// </summary>
        private static string _globalBaseRegistryKey29;
        private static string _dataPathMigrationLocal;
        private static string _dataPathMigrationRemote;
        private static string _dataPath28;
        private static string _dataPath29;
        private static string _localData28;
        /// <summary>
        /// The static constructor sets these to the Windows implementations and SetInterfaces
        /// replaces them; only TryToGetValuesFromRegistry goes through them.
        /// </summary>
        private static IFileInterface _file;
        private static IRegistryInterface _registry;

        /// <summary>
        /// The first file serves a region treated as US and the second any other; each holds
        /// LocalData= and Location= lines.
        /// </summary>
        private const string Ixrerio28RegistryFile = @"C:\ProgramData\Fendanex\DataMigration\Configuration\Jalterel28RegistryValues.dat";
        private const string Ixrerio28_800RegistryFile = @"C:\ProgramData\Fendanex\DataMigration\Configuration\Jalterel28_800RegistryValues.dat";

        /// <summary>
        /// Used both as the .dat line name and as the registry value name.
        /// </summary>
        private const string LocalData = "LocalData";

        static DbAccess28()
        {
            _file = new WindowsFileSystem();
            _registry = new WindowsRegistry();
        }

        /// <summary>
        /// Reading this may run Set28Values, and runs it again on every call while no 28 data path
        /// has been found.
        /// </summary>
        public static bool WasJalterel28Installed
        {
            get { return !string.IsNullOrEmpty(DataPath28); }
        }

        private static string GlobalBaseRegistryKey29
        {
            get
            {
                // Clears the shared key and reads it again from base_reg.ini (184's key does not read
                // itself back in when cleared). The result is cached here, so this runs only until a
                // non-null value comes back.
                if(_globalBaseRegistryKey29 == null)
                {
                    Core.Sys.Registry.GlobalBaseRegistryKey = null;
                    Core.Sys.Registry.InitGlobalRegistryKey(out string _);
                    _globalBaseRegistryKey29 = Core.Sys.Registry.GlobalBaseRegistryKey;    
                }
                    
                return _globalBaseRegistryKey29;
            }
        }

        /// <summary>
        /// Set28Values fills this field and DataPath28 in one pass, so reading either may also
        /// overwrite the other.
        /// </summary>
        public static string LocalData28
        {
            get
            {
                if(_localData28 == null)
                {
                    Set28Values();
                }
                return _localData28;
            }
        }

        public static string DataPath28
        {
            get
            {
                if(_dataPath28 == null)
                {
                    Set28Values();
                }
                return _dataPath28;
            }
        }

        /// <summary>
        /// Cached only once non-null, so a missing Location value is looked up again on the next
        /// read.
        /// </summary>
        public static string DataPath29
        {
            get { return _dataPath29 ?? (_dataPath29 = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, GlobalBaseRegistryKey29, "Location")); }
        }

        /// <summary>
        /// The DataMigration folder beside DataPath29: for example, C:\App\Db gives
        /// C:\App\DataMigration. DataPath29 must be set and must have a parent folder.
        /// </summary>
        public static string DataPathMigrationLocal
        {
            get
            {
                if(_dataPathMigrationLocal == null)
                {
                    DirectoryInfo dbPath = new DirectoryInfo(DataPath29);
                    _dataPathMigrationLocal = Path.Combine(dbPath.Parent.FullName, "DataMigration");
                }
                return _dataPathMigrationLocal;
            }
        }

        /// <summary>
        /// Null when no 28 install is found; otherwise built the same way as
        /// DataPathMigrationLocal, but from DataPath28.
        /// </summary>
        public static string DataPathMigrationRemote
        {
            get
            {
                if(!WasJalterel28Installed)
                    return null;

                if(_dataPathMigrationRemote == null)
                {
                    DirectoryInfo dbPath = new DirectoryInfo(DataPath28);
                    _dataPathMigrationRemote = Path.Combine(dbPath.Parent.FullName, "DataMigration");
                }
                return _dataPathMigrationRemote;
            }
        }

        /// <summary>
        /// True only when the 28 data path differs from its local data folder and still exists. The
        /// comparison is exact and case-sensitive, so c:\x and C:\x count as different.
        /// </summary>
        public static bool WasJalterel28NetworkInstall()
        {
            if(!WasJalterel28Installed)
                return false;
            if(Equals(LocalData28, DataPath28))
                return false;
            if(!Directory.Exists(DataPath28))
                return false;
            return true;
        }

        /// <summary>
        /// This method and the two below return an empty string for a null state, and null, after
        /// logging, when the ini lookup fails.
        /// </summary>
        public static string Get28Keycode(IXm8State xm8State28)
        {
            if(xm8State28 != null)
                return GetValueFrom28IniFile(xm8State28, "CD Key");
            return string.Empty;
        }

        public static string Get28XnAddress(IXm8State xm8State28)
        {
            if (xm8State28 != null)
                return GetValueFrom28IniFile(xm8State28, "Address");
            return string.Empty;
        }

        public static string Get28TempXnAddress(IXm8State xm8State28)
        {
            if (xm8State28 != null)
                return GetValueFrom28IniFile(xm8State28, "Temporary Address");
            return string.Empty;
        }

        /// <summary>
        /// Replaces the handlers used by the registry fallback; the .dat existence check and read
        /// in Set28ValuesFromRegistryFile call System.IO.File directly.
        /// </summary>
        public static void SetInterfaces(IFileInterface file, IRegistryInterface reg)
        {
            _file = file;
            _registry = reg;
        }

        /// <summary>
        /// Reads the named value from the User section of xcentral.ini through the state's shared
        /// tables; the state must also be an ICoreState, or the cast throws.
        /// </summary>
        private static string GetValueFrom28IniFile([NotNull]IXm8State xm8State28, string key)
        {
            string temp;
            if (!((ICoreState)xm8State28).CoreTables.Shared.IniFile.Get("xcentral.ini", "User", key, out temp))
            {
                temp = null;
                Core.Data.Log.WriteLog(LogLevel.Error, string.Format("Could not get a value 28 {0} from 28 database", key));
            }
            return temp;
        }

        // need to pull the values we need from the migration .dat files if exist otherwise the registry
        private static void Set28Values()
        {
            // A missing Region, or any value containing the character 0, selects the US file and
            // registry key; for example, "1" selects the other pair.
            var region = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, GlobalBaseRegistryKey29, "Region");

            Set28ValuesFromRegistryFile(region == null || region.Contains("0"));
        }

        private static void Set28ValuesFromRegistryFile(bool isUs)
        {
            string path = isUs ? Ixrerio28RegistryFile : Ixrerio28_800RegistryFile;
            // With no .dat file, the registry supplies the values and writes the file.
            if(!File.Exists(path))
            {
                TryToGetValuesFromRegistry(isUs, path);
                return;
            }
            // Only lines with exactly one '=' count, and names match case-sensitively. A later
            // duplicate line overwrites an earlier one, and a value holding '=' splits into three
            // parts and is skipped.
            foreach (string line in File.ReadAllLines(path))
            {
                string[] split = line.Split('=');
                if (split.Length == 2)
                {
                    if (split[0] == "Location")
                    {
                        _dataPath28 = split[1];
                    }
                    else if (split[0] == LocalData)
                    {
                        _localData28 = split[1];
                    }
                }
            }
        }

        public static void TryToGetValuesFromRegistry(bool isUs, String filePath)
        {
            try
            {
                _registry.SetBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                string registryPath = isUs ? "SOFTWARE\\Fendanex\\Jalterel28" : "SOFTWARE\\Fendanex\\Jalterel.800.28";
                // Both caches take the registry results even when they are null or empty.
                string localData = _localData28 = _registry.GetStringValue(registryPath, LocalData);
                string location = _dataPath28 = _registry.GetStringValue(registryPath, "Location");
                // The file is written only when both values are present, so a later run reads it
                // instead of the registry.
                if(!localData.IsNullOrEmpty() && !location.IsNullOrEmpty())
                {
                    _file.CreateFile(filePath);
                    _file.AppendAllText(filePath, string.Format("{0}={1}{2}", LocalData, localData, Environment.NewLine));
                    _file.AppendAllText(filePath, string.Format("{0}={1}{2}", "Location", location, Environment.NewLine));
                }
            }
            catch(Exception)
            {
                // Any failure deletes the .dat file, so no half-written copy is left, and the
                // exception is not rethrown; fields already assigned keep their values.
                _file.SafeDelete(filePath);
            }
        }
    }
}
