/*
 * Decides whether to show the step-progress window and, if it does, loads that window from a data
 * file. Main first runs ProcessCommandLine, which merges the real arguments with lines from
 * Patcher.prm and reads a registry silent switch; a silent run exits before anything else.
 * Otherwise Main applies the stored language and claims a single-instance flag in the registry
 * that holds its process ID. It then finds PatcherUI.dat through the LocalData registry value and
 * runs StepsForm on it. Every registry access goes through OpenInstallKey under BaseRegistryKey,
 * which /registry can redirect, so arguments must be parsed before any registry read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace PatcherUI
{
    public class App
    {
        private const string SERVICE_PACK_FLAG = "PatcherUIStart";
        private const string LOCAL_DATA = "LocalData";
        private const string LAST_LANGUAGE = "LastLanguage";
        /// <summary>
        /// Stays null until /registry supplies a path; otherwise BaseRegistryKey fills in its
        /// default on first read.
        /// </summary>
        private static string _baseRegistryKey = null;
        /// <summary>
        /// Set by /silent or by a non-zero SPSilent registry value, and checked once in Main.
        /// </summary>
        private static bool _silent = false;
        private static StepsForm stepsForm = null;

        [STAThread]
        static void Main()
        {
            ProcessCommandLine(); // populates _silent

            // A silent run returns before the single-instance flag is touched, so it neither
            // claims nor clears it.
            if (_silent)
                return; // quietly

            string lastLanguage = GetLastLanguage();
            if (!string.IsNullOrEmpty(lastLanguage))
                Core.Sys.Cultures.Current = lastLanguage;

            // When another live instance holds the flag, nothing is shown and the finally below is
            // never entered, so that instance's flag stays in place.
            if (FirstServicePack())
            {
                try
                {
                    string file;
                    // A missing LocalData value or a missing PatcherUI.dat ends the run, but the
                    // finally still clears the flag claimed above.
                    if (!GetDataFile(out file))
                        return;

                    stepsForm = new PatcherUI.StepsForm();
                    stepsForm.Initialize(file);
                    Application.Run(stepsForm);
                }
                finally
                {
                    ClearFirstServicePackFlag();
                }
            }
        }
        
        /// <summary>
        /// Gets the folder this app was launched from.
        /// </summary>
        private static string MyPath
         {
            get
             {
                return Path.GetDirectoryName(Application.ExecutablePath);
             }
        }

        /// <summary>
        /// Falls back to a fixed default path only when ProcessCommandLine has not set one via
        /// /registry; reading this before argument parsing would lock in the default.
        /// </summary>
        private static string BaseRegistryKey
        {
            get
            {
                if (_baseRegistryKey == null)
                {
                    _baseRegistryKey = @"software\fendanex\jalterel27";
                }
                return _baseRegistryKey;
            }
        }

        /// <summary>
        /// Prefers HKEY_CURRENT_USER and falls back to HKEY_LOCAL_MACHINE only when the subkey is
        /// absent there, returning null when neither has it. Callers must Close the key, and every
        /// caller here swallows exceptions, such as denied write access, in an empty catch.
        /// </summary>
        static RegistryKey OpenInstallKey(string path, bool writable)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path, writable);
            if (key != null) 
                return key;

            return Registry.LocalMachine.OpenSubKey(path, writable);
        }

        /// <summary>
        /// Processes the command line args / Patcher.prm file.
        /// </summary>
        private static void ProcessCommandLine()
        {
            List<string> args = new List<string>(Environment.GetCommandLineArgs());

            // If Patcher.prm exists, add the args stored in it.
            string prmFile = Path.Combine(MyPath, "Patcher.prm");
            // Lines from Patcher.prm are appended after the real arguments, so their switches are
            // processed later and a /registry in the file wins; empty lines are skipped.
            if (File.Exists(prmFile))
            {
                string[] prms = File.ReadAllLines(prmFile);
                foreach (string line in prms)
                {
                    if (line.Length > 0)
                    {
                        args.Add(line);
                    }
                }
            }

            string[] argArray = args.ToArray();
            for (int index = 0; index < argArray.Length; index++)
            {
                // Switches match case-insensitively, and the executable path in the first element
                // falls through like any unknown argument.
                switch (argArray[index].ToLower())
                {
                    case "/registry":
                        // A trailing /registry with nothing after it leaves the key unchanged;
                        // otherwise index is advanced so the path is not read again as a switch.
                        if (argArray.Length > index + 1)
                        {
                            // Next argument is optional registry path
                            _baseRegistryKey = argArray[++index];
                        }
                        continue;
                    case "/silent":
                        _silent = true;
                        continue;
                }
            }

            try
            {
                RegistryKey key = OpenInstallKey(BaseRegistryKey, false);
                if (key != null)
                {
                    string str = key.GetValue("SPSilent") as string;
                    int iVal;
                    // Only a string value that parses as a non-zero integer, such as "1", forces
                    // silence; "0", text or a missing value leaves the command-line choice as it
                    // is.
                    if ((str != null) && int.TryParse(str, out iVal) && (iVal != 0))
                        _silent = true;
                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// If it determines that the module has already been started, will return false.
        /// Otherwise, will return true.
        /// </summary>
        private static bool FirstServicePack()
        {
            // Defaults to true, so a missing key or any registry error lets this instance run
            // without recording a flag.
            bool rslt = true;
            try
            {
                RegistryKey key = OpenInstallKey(BaseRegistryKey, true);
                if (key != null)
                {
                    Process proc = Process.GetCurrentProcess();
                    int idForMe = proc.Id;
                    object regObj = key.GetValue(SERVICE_PACK_FLAG);
                    if (regObj != null)
                    {
                        string str = regObj.ToString();
                        try
                        {
                            // A stored ID that names a running process blocks this launch. An
                            // unparseable ID, or one with no process, makes Convert or
                            // GetProcessById throw, and the catch then overwrites the flag with
                            // this process's ID.
                            int procId = Convert.ToInt32(str);
                            Process p = Process.GetProcessById(procId);
                            // Some process with this ID found - Another ServicePack running
                            // We only allow one ServicePack to launch at a time.
                            rslt = false;
                        }
                        catch // beacuse Process.GetProcessById throws if no process exists. So process ID is invalid
                        {
                            key.SetValue(SERVICE_PACK_FLAG, Convert.ToString(idForMe));
                        }
                    }
                    else
                    {
                        key.SetValue(SERVICE_PACK_FLAG, Convert.ToString(idForMe));
                    }

                    key.Close();
                }
            }
            catch { }

            return rslt;
        }

        /// <summary>
        /// Returns true only when LocalData names a directory that contains PatcherUI.dat; the
        /// combined path is still output when the file is missing, but null is output when
        /// LocalData is absent or empty.
        /// </summary>
        private static bool GetDataFile(out string file)
        {
            string dir = null;
            try
            {
                RegistryKey key = OpenInstallKey(BaseRegistryKey, false);
                if (key != null)
                {
                    object regObj = key.GetValue(LOCAL_DATA);
                    if (regObj != null)
                        dir = regObj.ToString();

                    key.Close();
                }
            }
            catch { }

            if (string.IsNullOrEmpty(dir))
            {
                file = null;
                return false;
            }

            file = Path.Combine(dir, "PatcherUI.dat");

            return File.Exists(file);
        }

        private static void ClearFirstServicePackFlag()
        {
            try
            {
                RegistryKey key = OpenInstallKey(BaseRegistryKey, true);
                if (key != null)
                {
                    // The false argument stops DeleteValue from throwing when the flag is already
                    // gone.
                    key.DeleteValue(App.SERVICE_PACK_FLAG, false);
                    key.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns an empty string when the key or value is missing, and Main then keeps the
        /// current culture.
        /// </summary>
        private static string GetLastLanguage()
        {
            string lastLanguage = "";
            try
            {
                RegistryKey key = OpenInstallKey(BaseRegistryKey, false);
                if (key != null)
                {
                    object regObj = key.GetValue(App.LAST_LANGUAGE);
                    if (regObj != null)
                        lastLanguage = regObj.ToString();

                    key.Close();
                }
            }
            catch { }

            return lastLanguage;
        }
    }
}
