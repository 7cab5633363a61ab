/*
 * Runs the install exchange as a step machine driven by DoStep. The key code is sent in plain and
 * then encrypted form, and packets are received until one carries the new-products opcode. Any
 * upgrade codes returned by the manager are then sent one per step, and the final reply is applied
 * as an activation code. Applying it writes installed profile records, license counts and the
 * config document, after which PostLicenseProtocol records the version and maintenance IDs and the
 * last connection date. _upCodes is filled in step 3 and drained in step 4, so those steps depend
 * on running in that order.
 */
using System.Collections.Generic;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    // --------------------------------------------------------------------
    internal class InstallProtocol : Protocol
    {
        // --------------------------------------------------------------------
        private readonly string _keyCode;
        /// <summary>
        /// Upgrade codes from the manager's last install product list, sent first-in first-out by
        /// step 4.
        /// </summary>
        private readonly List<string> _upCodes = new List<string>();

        // --------------------------------------------------------------------
        internal InstallProtocol(ProtocolManager manager) : base(manager)
        {
            // The key is read once at construction and reused by steps 0 and 1.
            _keyCode = manager.GetCDKey();
        }

        // --------------------------------------------------------------------
        internal override void DoStep()
        {
            // _step advances before each case runs; steps 3 and 4 wind it back so that they repeat
            // themselves.
            switch (_step++)
            {
                // send key code
                case 0:
                    _mgr.CallSendReceive(Opcode.NewKeyCode, _keyCode, Opcode.CorrectedCDKey, ExceptionType.Keycode);
                    break;

                // send encrypted key code (it's now the actual cd key)
                case 1:
                    CtrlConn.SendString(_mgr.SecureInstallData.Encrypt(_keyCode));
                    break;

                // receive file list
                case 2:
                    // The received string is read from CtrlConn.String in step 3.
                    CtrlConn.ReceiveString();
                    break;

                case 3:
                    // rec is a packet containing the up-to-date profiles
                    if (Connection.IsOpcode(CtrlConn.String, Opcode.NewProducts))
                    {
                        // The install data is saved before the manager installs the products.
                        _mgr.SecureInstallData.InstallDataPlus.Save();

                        string lastInstallProductList;
                        if (_mgr.OnInstallProducts(out lastInstallProductList) == false)
                        {
                            // If installing the products fails, the exchange returns with a code
                            // instead of going on to the upgrade steps.
                            _mgr.Return(18);
                            return;
                        }

                        if (!string.IsNullOrEmpty(lastInstallProductList))
                        {
                            // The list is trimmed at the end and split on newlines, giving one
                            // code per line; e.g. "A\nB\n" queues "A" and "B".
                            _upCodes.AddRange(lastInstallProductList.TrimEnd().Split('\n'));
                        }

                        _mgr.Ready();
                    }
                    else // we need to get the install data again
                    {
                        KeyCodeProductDoc keyCodeProductDoc;
                        // but first save the useful data:
                        _mgr.AddKeyCodeSuiteID(CtrlConn.String, out keyCodeProductDoc);

                        // _step is already 4 here, so winding it back to 3 makes the next DoStep
                        // examine the packet received now; this repeats for each packet until the
                        // new-products opcode arrives.
                        _step -= 1;
                        CtrlConn.ReceiveString();
                    }
                    break;

                // send next upgrade code, or finish up
                case 4:
                    // Each call sends one queued code and rewinds _step. With two codes, this step
                    // runs three times: code, code, and then the new-products request that moves
                    // on to step 5.
                    if (_upCodes.Count == 0)
                    {
                        _mgr.CallSendReceive(Opcode.NewProducts);
                        break;
                    }
                    else
                    {
                        string upCode = _upCodes[0];
                        _upCodes.RemoveAt(0);
                        _step--; // repeat this routine
                        CtrlConn.SendString(upCode);
                        break;
                    }

                // get activation code; set prompts; save latch date
                case 5:
                    // The string received last is used as the activation code.
                    SetActivationCode(
                        CtrlConn.String,
                        _mgr.SecureInstallData.Data,
                        _mgr.CoreState
                    );
                    // This must follow SetActivationCode, because its last-connection update reads
                    // the config document that SetActivationCode has just saved.
                    PostLicenseProtocol(_mgr.CoreState.CoreTables);
                    _mgr.InstallSucceeded = true;

                    _mgr.Ready();
                    break;

                // determine whether registration needs to be fixed
                case 6:
                    if (WantToRecoverAddress())
                    {
                        // respond to a successfully installing connection by recovering
                        // the license serial number via manual registration, but allow
                        // a user to override by not entering license/serial number
                        _mgr.ProtocolParams = _mgr.ProtocolParams.WithLicenseStyle(LicenseStyleEnum.Latch);
                        _mgr.ProtocolParams = _mgr.ProtocolParams.WithRegisterStyle(RegisterStyleEnum.Manual);
                        _mgr.PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.Existing;
                        _mgr.ClearRegisterOverride();
                        _mgr.RegistrationSucceeded = false; // we don't have an address yet, pretend that we didn't
                        _mgr.WantRestart = true; // remind user of need for secondary call
                        _mgr.Return(18);
                    }
                    else
                    {
                        _mgr.Return();
                    }
                    break;
            }
        }

        // --------------------------------------------------------------------
        private bool WantToRecoverAddress()
        {
            var allowed = Busi.Security.GetLicenseCount(_mgr.CoreState, true);
            return allowed.AtLeastOne && false;
        }

        // --------------------------------------------------------------------
        /// <summary>
        /// Set the version ID (after install).
        /// </summary>
        /// <remarks>
        /// This is important to record when having more than one version of the
        /// current product installed.
        /// </remarks>
        internal static bool SetVersionID([NotNull] ICoreTables coreTables)
        {
            // The profile ID is stored as text, and the AddOrUpdate result is passed back to the
            // caller.
            string versionProfileID = coreTables.ProfileMethods.VersionProfileID.ToString();
            return coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.VersionID,
                "Version ID", versionProfileID, null);
        }

        internal static bool SetMaintID([NotNull] ICoreTables coreTables)
        {
            string maintProfileID = coreTables.ProfileMethods.MaintProfileID.ToString();
            return coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.VersionID,
                "Maint ID", maintProfileID, null);
        }

        // --------------------------------------------------------------------
        private static bool UpdateLastConnected(IConfig configTbl)
        {
            // The document is created when missing, then saved with Add in that case and with
            // Update otherwise, since the row may not exist yet.
            ConfigDoc configDoc;
            bool configDocExists = configTbl.Get(out configDoc);
            if (!configDocExists)
            {
                configDoc = new ConfigDoc();
            }
            configDoc.LastConnection = new XWDateTime(true, SaveFormat.Date);

            return configDocExists
                ? configTbl.Update(configDoc)
                : configTbl.Add(configDoc);
        }

        // --------------------------------------------------------------------
        private static void SetActivationCode([NotNull] string code, [NotNull] InstallData data, [NotNull] ICoreState coreState)
        {
            // With no selections, the method returns before touching any table, so neither profile
            // ID 2 nor the config document is written.
            var selections = data.SelectionList;
            if (selections.Count == 0)
            {
                return;
            }

            var coreTables = coreState.CoreTables;

            var configTbl = coreTables.Config;
            var profileTbl = coreTables.Profile;
            InstalledProfileRecord installedRec;
            var installedTbl = coreTables.InstalledProfile;

            ConfigDoc configDoc;
            bool configDocExists = configTbl.Get(out configDoc);
            if (!configDocExists)
            {
                configDoc = new ConfigDoc(); // create new one
            }

            ProfileRecord maintenanceRec = null;
            foreach (var selection in selections)
            {
                ProfileRecord profileRec;
                XWDateTime date;
                // A selection is skipped when its profile is unknown or no latch date is found for
                // it.
                if (!profileTbl.Get(selection.SuiteID, out profileRec) ||
                    !GetLatchDate(selection.SuiteID, data, out date))
                {
                    continue;
                }

                installedRec = new InstalledProfileRecord {ID = selection.SuiteID, ExpirationDate = date};
                // When the other ID of a pair is already installed, that row is rewritten in
                // place. Otherwise, or when that update fails, the record is added or updated
                // under its own ID.
                if (!CheckForDuplicateSuiteIDs(installedTbl, installedRec))
                {
                    installedTbl.AddOrUpdate(null, installedRec);
                }

                // The code is the same for every selection, so only the first selection that
                // passes the checks changes it; an empty code leaves any existing value in place.
                if (!string.IsNullOrEmpty(code))
                {
                    configDoc.InstalledCode = code;
                }

                if (profileRec.IsSystemProfile)
                {
                    LicenseDoc licenseDoc = configDoc.GetOrAddLicenseDoc(profileRec.Application);
                    // The selection's license count is added to the application's current allowed
                    // count rather than replacing it.
                    ChangeAllowedLicenses(licenseDoc, licenseDoc.Allowed.Add(selection.Licenses), coreState);

                    // the main application profile also installs the maintenance profile
                    if (profileRec.Application == ApplicationEnum.QuickEst &&
                        profileTbl.GetFirst(ApplicationEnum.MaintenanceX, "00", false, out maintenanceRec))
                    {
                        // The maintenance profile is written with AddOrUpdate directly, without
                        // going through the duplicate-ID check.
                        var maintenanceDate = new XWDateTime(true).AddDays(46655); // forever
                        installedRec = new InstalledProfileRecord { ID = maintenanceRec.ID, ExpirationDate = maintenanceDate };
                        installedTbl.AddOrUpdate(null, installedRec);
                    }
                }
            }

            // insure the system profile gets installed until the temp profiles are
            // removed and we get its info from the server

            if (!installedTbl.Exists(2))
            {
                // add system profile
                var expirationDate = new XWDateTime(true).AddDays(46655); // forever
                // ID 2 is added only when it is absent, and only then is the Manager application
                // given an unlimited license count.
                installedRec = new InstalledProfileRecord { ID = 2, ExpirationDate = expirationDate };
                installedTbl.AddOrUpdate(null, installedRec);

                var licenseDoc = configDoc.GetOrAddLicenseDoc(ApplicationEnum.Manager);
                ChangeAllowedLicenses(licenseDoc, LicenseCount.Unlimited, coreState);
            }

            // The config document is saved once, after all selections, through Update or Add
            // depending on whether it already existed.
            if (configDocExists)
            {
                configTbl.Update(configDoc);
            }
            else
            {
                configTbl.Add(configDoc);
            }
        }

        // --------------------------------------------------------------------
        private static void ChangeAllowedLicenses(LicenseDoc licenseDoc, LicenseCount allowed, [NotNull] ICoreState coreState)
        {
            Busi.Security.ChangeAllowedLicenses(licenseDoc, allowed, coreState.UserCode);
        }

        // --------------------------------------------------------------------
        private static bool GetLatchDate(int suiteID, [NotNull] InstallData data, out XWDateTime date)
        {
            // The date is null on failure, and the first product with a matching suite ID wins.
            date = null;

            var products = data.ProductList;
            for (int x = 0; x < products.Count; ++x)
            {
                var product = products[x];
                if (product.SuiteID == suiteID)
                {
                    // The latch date keeps its time part only when it already saves time;
                    // otherwise it is saved as a plain date.
                    date = product.LatchDate.WithSaveFormat(product.LatchDate.SavesTime ? SaveFormat.DateTime :  SaveFormat.Date);
                    return true; // success
                }
            }

            // if no dates were found for profile 69, get them from profile 1
            return suiteID == 69 && GetLatchDate(1, data, out date);
        }

        // --------------------------------------------------------------------
        private static bool CheckForDuplicateSuiteIDs(IInstalledProfile installedTbl, InstalledProfileRecord installedRec)
        {
            // IDs come in fixed pairs (3/45, 5/64, 7/62, 13/65, 29/63, 39/66), and either member
            // maps to the other. For example, installing 64 while 5 is installed rewrites the 5
            // row as 64. Any other ID returns false at once.
            int profileID = installedRec.ID,
                altProfileID;
            switch (profileID)
            {
                case 3:
                    altProfileID = 45;
                    break;
                case 5:
                    altProfileID = 64;
                    break;
                case 7:
                    altProfileID = 62;
                    break;
                case 13:
                    altProfileID = 65;
                    break;
                case 29:
                    altProfileID = 63;
                    break;
                case 39:
                    altProfileID = 66;
                    break;
                case 45:
                    altProfileID = 3;
                    break;
                case 62:
                    altProfileID = 7;
                    break;
                case 63:
                    altProfileID = 29;
                    break;
                case 64:
                    altProfileID = 5;
                    break;
                case 65:
                    altProfileID = 13;
                    break;
                case 66:
                    altProfileID = 39;
                    break;
                default:
                    return false;
            }

            if (installedTbl.Exists(altProfileID))
            {
                // update with new expiration date and id
                // so that the old ID doesn't show up in the installed profile list
                return installedTbl.Update(altProfileID, installedRec);
            }

            // False tells the caller to add the record under its own ID.
            return false;
        }

        // --------------------------------------------------------------------
        internal static void PostLicenseProtocol(ICoreTables coreTables) // used by LicenseProtocol
        {
            // The return values of all three calls are ignored.
            SetVersionID(coreTables); // fix the profileID (now that we know what is installed)
            SetMaintID(coreTables);
            UpdateLastConnected(coreTables.Config);
        }
    }
}
