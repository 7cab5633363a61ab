/*
 * Creates an object of a named class from the surrogate assembly of an installed version found
 * through the registry. The version is either given or chosen as the highest major.minor value
 * name in the current-user and local-machine hives. Its entry leads to a subkey whose SOFTWARE
 * value gives the install folder, and the assembly is loaded from the Core subfolder there.
 * Resolve reads the stored base path, so the assembly's dependencies load from that same folder.
 * Failures return null and put a message in errorMsg.
 */
using System;
using System.Reflection;
using System.IO;

using Microsoft.Win32;


namespace IComSurrogates
{
    public class VersionSelector
    {

        /// <summary>
        /// Folder used by Resolve; each CreateObject call that gets past the base path checks
        /// overwrites it, so later resolutions use the most recent folder.
        /// </summary>
        static string _basePath;

        static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            // Takes the simple name from the full display name, so a request for "Lib,
            // Version=..., Culture=neutral" looks for Lib.dll in the stored folder.
            string pathname = Path.Combine(_basePath, new AssemblyName(args.Name).Name + ".dll");
            return Assembly.LoadFrom(pathname);
        }

        public static object CreateObject(string version, string className, out string errorMsg)
        {
            errorMsg = "";
            RegistryKey installHive = null;
            if (string.IsNullOrEmpty(version))
            {
                version = FindLatestVersion(out installHive);
            }
            else
            {
                // The local machine is checked first, so it wins when both hives list the
                // requested version.
                foreach (RegistryKey hive in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
                {
                    using (RegistryKey versionsKey = hive.OpenSubKey(@"Software\Fendanex\Versions"))
                    {
                        if (versionsKey != null && versionsKey.GetValue(version) != null)
                        {
                            installHive = hive;
                            break;
                        }
                    }
                }
            }

            // A null hive here means the requested version appears in neither hive.
            if (string.IsNullOrEmpty(version)||installHive == null)
            {
                errorMsg = "Unable to find version";
                return null;
            }

            string basePath = null;
            using (RegistryKey versionKey = installHive.OpenSubKey(@"Software\Fendanex\Versions"))
            {
                if (versionKey == null)
                {
                    errorMsg = "Unable to open versions key";
                    return null;
                }
                basePath = versionKey.GetValue(version).ToString();
                // Only the text before the first '|' is used, as a subkey path opened from the
                // root of the same hive.
                basePath = basePath.Split('|')[0];
            }

            using (RegistryKey versionKey=installHive.OpenSubKey(basePath))
            {
                if (versionKey == null)
                {
                    errorMsg = String.Format("Unable to open {0} key", basePath);
                    return null;
                }
                basePath = versionKey.GetValue("SOFTWARE").ToString();
            }


            if (string.IsNullOrEmpty(basePath))
            {
                errorMsg = "Unable to get base path";
                return null;
            }


            basePath = Path.Combine(basePath, "Core");

            // For when we load the surrogate, also load assemblies.
            _basePath = basePath;


            string pInt =Path.Combine(basePath, "ComSurrogates.dll");
            if (!File.Exists(pInt))
            {
                errorMsg = "Version not installed: " + pInt;
                return null;
            }


            // Removing the handler first keeps a single registration across repeated calls. The
            // handler must be in place before the load so the surrogate's dependencies resolve
            // from the Core folder.
            AppDomain.CurrentDomain.AssemblyResolve -= Resolve;
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;

            Assembly aInt = Assembly.LoadFrom(pInt);
            if (aInt == null)
            {
                errorMsg = "Unable to load surrogate assembly";
                return null;
            }


            // className must be the full type name; an unknown type gives null rather than an
            // exception.
            object val=aInt.CreateInstance(className);
            if (val == null)
            {
                errorMsg = "Unable to create surrogate";
                return null;
            }
            return val;
        }

        /// <summary>
        /// Only value names of the form major.minor count, with both parts integers and minor at
        /// most 99. The comparison is numeric, so 3.10 beats 3.9. When nothing qualifies, both out
        /// values stay -1 and null is returned.
        /// </summary>
        static string FindLatestVersionInHive(RegistryKey installHive, out int maxMajor, out int maxMinor)
        {
            maxMajor = -1;
            maxMinor = -1;
            string maxVer=null;
            using (RegistryKey lastVersions = installHive.OpenSubKey(@"Software\Fendanex\Versions"))
            {
                if (lastVersions == null)
                {
                    return null;   
                }
                foreach (string val in lastVersions.GetValueNames())
                {
                    string[] versSplit = val.Split(".".ToCharArray());
                    if (versSplit.Length != 2)
                    {
                        continue;
                    }
                    int major;
                    int minor;
                    if (!int.TryParse(versSplit[0], out major)
                    || !int.TryParse(versSplit[1], out minor)
                    || (minor>99))
                    {
                        continue;
                    }
                    if ((major>maxMajor) ||
                        (major==maxMajor) && (minor>maxMinor))
                    {
                        maxVer = val;
                        maxMajor = major;
                        maxMinor = minor;
                    }
                }
            }
            return maxVer;
        }

        /// <summary>
        /// The current-user version wins only if it is strictly higher, so ties go to the local
        /// machine, and a hive with no versions reports -1 and loses. When neither hive has any,
        /// null flows back and CreateObject reports that the version cannot be found.
        /// </summary>
        static string FindLatestVersion(out RegistryKey installHive)
        {
            int maxMajorUser;
            int maxMinorUser;
            string maxVerUser = FindLatestVersionInHive(Registry.CurrentUser, out maxMajorUser, out maxMinorUser);
            int maxMajorLocal;
            int maxMinorLocal;
            string maxVerLocal = FindLatestVersionInHive(Registry.LocalMachine, out maxMajorLocal, out maxMinorLocal);
            if ((maxMajorUser > maxMajorLocal) || 
                (maxMajorUser==maxMajorLocal) && (maxMinorUser>maxMinorLocal))
            {
                installHive = Registry.CurrentUser;
                return maxVerUser;
            }
            installHive = Registry.LocalMachine;
            return maxVerLocal;
        }
    }

}
