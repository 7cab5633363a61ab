/*
 * Runs the configuration exchange with the server as a step machine, where each DoStep call
 * handles the step held in _step and then moves it on. The first step gathers the installed
 * profiles into a list of "id:licenses[:version]" entries, ordered by ID with one version per
 * profile, and sends it behind a product code. The second step sends the client and base version
 * numbers together with lockdown and historical flags. The third step sends the waiver flag only
 * when the setup file records acceptance. License data is read through the shared Config table,
 * whose Version is switched for the read and then restored.
 */
using System.Collections.Generic;
using System.Text;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    // --------------------------------------------------------------------
    internal class ConfigurationProtocol : Protocol
    {
        // --------------------------------------------------------------------
        internal ConfigurationProtocol(ProtocolManager manager) : base(manager)
        {
        }

        // --------------------------------------------------------------------
        private bool LockedDown
        {
            // True when the version is historical, when the lockdown parameter is on the command
            // line, or when the manager disallows inventory service packs; it is sent as "Y" or
            // "N" in the build data.
            get
            {
                return VersionData.IsHistoricalVersion ||
                       XwCommandLine.Contains(ParameterID.Lockdown) ||
                       !_mgr.AllowInventoryServicePacks;
            }
        }

        // --------------------------------------------------------------------
        private static bool StandardVersion
        {
            // Because both flags test IsHistoricalVersion, a historical version is always locked
            // down and never standard, so it is sent as "Y" and "H".
            get
            {
                return !VersionData.IsHistoricalVersion;
            }
        }

        // --------------------------------------------------------------------
        internal override void DoStep()
        {
            // _step is incremented before the case runs, so each call handles one step and the
            // next call moves on to the following one; a case that returns early has already
            // advanced _step.
            switch (_step++)
            {
                case 0:
                    {
                        List<string> profileList;
                        // With no profile list (profile data failed to load, or there are no core
                        // tables or shared records), nothing is sent and the manager is told the
                        // step is done.
                        if (!BuildProfileList(_mgr.CoreState, out profileList))
                        {
                            _mgr.Ready();
                            return;
                        }

                        // The company type takes precedence over the instance product when the
                        // code is chosen.
                        var productCode = GetProductCode(_mgr.CoreState.InstanceProduct, _mgr.CoreState.CompanyType);

                        // Format is product code then the profile entries, all joined by '|', e.g.
                        // "IXRERIO|12:3:22|5" for entries "12:3:22" and "5".
                        var data = string.Format("{0}|{1}", productCode, string.Join("|", profileList.ToArray()));
                        _mgr.CallSendReceive(Opcode.ProductList, data, Opcode.CorrectedCDKey, ExceptionType.GenericError);
                    }
                    break;

                // send server the current build information
                case 1:
                    // CanEnableAddress is set for the manager right after the build data is
                    // queued.
                    _mgr.CallSendReceive(Opcode.BuildData, GetVersionNumber(), Opcode.CorrectedCDKey, ExceptionType.GenericError);
                    _mgr.CanEnableAddress = true;
                    break;

                case 2:
                    {
                        string accepted;
                        // Only an accepted waiver is sent, as "1"; otherwise this step goes
                        // straight to Ready.
                        if (GetWaiverValue(out accepted))
                        {
                            CtrlConn.SendOp(Opcode.Waiver, accepted);
                        }
                        else
                        {
                            _mgr.Ready();
                        }
                    }
                    break;

                case 3:
                    // The final step hands control back to the manager.
                    _mgr.Return();
                    break;
            }
        }

        // --------------------------------------------------------------------
        private string GetVersionNumber()
        {
            // Each dot becomes a field separator, e.g. "5.1" becomes "5|1".
            var velmeRoVersion = ApplicationData.XactNetVersion.Replace('.', '|'); // client
            string versionValue;
            XactDoc value; // The current value to be replaced.

            // Check if the global preferences have already stored the VelmeRo version.  If it is not set then pull it
            // from the resource BuildNo.MINOR_VERSION.Replace and the XNET_EXE_VERSION.
            if (!_mgr.CoreState.CoreTables.GlobalData.Get(GlobalDataType.BaseXactNetVersion, string.Empty, out versionValue, out value)) // No records were found; the value is blank
            {
                // The XNET_EXE_VERSION is replaced to the base minor version to ensure only the two digits
                // if the test version is installed; i.e. 22.124.1.2 will be replace 1.2 with minor version to get 22.124.9
                versionValue = BuildNo.XNET_EXE_VERSION.Replace($@".{BuildNo.MINOR_VERSION}", $@".{BuildNo.BASE_MINOR_VERSION}");
                // Once stored, later calls read this base version from global data instead of
                // deriving it again.
                _mgr.CoreState.CoreTables.GlobalData.Add(GlobalDataType.BaseXactNetVersion, string.Empty, versionValue, null); // Add the global data value
            }

            // String to send: Version|LatchBuild|LockedDown|StandardVersion|BuildNo|BuildRev
            var list = new List<string>
            {
                velmeRoVersion,
                versionValue.Replace('.', '|'),
                LockedDown ? "Y" : "N",
                StandardVersion ? "S" : "H"
            };
            // With client "5.1", base "5.1.0", no lockdown, a standard version, build "100" and
            // revision "7", the result is "5|1|5|1|0|N|S|100|7".
            list.Add(BuildNo.BUILD_NO);
            list.Add(BuildNo.BUILD_REVISION);
            return string.Join("|", list.ToArray());
        }

        // --------------------------------------------------------------------
        private static bool GetWaiverValue(out string accepted)
        {
            // Defaults to "0", but the only caller ignores the value when false is returned.
            accepted = "0";
            var setupIni = new SetupIni(false);
            if (setupIni.IsValueYes("WaiverAccepted"))
            {
                accepted = "1";
                return true;
            }

            return false; // don't need to send the value, ini is up to date
        }

        // --------------------------------------------------------------------
        internal static LicenseDoc GetLicenseDocForVersion([NotNull] InstalledProfileRecord iRec, [NotNull] SharedProfileRecord sRec, int appID, [NotNull] ProfileVersionData pvData, [NotNull] ICoreTables coreTables)
        {
            // QuickEst records whose stored version splits as a major one are rejected here,
            // because includeAppInHistorical is false.
            if (!IsLicensedRecord(iRec, sRec, appID, pvData, false))
            {
                return null;
            }

            // The config document is read for the record's stored version, not for the table's
            // current one.
            var configDoc = GetConfigDocForVersion(iRec.Version, coreTables);
            if (configDoc == null)
            {
                return null;
            }

            LicenseDoc licenseDoc;
            // Only the QuickEst license entry is looked up, whatever the shared record's
            // application is; a failure at any of the three checks yields null.
            if (!configDoc.Licenses.Get(ApplicationEnum.QuickEst, out licenseDoc))
            {
                return null;
            }

            return licenseDoc;
        }

        // --------------------------------------------------------------------
        private static ConfigDoc GetConfigDocForVersion(string storedVersion, [CanBeNull] ICoreTables coreTables)
        {
            // The Config table's Version is shared state: it is switched to the requested version
            // for the read and restored in finally, so later readers see the original version even
            // if Get throws.
            if (coreTables != null)
            {
                var config = coreTables.Config;
                var oldVersion = config.Version;
                config.Version = storedVersion;
                try
                {
                    ConfigDoc configDoc;
                    if (config.Get(out configDoc))
                        return configDoc;
                }
                finally
                {
                    config.Version = oldVersion;
                }
            }
            return null;
        }

        // --------------------------------------------------------------------
        private static bool IsLicensedRecord([NotNull] InstalledProfileRecord iRec, [NotNull] SharedProfileRecord sRec, int appID, [NotNull] ProfileVersionData pvData, bool includeAppInHistorical)
        {
            // QuickEst records count only for the current application ID and, unless
            // includeAppInHistorical is set, only when the stored version is not a major one.
            // Version records count only when their stored version is major and maps to the shared
            // record's Folder. Any other application, or a version that fails to split, is not
            // licensed.
            switch (sRec.Application)
            {
                case ApplicationEnum.QuickEst:
                    if (sRec.ID == appID)
                    {
                        string major, minor;

                        bool isMajor;
                        if (VersionData.SplitVersionStoredValue(iRec.Version, out major, out minor, out isMajor))
                        {
                            if (includeAppInHistorical || !isMajor)
                            {
                                // QuickEst, non-restricted;
                                return true;
                            }
                        }
                    }
                    break;

                case ApplicationEnum.Version:
                    string majorVer, minorVer;
                    bool isVersionMajor;
                    if (VersionData.SplitVersionStoredValue(iRec.Version, out majorVer, out minorVer, out isVersionMajor))
                    {
                        if (isVersionMajor)
                        {
                            // The stored version is converted to its actual form before it is
                            // compared with Folder.
                            string actualMajorVersion = pvData.StoredToActualVersion(iRec.Version);
                            if (sRec.Folder == actualMajorVersion)
                            {
                                // major version
                                return true;
                            }
                        }
                    }
                    break;
            }

            // Not licensed
            return false;
        }

        // --------------------------------------------------------------------
        private static bool IncludeInProfileList([NotNull] InstalledProfileRecord iRec, [NotNull] SharedRecs sRecs, int appID, [NotNull] ProfileVersionData pvData)
        {
            // The checks run in this order: not current, no shared record, unrestricted QuickEst,
            // ExpressScope, and then the licensing test with major QuickEst versions allowed.
            if (!iRec.IsCurrent)
            {
                return false; // we know that this profile is out-of-date
            }

            SharedProfileRecord sRec;
            if (!sRecs.TryGetValue(iRec.ID, out sRec))
            {
                return false; // this is an error, shouldn't happen
            }

            if (sRec.Application == ApplicationEnum.QuickEst && !sRec.IsSystemProfile)
            {
                // QuickEst, non-restricted functions are always included
                return true;
            }

            if (sRec.Application == ApplicationEnum.ExpressScope)
            {
                // ExpressScope is always included
                return true;
            }

            // if controlling article then include in version list
            return IsLicensedRecord(iRec, sRec, appID, pvData, true);
        }

        // --------------------------------------------------------------------
        private static string CreateProfileVersionText([NotNull] InstalledProfileRecord iRec, [NotNull] SharedProfileRecord sRec, int appID, [NotNull] ProfileVersionData pvData, [NotNull] ICoreTables coreTables)
        {
            // Produces ":allowed" or ":allowed:version", e.g. ":3:22" for 3 allowed licenses and
            // converted version "22"; the caller puts the profile ID in front.
            StringBuilder sb = new StringBuilder();
            sb.Append(":"); // id/value separator

            var licenseDoc = GetLicenseDocForVersion(iRec, sRec, appID, pvData, coreTables);
            // Without a license document, the count is written as 0.
            if (licenseDoc != null)
                sb.Append(licenseDoc.Allowed.Value);
            else
                sb.Append(0);

            // We use the new version stored value to fill out the "latch" build.
            if (iRec.Version.Length > 0)
            {
                // The version part is left off when the stored version is empty or converts to an
                // empty string.
                var actualVersion = pvData.StoredToActualVersion(iRec.Version);
                var xNetVersion = Security.JalterelVersionToVelmeRoVersion(actualVersion);
                if (xNetVersion.Length > 0)
                {
                    sb.AppendFormat(":{0}", xNetVersion);
                }
            }

            return sb.ToString();
        }

        // --------------------------------------------------------------------
        private static IEnumerable<InstalledProfileRecord> OnlyOneVersionForRealProfile(
            [NotNull] List<InstalledProfileRecord> recs, [NotNull] ManageProfilesData mpData,
            [NotNull] SharedProfileRecord sRec)
        {
            // This method is only for QuickEst, any other app is assumed to be single version
            if (sRec.Application != ApplicationEnum.QuickEst || sRec.IsSystemProfile)
            {
                // Non-QuickEst profiles and system profiles keep every installed version.
                return recs;
            }

            // If more than one version is installed, prefer the one that matches
            // the current stored version.

            // If there is only one line already, there is nothing to do.
            if (recs.Count <= 1)
            {
                return recs;
            }

            // Find the CurrentStoredVersion in the list before we start searching through it.
            string current = null;
            ProfileAnswer systemProfileAnswers;
            // All records in recs share one profile ID because BuildProfileList groups them by ID,
            // so the first record's ID selects the profile answers.
            if (mpData.ProfileAnswers.TryGetValue(recs[0].ID, out systemProfileAnswers))
            {
                current = systemProfileAnswers.CurrentStoredVersion;
            }

            // Falls back to the first record when there is no current version or none matches. For
            // example, with versions "A", "B", "C" and current "B", only the "B" record is
            // returned.
            int best = 0;

            // If we found a current version, search the list for it
            if (!string.IsNullOrEmpty(current))
            {
                // First, search through the list and find one with a matching current version...
                for (int ix = 0; ix < recs.Count; ++ix)
                {
                    if (recs[ix].Version == current)
                    {
                        best = ix;
                        break;
                    }
                }
            }

            // Remove all the other version, and return only the best fit.
            return new [] { recs[best] };
        }


        // --------------------------------------------------------------------
        [NotNull]
        internal static bool BuildProfileList([CanBeNull] ICoreState coreState, [NotNull] out List<string> profileList)
        {
            // The list is created before any check, so callers get an empty list rather than null
            // when false is returned.
            profileList = new List<string>();

            // ManageProfilesData also serves as the ProfileVersionData passed to the helpers
            // below.
            var mpData = new ManageProfilesData(null);
            string filter;
            if (!mpData.Load(coreState, out filter))
            {
                return false;
            }

            var coreTables = coreState?.CoreTables;
            var sRecs = mpData.SharedRecs;
            if (coreTables == null || sRecs == null)
            {
                return false;
            }

            var appID = InstallDataPlus.GetAppID(coreTables);
            // SortedList keys the groups by profile ID, so entries come out in ascending ID order,
            // with every included installed version of a profile gathered under one key.
            var all = new SortedList<int, List<InstalledProfileRecord>>();
            foreach (var iRec in coreTables.InstalledProfile.Get(null, -1))
            {
                if (iRec != null)
                {
                    if (IncludeInProfileList(iRec, sRecs, appID, mpData))
                    {
                        List<InstalledProfileRecord> list;
                        if (!all.TryGetValue(iRec.ID, out list))
                        {
                            list = new List<InstalledProfileRecord>();
                            all.Add(iRec.ID, list);
                        }

                        list.Add(iRec);
                    }
                }
            }

            foreach (var profileID in all.Keys)
            {
                // Each key comes from a record that IncludeInProfileList found in sRecs, so the
                // key is present here.
                var sRec = sRecs[profileID];
                if (sRec != null)
                {
                    var allVersions = all[profileID];
                    if (allVersions != null)
                    {
                        var idAsString = profileID.ToString();

                        foreach (var iRec in OnlyOneVersionForRealProfile(allVersions, mpData, sRec))
                        {
                            if (iRec != null)
                            {
                                // Each entry is the profile ID followed by the text from
                                // CreateProfileVersionText, e.g. "12" + ":3:22".
                                profileList.Add(idAsString + CreateProfileVersionText(iRec, sRec, appID, mpData, coreTables));
                            }
                        }
                    }
                }
            }

            // Returns true even when no profile qualified, leaving the list empty.
            return true;
        }

        // --------------------------------------------------------------------
        internal static string GetProductCode(BuildProductEnum product, CompanyTypeEnum companyType)
        {
            if (companyType == CompanyTypeEnum.SolveLio)
            {
                return "SFXM8";
            }

            // Any product not listed here gets the default code.
            switch (product)
            {
                case BuildProductEnum.InstallDeckRestricted:
                    return "RMXM8";
                case BuildProductEnum.InstallDeckSolveLio:
                    return "SFXM8";
                case BuildProductEnum.InstallDeckEncompass:
                    return "EUXM8";
                default:
                    return "IXRERIO";
            }
        }
    }
}
