#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;
#endregion Using directives

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// The manager to handle import of Smart Object files
    /// </summary>
    public partial class SmartObjectManagerBusi
    {
        #region Restore System Table

        /// <summary>
        /// Restores the system table.
        /// </summary>
        /// <param name="e">event args indicating what to restore, and where from</param>
        /// <param name="smartObj">The smart object.</param>
        /// <returns>Status</returns>
        private bool DoRestoreSystemTable(SmartObjectManagerBusi.RestoreItemEventArgs e, Core.Busi.SmartObjects.SmartObject smartObj)
        {
            string lockName = string.Empty;
            KeyValuePair<SysTblIndex, KeyValuePair<string, string>> sysTbl = new KeyValuePair<SysTblIndex, KeyValuePair<string, string>>(
                SysTblIndex.GroupCode,
                new KeyValuePair<string, string>("GC", "Group codes"));
            bool found = false;

            // Validate the table to be restored
            foreach (KeyValuePair<SysTblIndex, KeyValuePair<string, string>> pair in _sysTbl)
            {
                // Matched on the short code (pair.Value.Key, such as "GC"), not on the enum. The
                // first match wins.
                if (e.Type == pair.Value.Key)
                {
                    // The Type of Loss takes its name from the string table when the feature is available
                    if (pair.Key == SysTblIndex.TypeOfLoss && _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EstimateImagePrinting)) //typeofloss
                    {
                        lockName = RS.DATATRANSFER_TYPE_OF_ESTIMATE;
                    }
                    else
                    {
                        lockName = pair.Value.Value;
                    }
                    sysTbl = pair;
                    found = true;
                    break;
                }
            }

            // The default sysTbl value (GroupCode) is never used when nothing matched, because the
            // method returns here.
            if (!found)
            {
                e.Reason += String.Format("Unknown type '{0}'", e.Type) + "\n";
                return false; // return false to indicate this restore item failed
            }


            // All system tables are loaded as a sum table
            ILocks locks = _xm8State.CoreTables.Locks;
            // For restoring system tables we must temporarily lock
            // the table being restored
            string[] sharedByProfiles;
            // The lock is taken before the try block, so a failed lock never reaches the finally
            // block and never calls Unlock on a lock it does not hold.
            if (!locks.Lock("IXRERIO", lockName, default(LockTypeEnum), null, out sharedByProfiles))
            {
                string msg = RS.DATATRANSFER_UNABLE_TO_LOCK_SYSTEM_TABLE(lockName ?? "<null>");
                OnError(msg);
                e.Reason += msg + "\n";
                return false; // return false to indicate this restore item failed
            }

            try
            {
                XfrDataType type = SysTblIndexToDataType(sysTbl.Key);
                if (type != XfrDataType.None)
                {
                    XfrStatus status = RestoreItems(type, e);
                    if (status == XfrStatus.Skip)
                    {
                        smartObj.Skipped = true;
                    }
                    // A skipped item counts as success for the caller. It is only flagged on the
                    // smart object.
                    return status == XfrStatus.Success || status == XfrStatus.Skip; // return a status
                }

                e.Reason += String.Format("Unimplemented type '{0}'", e.Type) + "\n";
                return false; // return false to indicate this restore item failed

            }
            finally
            {
                // We must remember to unlock the system table
                locks.Unlock("IXRERIO", lockName);
            }
        } //DoRestoreSystemTable
        #endregion Restore System Table

        /// <summary>
        /// Sys the table index to data type.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the data type</returns>
        private static XfrDataType SysTblIndexToDataType(SysTblIndex index)
        {
            switch (index)
            {
                case SysTblIndex.GroupCode:
                    return XfrDataType.SystemGroupCodesAndSketches;
                case SysTblIndex.ModelOpeningStatement:
                    return XfrDataType.SystemTables;
                case SysTblIndex.PCA:
                    return XfrDataType.SystemPca;
                case SysTblIndex.PriceNote:
                    return XfrDataType.SystemActivityNoteTable;
                case SysTblIndex.Sketch:
                    return XfrDataType.SystemSketchTable;
                case SysTblIndex.TypeOfLoss:
                    return XfrDataType.SystemTypeOfEstimate;
                case SysTblIndex.Coverage:
                    return XfrDataType.SystemCoverage;
                case SysTblIndex.UnitType:
                    return XfrDataType.SystemUnitTypeTable;
                case SysTblIndex.ReportTemplate:
                    return XfrDataType.SystemReport;
                case SysTblIndex.Tag:
                    return XfrDataType.SystemTag;
                default:
                    return XfrDataType.None;
            }
        } //sysTblIndexToDataType


        /// <summary>
        /// Creates the transfer engine to use in transfers.
        /// </summary>
        /// <param name="sourceXm8State">source state</param>
        /// <param name="targetXm8State">target state</param>
        /// <param name="conflictActions">Conflict actions</param>
        /// <returns>transfer engine</returns>
        protected virtual XfrEngine NewXfrEngine(Interface.ITables.IXm8State sourceXm8State, Interface.ITables.IXm8State targetXm8State, ConflictActions conflictActions)
        {
            return new XfrEngine(sourceXm8State, targetXm8State, conflictActions);
        } //NewXfrEngine
        #region Restore Items for system tables

        /// <summary>
        /// Restore data from a smart object to the indicated binary file.
        /// </summary>
        /// <param name="type">Type of data item to restore</param>
        /// <param name="e">Event handle that has all the data about restore</param>
        /// <returns>status</returns>
        protected XfrStatus RestoreItems(XfrDataType type, SmartObjectManagerBusi.RestoreItemEventArgs e)
        {
            string tempPath = Core.Data.Paths.GetTempPath(_xm8State.Instance);

            string name = e.File.OriginalName;
            // When the version is 0, a model opening statement is restored as shared data rather
            // than as a system table.
            if (type == XfrDataType.SystemTables && e.Version == 0)//model opening
            {
                type = XfrDataType.SharedData; // this type of opening statements was missing from the SO spec
            }
            // After this call, name is the full temp-file path that both the transfer and the
            // delete below rely on.
            XfrData.CreateXfrSysFileName(type, tempPath, ref name); // note that name is replaced by the system file name
            // Null content becomes an empty file, so the transfer still finds a file to read.
            System.IO.File.WriteAllBytes(name, e.File.GetContent(true) ?? new byte[]{});

            // We are importing to single file to restore system files
            XfrEngine engine = NewXfrEngine(null, _xm8State, e.ConflictActions);
            engine.XfrConfirm = XfrConfirm;
            engine.XfrRename = XfrRename;
            XfrData item = engine.NewXfrData(type, _xm8State, null, _xm8State, _soResults.DynamicProgressDelegates);

            // Setup XfrData
            item.Action = XfrAction.Receive;
            item.Path = tempPath;
            item.DestType = XfrDestinationType.Table;

            // System types are handled by the engine from the path alone. Other types need an
            // explicit item naming the file.
            if (!XfrData.IsSysType(type)) // regular part of system file?
            {
                XfrItem xfrItem = new XfrItem(type, item.TargetXm8State.ProfileCode, name, true);
                item.Items = new XfrItems() { xfrItem };
            }

            XfrStatus status = engine.DoTransfer(item);

            // We are done with the temporary file... So delete it
            SysFile.SafeDeleteFile(name);
            return status;
        } //RestoreItems
        #endregion

        #region Arrange by date
        /// <summary>
        /// Re-arranges the list of smart objects by date
        /// 
        /// This arranges a given list of Smart Objects in a "specified" order (by date).
        /// </summary>
        /// <param name="smartObjects">List of Smart Objects to arrange</param>
        /// <param name="prog">optional progress bar</param>
        /// <param name="xm8State">machine-neutral state information</param>
        public static void ArrangeByDate(System.Collections.Generic.List<Core.Busi.SmartObjects.SmartObject> smartObjects, IDynamicProgress prog, Interface.ITables.IXm8State xm8State)
        {
            // If nothing to sort
            if (smartObjects.Count == 0)
            {
                return;
            }
            // First, extract all dated objects (xml smart objects as to today's spec) and sort them.
            DatedHeaderInfoCollection datedHeaderInfo = new DatedHeaderInfoCollection();
            for (int soIndex = 0; soIndex < smartObjects.Count; soIndex++)
            {
                Core.Busi.SmartObjects.SmartObject smartObj = smartObjects[soIndex];
                string originationDate = smartObj.Properties.GetValue(PropertyID.OriginationDate);
                string originationDateTime = smartObj.Properties.GetValue(PropertyID.OriginationDateTime);

                // The time parts are only known when the full date and time is given
                int year;
                int month;
                int day;
                int second = 0;
                int minute = 0;
                int hour = 0;
                // OriginationDate is checked first and read as "yyyyMMdd", for example "20140305"
                // gives 2014, 3, 5 with time zero. When it is present, OriginationDateTime is
                // ignored even if it carries a time.
                if (originationDate.Length >= 8)
                {
                    year = Convert.ToInt32(originationDate.Substring(0, 4));
                    month = Convert.ToInt32(originationDate.Substring(4, 2));
                    day = Convert.ToInt32(originationDate.Substring(6, 2));
                }
                else if (originationDateTime.Length >= 19)
                {
                    year = Convert.ToInt32(originationDateTime.Substring(0, 4));
                    month = Convert.ToInt32(originationDateTime.Substring(5, 2));
                    day = Convert.ToInt32(originationDateTime.Substring(8, 2));
                    hour = Convert.ToInt32(originationDateTime.Substring(11, 2));
                    minute = Convert.ToInt32(originationDateTime.Substring(14, 2));
                    second = Convert.ToInt32(originationDateTime.Substring(17, 2));
                }
                else
                {
                    // set to highest possible so that it sorts after the dated objects.
                    year = DateTime.MaxValue.Year;
                    month = DateTime.MaxValue.Month;
                    day = DateTime.MaxValue.Day;
                }

                // if no sequence number has been assigned, make sure it comes last on the
                // list of SO's dated with the same date
                int sequence = Int32.MaxValue;
                string sequenceString = smartObj.Properties.GetValue(PropertyID.SequenceNumber);
                if (sequenceString.Length > 0)
                {
                    // Convert.ToInt32 throws on a non-numeric sequence, and the exception ends the
                    // whole arrangement.
                    sequence = Convert.ToInt32(sequenceString);
                }

                // Special rules for message delate SOs
                string sapName = string.Empty;
                if (smartObj.Type == SmartObjectTypeEnum.MessageDelete)
                {
                    sapName = smartObj.Properties.GetValue(PropertyID.DeleteObjectMapName);
                    // A sequence of -1 places message-delete objects ahead of every other object
                    // with the same date and time, since assigned sequences are taken from the
                    // property text.
                    sequence = -1;
                }
   
                string revision = smartObj.Properties.GetValue(PropertyID.Revision);

                datedHeaderInfo.Add(new DatedHeaderInfo(smartObj, revision, year, month, day, hour, minute, second, sequence, sapName));
                // Every object is moved into datedHeaderInfo, including ones with no date (those
                // get the maximum date). Stepping the index back keeps the loop on the element
                // that slides into this slot. The list is therefore empty when the loop ends, and
                // the "non-dated" pass further down adds nothing.
                smartObjects.RemoveAt(soIndex);
                soIndex--;
            } // for each SO

            // Next, build the final Smart Object list by adding the dated Smart Objects first.
            List<Core.Busi.SmartObjects.SmartObject> finalSmartObjectList = new List<Core.Busi.SmartObjects.SmartObject>(smartObjects.Count + datedHeaderInfo.Count);
            string maxServicePack = String.Empty;
            for (int soIndex = 0; soIndex < datedHeaderInfo.Count; soIndex++) // Add the dated SO's
            {
                finalSmartObjectList.Add(datedHeaderInfo[soIndex].SmartObject);
                if (datedHeaderInfo[soIndex].Revision.Length > 0)
                {
                    if (VersionData.CompareVersions(datedHeaderInfo[soIndex].ServicePackVersion, maxServicePack) > 0)
                    {
                        // This object is accompanied by the a service pack revision
                        // Keep track of the highest revision level in this set
                        maxServicePack = datedHeaderInfo[soIndex].ServicePackVersion;
                    }
                }
            } // add the dated SO's

            // Update the service pack tags to the largest version number we have seen.
            if (!String.IsNullOrEmpty(maxServicePack) && !ServicePackData.IsServicePacking)
            {
                VersionDataDoc versionDataDoc = CoreState.GetVersionDataDoc(xm8State.CoreTables.Shared.SharedInstanceData);

                // Schedule an automatic service pack if the requested version is greater than the current version number
                PatcherUIData patcherUI = new PatcherUIData();
                // The following method checks the shared instance version against the maxServicePack we provide.  In
                // may not do an automatic service pack, but it will save the version numbers so the next service pack
                // scan will do an actual update
                patcherUI.Initialize(maxServicePack, versionDataDoc);
            }

            // finally add the non-dated SO's
            for (int soIndex = 0; soIndex < smartObjects.Count; soIndex++)
            {
                finalSmartObjectList.Add(smartObjects[soIndex]);
            }

            // Save the results
            smartObjects.Clear();
            for (int soIndex = 0; soIndex < finalSmartObjectList.Count; soIndex++)
            {
                smartObjects.Add(finalSmartObjectList[soIndex]);
            }
        } // ArrangeByDate
        #endregion

        #region Import a profile
        /// <summary>
        /// Process the specified smart object in all profiles or in the specified profile.  
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">any additional info</param>
        /// <param name="profilesToProcess">If not null, the list of profiles to process.</param>
        /// <param name="succeededProfiles">If not null, the list of profiles that succeeded.</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">If not null, the reason for failure.</param>
        /// <returns>True if all profiles are processed.  False upon the first failure to import a type 
        /// not applicable to a given profile</returns>
        public bool ProcessSmartObject(Core.Busi.SmartObjects.SmartObject smartObj, object info, List<string> profilesToProcess, List<string> succeededProfiles, IDynamicProgress prog, ref string reason)
        {
            if (!IsTypeHandled(smartObj, ref reason))
            {
                return false;
            }
            if (IsRemovedType(smartObj, ref reason))
            {
                return false;
            }
            // Profile-less objects skip the per-profile loop. On success, every profile the object
            // lists is reported as succeeded.
            if (smartObj.IsTypeProfileLess(true, _xm8State))
            {
                if (ImportProfileLess(smartObj, info, prog, ref reason))
                {
                    if (succeededProfiles != null)
                    {
                        succeededProfiles.AddRange(smartObj.GetProfiles());
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }

            string[] profiles = smartObj.GetProfiles();
            if (profiles.Length == 0)
            {
                reason = AppendReason(reason, "No profiles specified");
                return false;
            }
            BeginImport(smartObj);
            bool result = true;
            try
            {

                // If a clean import is specified, keep processing the remaining
                // profiles even after a failure.
                bool ignoreRevisionLevelThisTime = smartObj.Properties.GetValue(PropertyID.CleanImport) == "TRUE";
                // The loop condition is what enforces this stop. A false result ends the loop
                // unless the clean-import flag is set.
                for (int i = 0; i < profiles.Length && (result || ignoreRevisionLevelThisTime); i++)
                {
                    string profileCode = profiles[i];
                    //
                    // check premium profile installed
                    //
                    if (!ProfileUtils.IsProfileInstalled(_xm8State, profileCode, false, false))
                    {
                        switch (smartObj.Type)
                        {
                            case SmartObjectTypeEnum.Line:
                            case SmartObjectTypeEnum.Labor:
                            case SmartObjectTypeEnum.Equipment:
                            case SmartObjectTypeEnum.Class:
                            case SmartObjectTypeEnum.Material:
                            case SmartObjectTypeEnum.CoreXmlLine:
                            case SmartObjectTypeEnum.CoreXmlLabor:
                            case SmartObjectTypeEnum.CoreXmlEquipment:
                                break; // these types are processed even without an installed profile
                            case SmartObjectTypeEnum.ContactTable:
                            case SmartObjectTypeEnum.AccountingClassImport:
                                reason = AppendReason(reason, String.Format("Profile {0} not found for assignment", profileCode));
                                return false; // when the premium profile does not exist, there is no use in continuing
                            case SmartObjectTypeEnum.Combo:
                                // A combo import runs here once for each missing profile, and its
                                // result replaces the running result.
                                result = DoPackOutInventoryImport(smartObj, ref reason);
                                break;
                            default: // All other types work even with out a profile, continue to the next one
                                continue; // continue to the next profile
                        }
                    }
                    //
                    // Values that are not written to a profile (00) are always processed
                    //
                    if (profileCode == "00" || ShouldProcessProfile(profileCode, profilesToProcess, smartObj))
                    {
                        //
                        // process multiple profiles, then switch to specified profile
                        //
                        smartObj.CurrentProfile = i;

                        //
                        // Import nuts and bolts of this smart object
                        // This may call us recursively with a new profile code.
                        //
                        if (!ImportSmartObject(smartObj, info, profilesToProcess, succeededProfiles, prog, ref reason))
                        {
                            result = false; // processing for this smart object terminates after some types of errors
                        }
                    }
                } // for each profile
            }
            finally
            {
                // EndImport pairs with BeginImport and runs even when the loop returns early.
                EndImport();
            }
            return result;
        } //processSmartObject


        /// <summary>
        /// determine the profile that a pricelist should be imported into.
        /// Note that the pricelist may have been combined in the smart object.
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="profileCode">profile code</param>
        /// <param name="reason">reason for failure</param>
        /// <returns>False if no common profile</returns>
        private bool DeterminePriceListProfile(SmartObject smartObj, out string profileCode, out string reason)
        {
            string previousProfile = _xm8State.ProfileCode;
            List<string> genericProfiles = new List<string>();
            List<string> specificProfiles = new List<string>();
            List<string> otherProfiles = new List<string>();
            try
            {
                foreach (string profile in smartObj.GetProfiles())
                {
                    // Once "00" is found, profiles listed earlier are discarded and every valid
                    // installed profile is tried instead. The first generic one wins. Profiles
                    // after "00" in the list are never looked at.
                    if (profile == "00")
                    {
                        // otherProfiles is not cleared, so profiles that failed to open earlier
                        // still appear in the failure message.
                        genericProfiles.Clear();
                        specificProfiles.Clear();
                        // This is a newly combined price lost, which by definition created
                        // a price list from the lowest common denominator

                        // Go through all profile values and see what profiles can have this
                        // profile value as well
                        foreach (string installed in _xm8State.CoreTables.GetValidProfiles())
                        {
                            AssignProfileToCorrectList(installed, genericProfiles, specificProfiles, otherProfiles);
                            if (genericProfiles.Count > 0)
                            {
                                profileCode = genericProfiles[0];
                                reason = null;
                                return true;
                            }
                        } // for each installed profile
                        // When "00" yields no generic profile, the choice falls to the specific
                        // profiles found among the installed ones.
                        break; // all installed profiles have been checked
                    }
                    else
                    {
                        AssignProfileToCorrectList(profile, genericProfiles, specificProfiles, otherProfiles);
                    }
                }

                // give preference to generic profiles
                if (genericProfiles.Count > 0)
                {
                    profileCode = genericProfiles[0];
                    reason = null;
                    return true;
                }

                // Exactly one specific profile is accepted. Two or more conflict, and none fails
                // with the list of profiles that could not be opened.
                switch (specificProfiles.Count)
                {
                    case 0:
                        profileCode = null;
                        reason = RS.DT_NO_PROFILE_IMPORT_FAILED(String.Join(",", otherProfiles.ToArray()), smartObj.TypeString ?? "<null>");
                        return false;
                    case 1:
                        profileCode = specificProfiles[0];
                        reason = null;
                        return true;
                    default:
                        profileCode = null;
                        reason = RS.DT_CONFLICTING_PROFILES_IMPORT_FAILED(String.Join(",", specificProfiles.ToArray()), smartObj.TypeString ?? "<null>");
                        return false;
                }
            }
            finally
            {
                // Classifying a profile switches the current profile, so the original profile is
                // restored on every exit path.
                if (_xm8State.ProfileCode != previousProfile)
                {
                    string openWorkFile;
                    _xm8State.ChangeProfile(previousProfile, out openWorkFile);
                }
            }
        }

        /// <summary>
        /// check the profile and add it to the approproat list
        /// </summary>
        /// <param name="profileCode">profile code</param>
        /// <param name="genericProfiles">generic profiles</param>
        /// <param name="specificProfiles">specific profiles</param>
        /// <param name="otherProfiles">other profiles</param>
        private void AssignProfileToCorrectList(string profileCode, List<string> genericProfiles, List<string> specificProfiles, List<string> otherProfiles)
        {
            string reason;
            // Classification needs the profile to be open. That is why this call changes the
            // current profile as a side effect.
            if (!_xm8State.ChangeProfile(profileCode, out reason))
            {
                otherProfiles.Add(profileCode); // keep track of profiles we could not open
                return;
            }

            // A profile where this feature is available counts as specific. All others count as
            // generic.
            if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.P_P_P_InstalledAndSelected))
            {
                specificProfiles.Add(profileCode);
            }
            else
            {
                genericProfiles.Add(profileCode);
            }

        }

        /// <summary>
        /// called for profile less smart objects
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">additional info</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">reason for failure</param>
        /// <returns>True for success</returns>
        private bool ImportPriceList(SmartObject smartObj, object info, IDynamicProgress prog, ref string reason)
        {
            string previousProfile = _xm8State.ProfileCode;
            try
            {
                //
                // combine smart objects, if there are more than one.
                // This can happen when the same pricelist is in multiple profiles and a particular
                // smart object type does not have a profile (for example, warranties).
                //
                string profileCode;
                bool sharedPricelist;
                if (!CombinePricelist(smartObj, out profileCode, out sharedPricelist))
                {
                    string msg = RS.DT_COMBINE_FAILED;
                    OnError(msg);
                    reason = AppendReason(reason, msg);
                    return false;
                }

                //
                // If this is not a shared pricelist, then make sure that the pricelist is imported
                // into the assigned profile, or if not assigned, then import it into an arbitrarily
                // selected profile.
                //
                string profileReason;
                // A shared price list keeps the profile code returned by CombinePricelist.
                // Otherwise that code is replaced by the chosen profile.
                if (!sharedPricelist && !DeterminePriceListProfile(smartObj, out profileCode, out profileReason))
                {
                    OnError(profileReason);
                    reason = AppendReason(reason, profileReason);
                    return false;
                }
                return ImportProfileSmartObject(smartObj, profileCode, info, prog, ref reason);
            }
            finally
            {
                // The original profile is restored even if the import throws or fails.
                ProfileUtils.SwitchProfile(previousProfile, _xm8State, false);
            }
        }

        /// <summary>
        /// called for profile less smart objects
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">additional info</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">reason for failure</param>
        /// <returns>True for success</returns>
        private bool ImportProfileLess(SmartObject smartObj, object info, IDynamicProgress prog, ref string reason)
        {
            bool ret = true; // return true if the import ok
            //
            // Types with special rules for processing profile less
            //
            switch (smartObj.Type)
            {
                case SmartObjectTypeEnum.Message:
                    return DoMessage(smartObj, ref reason);
                case SmartObjectTypeEnum.PL:
                case SmartObjectTypeEnum.PLUpdate:
                    return ImportPriceList(smartObj, info, prog, ref reason);
                case SmartObjectTypeEnum.CoreClassCode:
                    // import into the first installed profile
                    IEnumerable<JoinedProfileRecord> installedProfiles = _xm8State.CoreTables.GetInstalledProfileRecs(ApplicationEnum.PC, true, false, false);
                    // First() throws when no PC profile is installed.
                    return ImportProfileSmartObject(smartObj, installedProfiles.First().Profile.Code, info, prog, ref reason);
                case SmartObjectTypeEnum.SystemGroupCode:
                case SmartObjectTypeEnum.SystemModelOpeningStatement:
                case SmartObjectTypeEnum.SystemCoverage:
                case SmartObjectTypeEnum.SystemUnitType:
                case SmartObjectTypeEnum.SystemReportTemplate:
                case SmartObjectTypeEnum.SystemTag:
                    return DoRestore(smartObj, ref reason);
                case SmartObjectTypeEnum.ProfileValue:
                    //
                    // Maintain the "00" profile for free floating profile values
                    //
                    if (NeedToProcessProfileLess(smartObj, ref reason))
                    {
                        return AcceptXmlUpdate(smartObj, ref reason); // this imports and seems like this is all we need for profile values, easy :)
                    }
                    else
                    {
                        return true;
                    }
                case SmartObjectTypeEnum.Combo:
                    return DoPackOutInventoryImport(smartObj, ref reason);
                default:
                    break;
            }

            // The types handled in the first switch return before this point, so they never run
            // inside BeginImport/EndImport.
            BeginImport(smartObj);
            try
            {
                //
                // Types with regular processing for some sync types on the 00 profile
                //
                switch (smartObj.Type)
                {
                    case SmartObjectTypeEnum.Note:
                    case SmartObjectTypeEnum.DeleteObject:
                    case SmartObjectTypeEnum.Image:
                    case SmartObjectTypeEnum.SystemPca:
                    case SmartObjectTypeEnum.SystemPriceNote:
                    case SmartObjectTypeEnum.SystemSketch:
                    case SmartObjectTypeEnum.SystemTypeOfLoss:
                        ret = DoRestore(smartObj, ref reason);
                        break;
                    case SmartObjectTypeEnum.V2Coeff:
                    case SmartObjectTypeEnum.V2CoeffUpdate:
                        ret = DoMilUpdate(smartObj, _import.BaseDir, prog, ref reason);
                        break;
                    case SmartObjectTypeEnum.V2Discount:
                        ret = DoMilDiscounts(smartObj, ref reason);
                        // For these types the result is also stored on the import state, in
                        // addition to being returned.
                        _import.Result = ret;
                        break;
                    case SmartObjectTypeEnum.V2Profile:
                        ret = ImportProfileSmartObjectWithCheck(smartObj, info, _xm8State.ProfileCode, null, prog, ref reason);
                        break;
                    case SmartObjectTypeEnum.PolicyTranslationSmartObjectType:
                        ret = DoTranslationDocument(smartObj, ref reason);
                        _import.Result = ret;
                        break;
                    case SmartObjectTypeEnum.XactnetReferralSmartObjectType:
                        ret = DoReferralDocument(smartObj, ref reason);
                        _import.Result = ret;
                        break;
                    case SmartObjectTypeEnum.SharedPricelistSmartObjectType:
                        ret = DoSharedPricelist(smartObj, ref reason);
                        _import.Result = ret;
                        break;
                    case SmartObjectTypeEnum.ZipCode:
                        ret = DoSoldeFenZipCodes(smartObj, ref reason);
                        break;
                    case SmartObjectTypeEnum.JalterelZipCodes:
                        ret = DoJalterelZipCodes(smartObj, ref reason);
                        break;
                    case SmartObjectTypeEnum.QRRules:
                        ret = DoQRRules(smartObj, ref reason);
                        break;
                    case SmartObjectTypeEnum.PricelistFilterInformationSmartObjectType:
                        // This case returns directly, but the finally block still calls EndImport.
                        return DoPricelistFilterUpdate(smartObj, ref reason);
                    default:
                        break; // nothing to do for the remaining types
                }
            }
            finally
            {
                EndImport();
            }
            return ret;
        } //importProfileLess
        #endregion Import a profile

        #region Process within a profile

        /// <summary>
        /// This is called to import from one instance to another and also to process smart objects.
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">target info</param>
        /// <param name="profilesToProcess">If not null, this is the profile or list of profiles to process</param>
        /// <param name="succeededProfiles">If not null, this becomes the list of profiles that are modified.</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">If not null, the reason for failure.</param>
        /// <returns>True for success</returns>
        internal bool ImportSmartObject(Core.Busi.SmartObjects.SmartObject smartObj, object info, List<string> profilesToProcess, List<string> succeededProfiles, IDynamicProgress prog, ref string reason)
        {
            //
            // Since we are potentially switching profiles, set this back to the original profile
            // when we're done.
            //
            string previousProfile = _xm8State.ProfileCode;
            try
            {
                // The index must have been set by the caller. ProcessSmartObject sets it before
                // calling.
                string profileCode = smartObj.GetProfiles()[smartObj.CurrentProfile];
                if (profileCode == "00")
                {
                    // This value does not go into the profile, so process all profiles (which is basically 
                    // the equivalent of profile less processing)
                    return ImportSmartObjectAllProfiles(smartObj, info, profilesToProcess, succeededProfiles, prog, ref reason);
                }
                else
                {
                    // Import into the provided profile
                    return ImportProfileSmartObjectWithCheck(smartObj, info, profileCode, succeededProfiles, prog, ref reason);
                }
            }
            finally // It is important that no one up the chain accidentally modifies the wrong profile, so change back to what you started with
            {
                // Profile changes made while importing must not leak to callers that write to the
                // current profile.
                ProfileUtils.SwitchProfile(previousProfile, _xm8State, false);
            }

        } // ImportSmartObject
        #region  Import to a single profile

        /// <summary>
        /// import a Smart Object to the specified profile, but also check if an exception should be
        /// made for the profile.  This code restores the nuts
        /// and bolts ("Do" routines) that handle a smart object in a given profile.
        /// </summary>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">target info</param>
        /// <param name="profileCode">The profile.</param>
        /// <param name="succeededProfiles">If not null, this becomes the list of profiles that are modified.</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">If not null, the reason for failure.</param>
        /// <returns>True for success</returns>
        private bool ImportProfileSmartObjectWithCheck(SmartObject smartObj, object info, string profileCode, List<string> succeededProfiles, IDynamicProgress prog, ref string reason)
        {
            bool checkProfile;
            // Price and shared-data types are imported without validating the profile code, which
            // matches the types that ProcessSmartObject lets through for uninstalled profiles.
            switch (smartObj.Type)
            {
                case SmartObjectTypeEnum.Line:
                case SmartObjectTypeEnum.Labor:
                case SmartObjectTypeEnum.Equipment:
                case SmartObjectTypeEnum.Class:
                case SmartObjectTypeEnum.Material:
                case SmartObjectTypeEnum.CoreXmlLine:
                case SmartObjectTypeEnum.CoreXmlLabor:
                case SmartObjectTypeEnum.CoreXmlEquipment:
                case SmartObjectTypeEnum.SharedData:
                    checkProfile = false;
                    break;
                default:
                    checkProfile = true;
                    break;
            }

            // There are certain types that don't need a valid profile
            if (checkProfile && !CheckProfileCode(profileCode))
            {
                string msg = RS.DT_NO_PROFILE_IMPORT_FAILED(profileCode ?? "<null>", smartObj.TypeString ?? "<null>");
                OnError(msg);
                reason = AppendReason(reason, msg);
                return false;
            }

            if (!ImportProfileSmartObject(smartObj, profileCode, info, prog, ref reason))
            {
                return false;
            }

            if (succeededProfiles != null)
            {
                // A profile is recorded only after its import succeeds.
                succeededProfiles.Add(profileCode);
            }
            return true;
        }

        /// <summary>
        /// Gets the profile list.
        /// </summary>
        /// <param name="smartObj">The smart object.</param>
        /// <param name="profilesToProcess">The profiles to process.</param>
        /// <returns>List of profiles</returns>
        private List<string> GetProfileList(SmartObject smartObj, List<string> profilesToProcess)
        {
            var profileList = new List<string>();

            ICoreTables coreTables = _xm8State.CoreTables;
            // The online base instance lists profiles through the selection items and excludes
            // system profiles. Other instances use the installed records of the PC and PCVoice
            // applications.
            if (SmartObject.IsOnlineBaseInstance(coreTables)) // Online base instance?
            {
                //
                //Construct a list of all installed profiles
                //
                var appEnum = new[] { ApplicationEnum.PC };
                var firstInLinkedList = coreTables.Profile.GetSelectionItems(appEnum);
                if (firstInLinkedList != null)
                {
                    foreach (ProfilesSelectionItem profile in firstInLinkedList)
                    {
                        // Entries without both a name and a code are skipped.
                        if (profile.Name.Length == 0 || profile.Code.Length == 0)
                        {
                            continue; // must have a name and code to be processed
                        }

                        if (!profile.IsSystemProfile && ShouldProcessProfile(profile.Code, profilesToProcess, smartObj))
                        {
                            profileList.Add(profile.Code);
                        }
                    }
                }
            }
            else
            {
                var list = coreTables.GetInstalledProfileRecs(ApplicationEnum.Unknown, true, false, false);
                foreach (JoinedProfileRecord joined in list)
                {
                    ProfileRecord profile = joined.Profile;
                    if (profile.Application == ApplicationEnum.PC || profile.Application == ApplicationEnum.PCVoice)
                    {
                        if (ShouldProcessProfile(profile.Code, profilesToProcess, smartObj))
                        {
                            profileList.Add(profile.Code);
                        }
                    }
                }
            }
            return profileList;
        }

        /// <summary>
        /// import the given Smart Object to all installed profiles.
        /// </summary>
        /// <param name="profilesToProcess">If not null, this is the profile or list of profiles to process</param>
        /// <param name="smartObj">smart object</param>
        /// <param name="info">target info</param>
        /// <param name="succeededProfiles">If not null, this becomes the list of profiles that are modified.</param>
        /// <param name="prog">progress bar</param>
        /// <param name="reason">reason for failure</param>
        /// <returns>True for success</returns>
        private bool ImportSmartObjectAllProfiles(SmartObject smartObj, object info, List<string> profilesToProcess, List<string> succeededProfiles, IDynamicProgress prog, ref string reason)
        {
            var profileList = GetProfileList(smartObj, profilesToProcess);
            // An empty list counts as success, and the reason only notes that no profile needed
            // processing.
            if (profileList.Count == 0)
            {
                var msg = "No profiles need processed";
                if (profilesToProcess != null && profilesToProcess.Count > 0)
                {
                    msg += String.Format(" (limited to '{0}')", String.Join(",", profilesToProcess.ToArray()));
                }
                
                reason = AppendReason(reason, msg);
                return true;
            }

            ProgressHelpers.Begin(prog, RS.DATATRANSFER_UPDATING_PROFILES, profileList.Count);
            try
            {
                for (int i = 0; i < profileList.Count; i++)
                {
                    string profile = profileList[i];
                    
                    ProgressHelpers.CurrentItem(prog, profile);
                    //
                    // process each instance separately
                    //
                    if (!ImportProfileSmartObject(smartObj, profile, info, prog, ref reason))
                    {
                        // The first failing profile stops the rest. Profiles already imported stay
                        // in succeededProfiles.
                        return false; // return once we hit a stopping point at the specified profile, giving a chance to check if smart object was complete.
                    }
                    if (succeededProfiles != null)
                    {
                        succeededProfiles.Add(profile);
                    }
                    //
                    // Update indicators of import progress
                    //
                    ProgressHelpers.SetValue(prog, i + 1);
                }
            }
            finally
            {
                ProgressHelpers.End(prog);
            }

            return true;
        } //importSmartObjectAllProfiles
        #endregion Import to a single profile
        #endregion Process with a profile
    }
}
