using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Data
{
    /// <summary>
    /// Manages all of the parameters and values passed in from the command line.
    /// </summary>
    public class XwCommandLine
    {
        #region Properties

        private static Dictionary<ParameterID, List<String>> _parameters;
        /// <summary> 
        /// Gets the Dictionary.  The key is the Parameter ID preceeding the switch.  The 
        /// value is a List of all text not belonging to a parameter id (after the parameter ID switch, which are usually just file names)
        /// If any argument sent in is unknown, it will be placed under Unknown. 
        /// This will make the content of CommandLine more interpretable
        /// </summary> 
        public static Dictionary<ParameterID, List<String>> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    InitializeParameters();
                }
                return _parameters;
            }
        }

        private static Dictionary<ParameterID, String> _names;
        /// <summary> Returns a dictionary of possible Parameter IDs with their string names so that they can be obtained in any way.</summary> 
        private static Dictionary<ParameterID, String> Names
        {
            get
            {
                if (_names == null)
                {
                    InitializeNames();
                }
                return _names;
            }
        }
        #endregion
        /// <summary>Returns the text that is the key for a given parameter ID.</summary>
        public static String IDToString(ParameterID id)
        {
            foreach (KeyValuePair<ParameterID, String> pair in Names)
            {
                if (id == pair.Key) return pair.Value;
            }
            return string.Empty;
        }

        /// <summary>Returns the appropriate and rounded parameter.</summary>
        public static ParameterID StringToID(String text)
        {
            // Matching is case-insensitive because every name in the table is lower case.
            text = text.ToLower();
            foreach (KeyValuePair<ParameterID, String> pair in Names)
            {
                if (text == pair.Value) return pair.Key;
            }
            return Core.Data.ParameterID.Unknown;
        }

        /// <summary>Reads the key:parameter data into a Dictionary.</summary>
        private static void InitializeNames()
        {
            // Names must stay unique and lower case: StringToID returns the first match, and upper
            // case could never match.
            _names = new Dictionary<ParameterID, string>() 
            { 
                { ParameterID.AcceptInbox, "accept_inbox"}, 
                { ParameterID.Automatic, "a"}, 
                { ParameterID.CheckBaseVersion, "check_base_version"}, 
                { ParameterID.CheckForUpdates, "check_for_updates"}, 
                { ParameterID.CheckProfiles, "check_profiles"}, 
                { ParameterID.ConfigureSolveLio, "configure_sf"}, 
                { ParameterID.Connect, "connect"}, 
                { ParameterID.DataPath, "p"}, 
                { ParameterID.DropDatabase, "drop_database"}, 
                { ParameterID.InstallNewProfiles, "install_profiles"}, 
                { ParameterID.NewProject, "newproj"}, 
                { ParameterID.OpenProject, "openproj"}, 
                { ParameterID.Quiet, "quiet"}, 
                { ParameterID.Reconfigure, "reconfigure"}, 
                { ParameterID.Refresh, "refresh"}, 
                { ParameterID.ReturnLicenses, "return_licenses"}, 
                { ParameterID.RunLatchProtocol, "run_latch_protocol"}, 
                { ParameterID.SendOutbox, "send_outbox"}, 
                { ParameterID.ServicePackingVersion, "service_packing_version"}, 
                { ParameterID.SetTypical, "set_typical"}, 
                { ParameterID.SetWorkstation, "set_workstation"}, 
                { ParameterID.ShowMessage, "show_message"}, 
                { ParameterID.Silent, "silent"}, 
                { ParameterID.SmartUpdate, "update"}, 
                { ParameterID.StartedBy, "started_by"}, 
                { ParameterID.TransferFiles, "transfer_file"}, 
                { ParameterID.TransferIn, "transfer_in"}, 
                { ParameterID.TransferOut, "transfer_out"}, 
                { ParameterID.TransferPath, "transfer_path"}, 
                { ParameterID.TransferProfiles, "transfer_profiles"}, 
                { ParameterID.Update, "u"}, 
                { ParameterID.Version, "version"}, 
                { ParameterID.GarroNia, "support"},
                // Named by Core.Busi's DataZip; the switch is spelt as the others are.
                { ParameterID.NotUpdateProfileFiles, "not_update_profile_files"},
            };

        }

        /// <summary>Builds the Dictionary of parameters.</summary>
        private static void InitializeParameters()
        {
            _parameters = new Dictionary<ParameterID, List<String>>();
            String[] args = Environment.GetCommandLineArgs();
            // The first argument is the executable, so a launch with no switches gives an empty
            // dictionary.
            if (args.Length > 1)
            {
                InitializeParameters(args);
            }
        }

        /// <summary>Builds the Dictionary of parameters.</summary>
        /// <param name="args">The command line string.</param>
        private static void InitializeParameters(String[] args)
        {
            //Unknown is our parameter for all unparameterized data.  If user
            //starting arguments are found before any formal parameters, they get stored in unknown.
            List<String> currentList = new List<string>();
            // Values before any switch go under Unknown; it is removed again at the end if nothing
            // landed there.
            _parameters.Add(ParameterID.Unknown, currentList);

            // Skip the first argument, it is the .exe file name
            for (Int32 i = 1; i < args.Length; i++)
            {
                String argument = args[i];
                // If this start with a '-' or a '/', we check to see if it is a parameter
                if ((argument.Length > 1) && (argument.StartsWith("-") || argument.StartsWith("/")))
                {
                    // An unrecognised switch maps to Unknown, so its values merge with any leading
                    // bare values.
                    ParameterID id = StringToID(argument.Substring(1));
                    // A repeated switch appends to its existing list, e.g. /p a /p b gives p = [a,
                    // b].
                    if (!_parameters.TryGetValue(id, out currentList))
                    {
                        currentList = new List<string>();
                        _parameters.Add(id, currentList);
                    }
                }
                else
                {
                    currentList.Add(argument);
                }
            }
            // I remove the unknown parameter if it does not contain anything. 
            if (_parameters.TryGetValue(ParameterID.Unknown, out currentList) &&
                currentList.Count == 0)
            {
                _parameters.Remove(ParameterID.Unknown);
            }
        }
        #region Helper Methods

        /// <summary>Returns whether the specific Parameter ID is contained in the dictionary of the command line.</summary>
        /// <param name="id">The ID of the desired Parameter</param>
        /// <returns>Returns true if the Parameter was found</returns>
        public static Boolean Contains(ParameterID id)
        {
            return Parameters.ContainsKey(id);
        }

        /// <summary>Returns all values of a specified Parameter ID in the form of a list.</summary>
        /// <param name="id">The ID of the desired Parameter</param>
        /// <returns>A list of values in the command line under the specified ParameterID, NULL if no id was found</returns>
        public static List<String> GetValues(ParameterID id)
        {
            List<String> values;
            if (Parameters.TryGetValue(id, out values))
            {
                return values;
            }
            return null;
        }
        #endregion

        public static string GetStartedBy()
        {
            List<string> startedBy;
            if (Parameters.TryGetValue(ParameterID.StartedBy, out startedBy))
            {                
                if (startedBy != null && startedBy.Count > 0)
                {
                    // Only the first value counts; a switch given with no value yields null.
                    return startedBy[0];
                }
            }
            return null;
        }

        public static bool IsStartedByXiWrapper()
        {
            string startedBy = GetStartedBy();
            return (!string.IsNullOrEmpty(startedBy) && 
                    String.Compare(startedBy, "xiwrapper", StringComparison.CurrentCultureIgnoreCase) == 0);
        }
    }
}
