using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
    internal class LatchProtocol : Protocol
    {
        /// <summary>
        /// Profiles of these applications are tracked separately: installed ones go in
        /// _existingHidden, and every shared one starts in _deleteHidden until a keycode claims it.
        /// </summary>
        private static readonly List<ApplicationEnum> _hiddenApplications = new List<ApplicationEnum>(new[] { ApplicationEnum.JalterelMobile, ApplicationEnum.FRCMobile, ApplicationEnum.FRCMobileSmall, ApplicationEnum.JalterelMobileSmall, ApplicationEnum.JalterelField, ApplicationEnum.FRCField, ApplicationEnum.FRCFieldSmall});

        private int _suiteIDJalterel;
        private int _suiteIDSoldeFen;

        private readonly SysDictionary<int> _deleteHidden = new SysDictionary<int>();
        private readonly SysDictionary<int> _existingHidden = new SysDictionary<int>();
        /// <summary>
        /// Suite IDs still waiting for a keycode; whatever remains when Done arrives gets an expiry
        /// date in the past.
        /// </summary>
        private readonly SysDictionary<int> _latchList = new SysDictionary<int>();

        private readonly Dictionary<ApplicationEnum, LicenseCount> _licenseList = new Dictionary<ApplicationEnum, LicenseCount>();

        internal LatchProtocol(ProtocolManager manager)
            : base(manager)
        {
            BuildLatchList();
        }

        internal override void DoStep()
        {
            switch (_step++)
            {
                // Each case runs once per DoStep call because _step is post-incremented; case 3
                // decrements it again so it repeats for every keycode until Done arrives.
                case 0: // receive the latch update opcode
                    _mgr.CallSendReceive(Opcode.Latch, _mgr.GetCDKey(), Opcode.LatchUpdates, ExceptionType.GenericError);
                    break;
                case 1: // send sla to verify that this user and the cdkey are linked
                    _mgr.CtrlConn.SendString(_mgr.SecureInstallData.Encrypt(_mgr.GetCDKey()));
                    break;
                case 2: // receive the license keycodes
                    CtrlConn.ReceiveString();
                    break;
                case 3: // process the keycodes
                    if (Connection.IsOpcode(CtrlConn.String, Opcode.Done))
                    {
                        // Order matters: expiry dates set by ProcessLatchCode are saved first,
                        // then every profile still left in _latchList is locked, then license
                        // counts are pushed.
                        _mgr.SecureInstallData.InstallDataPlus.Save();
                        LockExpiredProfiles();
                        CheckLicenses();
                        InstallProtocol.PostLicenseProtocol(_mgr.CoreState.CoreTables);
                        _mgr.Return();
                    }
                    else
                    {
                        ProcessLatchCode(CtrlConn.String);
                        // Undo the increment so the next DoStep lands on case 3 again with the
                        // string received just below.
                        _step--;
                        CtrlConn.ReceiveString();
                    }
                    break;
            }
        }

        internal override void Cleanup()
        {
            _mgr.CoreState.CoreTables.ProfileMethods.ResetAllowedSuiteIDs();
            base.Cleanup();
        }

        /// <summary>
        /// Fills the lists from installed profiles that are current and have a shared record; if
        /// the shared records cannot be read, all lists stay empty and nothing is locked or deleted
        /// later.
        /// </summary>
        private void BuildLatchList()
        {
            SharedRecs sharedRecords;
            if (!_mgr.CoreState.CoreTables.Shared.SharedProfile.GetRecs(out sharedRecords))
                return;

            var profiles = _mgr.CoreState.CoreTables.InstalledProfile.Get(-1); //get set of latchable profiles

            // for control of the installed profiles
            foreach (var record in profiles)
            {
                SharedProfileRecord sharedRecord;

                if (!record.IsCurrent || !sharedRecords.TryGetValue(record.ID, out sharedRecord)) //make sure the installed profile is 'current'
                    continue;

                var application = sharedRecord.Application;

                // Remember the system suite IDs so a keycode for the Jalterel suite also
                // refreshes the XactView suite.
                if (sharedRecord.IsSystemProfile)
                {
                    switch (application)
                    {
                        case ApplicationEnum.Jalterel:
                            _suiteIDJalterel = record.ID;
                            break;
                        case ApplicationEnum.XactView:
                            _suiteIDSoldeFen = record.ID;
                            break;
                    }
                }

                // unmodifiable - install and system
                if (application != ApplicationEnum.System)
                {
                    _latchList.Add(record.ID);
                }

                // hidden
                if (_hiddenApplications.Contains(application))
                {
                    _existingHidden.Add(record.ID);
                }
            }

            // for control of all shared profiles of a certain application
            foreach (var record in sharedRecords.Values)
            {
                if (_hiddenApplications.Contains(record.Application))
                {
                    _deleteHidden.Add(record.ID);
                }
            }
        }

        private bool CheckLicenses()
        {
            return _mgr.UpdateConfigLicenses(_licenseList);
        }

        // license method that will lock profiles that have expired after we received latch data
        private bool LockExpiredProfiles()
        {
            var installedProfiles = _mgr.CoreState.CoreTables.InstalledProfile;
            var expired = new XWDateTime(true).Subtract(new TimeSpan(1, 0, 0, 0));
            var failed = 0;

            foreach (var suiteID in _latchList)
            {
                // Suite 364 being unclaimed means its profile is locked, so the mobile license
                // count is zeroed to match.
                if(suiteID == 364)
                {
                    _mgr.TotalMobileLicenses = LicenseCount.Zero; // removed the mobileXM profile, set mobile licenses to zero
                }

                var records = installedProfiles.Get(suiteID);

                // A null result counts as a failure, while an empty array does nothing.
                if (records == null)
                {
                    failed++;
                    continue;
                }

                foreach (var record in records)
                {
                    // Update is only attempted when SetExpirationDate reports a change.
                    if (record.SetExpirationDate(expired))
                    {
                        if (!installedProfiles.Update(suiteID, record))
                            failed++;
                    }
                }
            }

            foreach (var suiteID in _deleteHidden)
            {
                // found a hidden profile that should be deleted
                var records = installedProfiles.Get(suiteID);
                if (records == null || records.Length == 0) continue;
                if (!installedProfiles.Delete(suiteID))
                    failed++;
            }

            // Cleared so a second call cannot lock or delete again.
            _latchList.Clear();
            _deleteHidden.Clear();

            // reset the language stored member variables for profile changes to take affect after latch
            _mgr.CoreState.LanguageMethods.Reset();

            return failed == 0;
        }

        // license method used when we receive every latch code update from receiveMoreKeyCodes()
        private void ProcessLatchCode(string code)
        {
            KeyCodeProductDoc doc;

            if (!_mgr.AddKeyCodeSuiteID(code, out doc))
                return;

            var suiteID = doc.ID;
            var latchDate = doc.LatchDate;

            var coreTables = _mgr.CoreState.CoreTables;

            var application = ProtocolManager.GetApplicationForSuiteID(coreTables, suiteID, _mgr.SecureInstallData.Data.AppID);

            if (application != ApplicationEnum.None)
            {
                // Dictionary.Add throws if two keycodes map to the same application.
                _licenseList.Add(application, doc.Assigned);
            }

            // we have to handle the case where the keycode has been replaced, so attempt to append next state new suite to old state
            if (_deleteHidden.Contains(suiteID))
            {
                // found latch id in current hidden list
                if (!_existingHidden.Contains(suiteID) && coreTables.ProfileMethods.IsAllowedSuiteID(suiteID))
                {
                    var newRecord = new InstalledProfileRecord { ID = suiteID, ExpirationDate = latchDate };
                    if (coreTables.InstalledProfile.Add(newRecord))
                        _mgr.CoreState.LanguageMethods.Reset();
                }

                // Claimed by this keycode, so it is no longer deleted at the end.
                _deleteHidden.Remove(suiteID);
            }

            // we have to handle hidden profiles that are being replaced by a visible, so we have to complete the upgrade here
            if (!_latchList.Contains(suiteID))
            {
                // Stays -1 for IDs not listed, and -1 is never put in _latchList, so the migration
                // below is skipped.
                int oldProfile = -1;

                // IDs come in pairs that map to each other, so an installed profile under either
                // ID is renamed to the one that arrived.
                switch (suiteID)
                {
                    case 3:
                        oldProfile = 45;
                        break;
                    case 45:
                        oldProfile = 3;
                        break;
                    case 5:
                        oldProfile = 64;
                        break;
                    case 64:
                        oldProfile = 5;
                        break;
                    case 7:
                        oldProfile = 62;
                        break;
                    case 62:
                        oldProfile = 7;
                        break;
                    case 13:
                        oldProfile = 65;
                        break;
                    case 65:
                        oldProfile = 13;
                        break;
                    case 29:
                        oldProfile = 63;
                        break;
                    case 63:
                        oldProfile = 29;
                        break;
                    case 39:
                        oldProfile = 66;
                        break;
                    case 66:
                        oldProfile = 39;
                        break;
                }

                if (_latchList.Contains(oldProfile))
                {
                    var installed = coreTables.InstalledProfile;

                    var instProfiles = installed.Get(oldProfile);

                    if (instProfiles != null)
                    {
                        foreach (var record in instProfiles)
                        {
                            // The record keeps its data and is rewritten under the new ID, looked
                            // up by the old ID.
                            record.ID = suiteID;
                            if (installed.Update(oldProfile, record))
                            {
                                _latchList.Remove(oldProfile);
                                _latchList.Add(suiteID);
                                _mgr.CoreState.LanguageMethods.Reset();
                            }
                        }
                    }
                }
            }

            ResetLatchDate(suiteID, latchDate);
            // Removing it marks this suite as covered so LockExpiredProfiles skips it.
            _latchList.Remove(suiteID);

            if (suiteID == _suiteIDJalterel)
            {
                // look for SoldeFen    
                ResetLatchDate(_suiteIDSoldeFen, latchDate);
                _latchList.Remove(_suiteIDSoldeFen);
            }
        }

        /// <summary>
        /// Returns false when the lookup is null or every update fails; with no installed records
        /// it may install the profile, but only for an Jalterel non-system profile on an online
        /// build.
        /// </summary>
        private bool ResetLatchDate(int suiteID, XWDateTime date)
        {
            var installedProfiles = _mgr.CoreState.CoreTables.InstalledProfile;
            var records = installedProfiles.Get(suiteID);

            if (records == null)
            {
                return false;
            }

            if (records.Length == 0)
            {
                if (BuildType.Online != BuildOnlineEnum.NotOnline)
                {
                    // If there are no records then a profile with this ID hasn't
                    // been installed on the customer's machine yet. We will install
                    // it here, but only if it is a commercial build and a non system
                    // profile. If the profile is an input one, Latch hasn't received
                    // from the server the right profile ID yet.
                    ProfileRecord record;
                    if (!_mgr.CoreState.CoreTables.Profile.Get(suiteID, out record))
                        return false;
                    if (record.IsSystemProfile || record.Application != ApplicationEnum.Jalterel)
                        return false;
                    var newRecord = new InstalledProfileRecord { ID = suiteID, ExpirationDate = date };
                    if (!installedProfiles.Add(newRecord))
                        return false;
                    _mgr.CoreState.LanguageMethods.Reset();
                }
                // Offline builds with no records still count as success.
                return true;
            }
            
            bool success = false;

            foreach (var data in records)
            {
                if (data.SetExpirationDate(date))
                {
                    success = installedProfiles.Update(suiteID, data);

                    if (success)
                        _mgr.CoreState.LanguageMethods.Reset();
                }
            }
            // Reflects only the last record that needed changing; false if no date changed.
            return success;
        }        
    }
}
