/*
 * Wraps an IXm8State so callers have one place for estimate work: creating, loading, saving and
 * deleting estimates and their table records, switching profiles, and reading profile data such as
 * custom forms, opening statements and scope types. Most methods forward to the state's Xm8Tables.
 * When a lookup misses, the method returns null or false, or it throws InvalidOperationException,
 * depending on the method. ChangeProfile and RevertProfile share _previousProfileCode, so each
 * change must be reverted before the next change is made. Saves go through one static lock, and
 * measurement-provider counts are cached per profile under a separate per-instance lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.IoC;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Collections;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

using static Core.Sys.XactDocHelpers.XactDocHelpers;
using Jalterel.Core.ResourceStrings;
using Core.Sys.Zip;
using static Ixrerio.Data.TranslationDictionaryDocHelper;
using Sketch.Busi.Data;

namespace Shared.Xm8Operations
{
    public class Xm8EstimateOperations : IXm8EstimateOperations
    {
        private readonly Xm8GeneralDataProvider _generalDataProvider;
        private readonly IXm8State _xm8State;
        /// <summary>
        /// Set only by ChangeProfile and read by RevertProfile. A second ChangeProfile before a
        /// revert overwrites it, and the first profile can no longer be restored.
        /// </summary>
        private string _previousProfileCode;
        /// <summary>
        /// Measurement providers whose code matches this, ignoring case, are left out of the counts
        /// in HasMeasurementProviders.
        /// </summary>
        private const string EagleViewProviderCode = "EagleView";
        /// <summary>
        /// Cached provider counts keyed by profile code, one map for roof lookups and one for
        /// property lookups. Entries are never removed, so a profile's first result stays for the
        /// life of this instance.
        /// </summary>
        private Dictionary<string, int> _roofProvidersCount = new Dictionary<string, int>();
        private Dictionary<string, int> _piProvidersCount = new Dictionary<string, int>();
        /// <summary>
        /// Guards both count maps, because the async callbacks in HasMeasurementProviders write to
        /// them from other threads.
        /// </summary>
        private readonly object _providersCountLock = new object();
        /// <summary>
        /// Being static, this lock is shared by every instance, so saves from different instances
        /// also exclude each other.
        /// </summary>
        private static readonly object _updateLock = new object(); //Create a lock on the estimate in order to prevent the viewmodel from disappearing if the update fails and causes exceptions

        public Xm8EstimateOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
            _generalDataProvider = new Xm8GeneralDataProvider(xm8State);
        }

        public IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        public IGeneralDataProvider GetGeneralDataProvider()
        {
            return _generalDataProvider;
        }

        public Translator Translator
        {
            get { return _xm8State.Translator; }
        }

        /// <summary>
        /// The profile that was current before the switch is remembered so that RevertProfile can
        /// restore it. The failure reason from the state is discarded, and only the bool is
        /// returned.
        /// </summary>
        public bool ChangeProfile(string profileCode)
        {
            _previousProfileCode = _xm8State.ProfileCode;
            string reason;
            return _xm8State.ChangeProfile(profileCode, out reason);
        }

        public bool RevertProfile()
        {
            string reason;
            return _xm8State.ChangeProfile(_previousProfileCode, out reason);
        }

        /// <summary>
        /// Switches to the given profile to read its SpacesInProjNames setting, then switches back.
        /// The mask therefore reflects that profile, while the current profile is unchanged
        /// afterwards.
        /// </summary>
        public string GetMaskForProfile(string profile)
        {
            ChangeProfile(profile);
            var includeSpaces = _xm8State.IsAvailable(AvailableEnum.SpacesInProjNames);
            var projCodeMask = ProjectUtils.GetProjCodeMask(false, includeSpaces);
            RevertProfile();
            return projCodeMask;
        }

        /// <summary>
        /// Asks EstData.FindEstName for a unique name and keeps everything after its sixth
        /// character as the suffix. It then prefixes the local date. For profiles "2T" and "CP",
        /// the form is year % 100, then "-", then month and day with two digits each (month 3, day
        /// 7 gives "0307"). Other profiles use full year-month-day with dashes. The method throws
        /// if no unique name can be found.
        /// </summary>
        public string GenerateProjectCode(string profileCode)
        {
            bool rollOver;
            string displayName;
            if (!EstData.FindEstName(profileCode, string.Empty, _xm8State, false, out displayName, out rollOver))
            {
                throw new InvalidOperationException("Failed to generate new unique name for a new estimate.");
            }

            var now = DateTime.Now;
            // Take only the suffix of the returned name and put it into the standard format
            var suffix = displayName.Substring(6, displayName.Length - 6);
            if (profileCode == "2T" || profileCode == "CP")
            {
                return $"{now.Year % 100}-{now.Month:d2}{now.Day:d2}-{suffix}";
            }
            return $"{now.Year}-{now.Month:d2}-{now.Day:d2}-{suffix}";
        }

        public bool ProjectExists(string profileCode, string projectCode)
        {
            return _xm8State.Xm8Tables.Estimate.Exists(profileCode, projectCode);
        }

        /// <summary>
        /// Looks up by project ID only. The record is discarded, and only whether it was found is
        /// returned.
        /// </summary>
        public bool ProjectExists(string projectId)
        {
            EstimateRecord dummy;
            return _xm8State.Xm8Tables.Estimate.GetByProjectID(projectId, out dummy);
        }

        /// <summary>
        /// Fills estimate-level defaults first and then grouping defaults, each against the
        /// estimate's own state and data provider.
        /// </summary>
        public void FillEstimateDefaults(EstData estData)
        {
            EDPL.FillEstimateDefaults(estData.EstimateDoc.Info.ProjCode, estData.EstimateDoc, estData.Xm8State, estData.GetGeneralDataProvider());
            EstData.FillGroupingDefaultsIfNeeded(estData.Xm8State, estData.EstimateDoc);
        }

        public EstData CreateNewEstimate(string profileCode, string projectCode)
        {

            return EstData.CreateNewEst(profileCode, projectCode, string.Empty, _xm8State);
        }

        public bool SaveEstimate(EstData estData)
        {
            //Lock This
            var success = false;
            var lockTaken = false;

            try
            {
                // TryEnter does not wait: if another thread holds the lock, nothing is saved and
                // false is returned.
                lockTaken = Monitor.TryEnter(_updateLock); // Acquire the lock
            }
            finally
            {
                if (lockTaken) // if lock is acquired perform finally statement
                {
                    Monitor.Exit(_updateLock); //Release the lock on the estimate
                    success = SaveEstimateInternal(estData);
                }
            }

            return success;
        }

        /// <summary>
        /// Marks the estimate changed and stores its related info before writing the work estimate,
        /// so the save sees both. The failure reason from SaveWorkEstimate is dropped.
        /// </summary>
        private bool SaveEstimateInternal(EstData estData)
        {
            lock (_updateLock)
            {
                var reason = string.Empty;

                ((EstDataBase)estData).Changed = true;
                estData.SavbrimeRelInfo();
                return XfrUtils.SaveWorkEstimate(_xm8State, estData.EstimateDoc, ref reason);
            }
        }

        /// <summary>
        /// Checks that the estimate exists first, so a missing estimate gives null and false
        /// without building an EstData. A fresh EstData supplies the document that GetRecordEx
        /// fills.
        /// </summary>
        public bool GetEstimateRecordEx(string profileCode, string projectCode, out EstimateRecordEx recordEx)
        {
            if (!_xm8State.Xm8Tables.Estimate.Exists(profileCode, projectCode))
            {
                recordEx = null;
                return false;
            }

            var estData = new EstData(_xm8State);
            return _xm8State.Xm8Tables.Estimate.GetRecordEx(_xm8State, estData.EstimateDoc, profileCode, projectCode, out recordEx);
        }

        /// <summary>
        /// Returns null if the estimate is missing or its document fails to load, with the reason
        /// set. After a load, it applies the placeholder-coverage and type-of-loss fixes and then
        /// sets the currency.
        /// </summary>
        public EstData LoadEstDataFromTable(string profileCode, string projectCode, out string reason)
        {
            reason = string.Empty;
            var tables = _xm8State.Xm8Tables.Estimate;
            if (!tables.Exists(profileCode, projectCode))
            {
                reason = Res.RS.ERROR_LOADING_ESTIMATE;
                return null;
            }

            var estData = new EstData(_xm8State);
            if (!tables.SelectDoc(profileCode, projectCode, estData.EstimateDoc, true, out reason))
            {
                return null;
            }

            Util.FixXAUtil.FixPlaceHolderCoverageIfNeeded(_xm8State, estData); 
            Util.FixXAUtil.FixTypeOfLossTranslationsIfNeeded(estData);

            // The checkpoint price list is tried first. The main price list is used only when the
            // currency is still 0 afterwards, so a currency found from the checkpoint is never
            // overwritten.
            if (!String.IsNullOrEmpty(estData.ChkPntPLCode))
            {
                SetCurrencyID(estData, estData.ChkPntPLKeyObj);
            }

            if (estData.EstimateDoc.Info.Currency == 0 && !String.IsNullOrEmpty(estData.PLCode))
            {
                SetCurrencyID(estData, estData.PLKeyObj);
            }

            return estData;
        }

        /// <summary>
        /// Unlike LoadEstDataFromTable, this throws InvalidOperationException on a missing project
        /// or failed read instead of returning null.
        /// </summary>
        public byte[] LoadEstBytesFromTable(string profileCode, string projectCode)
        {
            var tables = _xm8State.Xm8Tables.Estimate;
            if (!tables.Exists(profileCode, projectCode))
            {
                throw new InvalidOperationException("No such project exists.");
            }

            string reason;

            byte[] bytes;
            if (!tables.SelectDocBytes(profileCode, projectCode, null, out bytes, out reason))
            {
                throw new InvalidOperationException("Couldn't load project bytes - " + reason);
            }
            return bytes;
        }

        /// <summary>
        /// Takes the currency from the price list item when it can be found and returns true. If
        /// the key is set but no item is found, an existing non-zero currency is kept and false is
        /// returned. In every other case, the currency is reset to 0 and false is returned.
        /// </summary>
        private static bool SetCurrencyID(EstData estData, PriceListKeyObject plKeyObj)
        {
            if (estData == null)
            {
                return false;
            }

            ProjInfoDoc infoDoc = estData.EstimateDoc.Info;

            if (plKeyObj.IsNullOrEmpty() == false)
            {
                // A missing item or a null result from GetItem becomes -1, which marks "not found"
                // here.
                var projId = plKeyObj.GetItem()?.CurrencyID ?? -1;

                if (projId != -1)
                {
                    infoDoc.Currency = projId;
                    return true;
                }
                else if (infoDoc.Currency != 0)
                {
                    //PL Document not found on Device. Nothing Todo!
                    return false;
                }
            }

            infoDoc.Currency = 0; // Set default currency id if pl is not available!
            return false;
        }

        public string GetXactnetAddress()
        {
            bool blockIfDirty;
            return IniFileRecord.GetXactNetAddress(_xm8State.CoreTables, out blockIfDirty);
        }

        public bool HasCustomForms(Platform platform)
        {
            // Counts at most one matching form for the current profile, which is enough to answer
            // whether any exist.
            return _xm8State.Xm8Tables.CustomForms.Count(_xm8State.ProfileCode, null, null, null, null, 1) > 0;
        }

        public bool IsAvailable(AvailableEnum available)
        {
            return _xm8State.IsAvailable(available);
        }

        /// <summary>
        /// Throws instead of returning null when the record is missing, so callers can rely on a
        /// non-null result.
        /// </summary>
        public EstimateRecord GetEstimateRecord(string profileCode, string projectCode)
        {
            EstimateRecord estRec;
            if (!_xm8State.Xm8Tables.Estimate.Get(profileCode, projectCode, out estRec))
            {
                throw new InvalidOperationException("Project does not exist in the database.");
            }

            return estRec;
        }

        public EstimateRecord GetEstimateRecord(string projectGUID)
        {
            EstimateRecord estRec;
            if (!_xm8State.Xm8Tables.Estimate.GetByProjectID(projectGUID, out estRec))
            {
                throw new InvalidOperationException("Project does not exist in the database.");
            }

            return estRec;
        }

        /// <summary>
        /// Does nothing only when both values are absent: checkedOutBy is blank and the sync time
        /// is null or empty. Otherwise, each supplied value is written and an absent one leaves its
        /// field unchanged. GetEstimateRecord throws if the estimate does not exist.
        /// </summary>
        public void UpdateEstimateRecord(string profileCode, string projectCode, string checkedOutBy, XWDateTime lastDateTimeSynced)
        {
            if (String.IsNullOrWhiteSpace(checkedOutBy))
            {
                if (lastDateTimeSynced == null || lastDateTimeSynced.IsEmpty)
                {
                    return;
                }
            }

            var record = GetEstimateRecord(profileCode, projectCode);
            if (record != null)
            {
                if (!String.IsNullOrWhiteSpace(checkedOutBy))
                {
                    record.CheckedOutBy = checkedOutBy;
                }

                if (lastDateTimeSynced != null
                    && !lastDateTimeSynced.IsEmpty)
                {
                    record.LastTimeSynced = lastDateTimeSynced;
                }

                _xm8State.Xm8Tables.Estimate.UpdateRec(profileCode, projectCode, record);
            }
        }

        /// <summary>
        /// GetEstimateRecord throws on a missing record, so this does not return null for an
        /// unknown project.
        /// </summary>
        public string GetProjectIDFromProjectCode(string profileCode, string projectCode)
        {
            var estRec = GetEstimateRecord(profileCode, projectCode);
            return estRec?.ProjectID;
        }
        
        public void GetProfileAndProjectCodes(string projectGUID, out string profileCode, out string projectCode)
        {
            var estRec = GetEstimateRecord(projectGUID);
            profileCode = estRec.Profile;
            projectCode = estRec.Name;
        }

        public List<DateIdent> GetAvailableDateIdents(bool isAssignment)
        {
            return DateTypesRetriever.GetDates(isAssignment, _xm8State);
        }

        /// <summary>
        /// Drops contacts of type None, LossContact and VictimContact from the layout's list.
        /// </summary>
        public List<ContactIdent> GetContactIdentities(EstData estData)
        {
            return ContactLayout.GetContacts(estData).Where(contact => contact.Type != AdminContactType.None
                    && contact.Type != AdminContactType.LossContact
                    && contact.Type != AdminContactType.VictimContact).ToList();
        }

        /// <summary>
        /// Takes the best-matching opening statement for this instance, the user and the profile.
        /// It returns an empty string when nothing matches or the data cannot be converted to a
        /// record.
        /// </summary>
        public string GetModelOpeningStatementText(string profileCode, string name)
        {
            ModelOpeningStatementData data = null;
            var filter = new ModelOpeningStatementFilter(_xm8State.Instance, _xm8State.UserRecord.Xid, true, profileCode, false, name);

            if (_xm8State.Xm8Tables.ModelOpeningStatement.GetBestMatch(filter, out data))
            {
                string reason;
                ModelOpeningStatementRecord record = new ModelOpeningStatementRecord();
                if (record.FromData(data, out reason))
                {
                    return record.Text;
                }
            }

            return string.Empty;

        }

        public IModelOpeningStatement GetModelStatements()
        {
            return _xm8State.Xm8Tables.ModelOpeningStatement;
        }

        public ICompanyHeader GetCompanyHeader()
        {
            return _xm8State.Xm8Tables.CompanyHeader;
        }

        /// <summary>
        /// The record is fetched first to find the project's GUID, and it throws if the estimate is
        /// missing. The project's files are removed before the table row is deleted.
        /// </summary>
        public bool DeleteEstimateFromDB(string profileCode, string projectCode)
        {
            var et = _xm8State.Xm8Tables.Estimate;
            var estRec = GetEstimateRecord(profileCode, projectCode);
            var project = new ProjectListItem(estRec);
            EstDataUtil.RemoveFullProjectPath(project.ProjectGuid);
            return et.Delete(profileCode, projectCode);
        }

        public void SetBrokenLockProjectStatus(string profileCode, string projectCode)
        {
            ProjectStatusModel.SetBrokenLockProjectStatusIfNeeded(_xm8State, profileCode, projectCode);
        }

        public void SetClosedProjectStatus(string profileCode, string projectCode)
        {
            ProjectStatusModel.SetClosedProjectStatus(_xm8State, profileCode, projectCode);
        }

        public bool IsNotFoundOrLockBroken(string projectID)
        {
            EstimateRecord rec;
            // True when no record has this ID, as well as when the record's status is LockBroken.
            return (!_xm8State.Xm8Tables.Estimate.GetByProjectID(projectID, out rec)) || rec.ProjectStatus == ProjectStatus.LockBroken;
        }

        /// <summary>
        /// Loads the given bytes into a fresh EstData document and writes that document over the
        /// stored one with the same project ID.
        /// </summary>
        public void SyncProjectDoc(byte[] projectEstData, string projectID)
        {
            var et = _xm8State.Xm8Tables.Estimate;
            var estData = new EstData(_xm8State);

            if (estData != null)
            {
                estData.EstimateDoc.Load(projectEstData, true);
                et.UpdateDocByProjectID(_xm8State, projectID, estData.EstimateDoc);
            }
        }

        public List<GlobalProfileDataSelectionItem> GetGlobalProfileDataSelectionItemsByType(GlobalProfileDataTypeEnum type)
        {
            return _xm8State.Xm8Tables.GlobalProfileData.GetSelectionItems(new GlobalProfileDataType(type));
        }

        /// <summary>
        /// Blocks until the async lookup's callback completes the task. It returns an empty map
        /// when no bytes come back, and also when the bytes do not parse as a document, because the
        /// map is replaced only on success.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetScopeTypeItems()
        {
            var returnedBytes = GetScopeTypeItemsAsync().Result;
            Dictionary<string, Dictionary<string, string>> dict =  new Dictionary<string, Dictionary<string, string>>();
            if (returnedBytes == null) return dict;
            returnedBytes.ToXDocument().OnSuccess(myDocument => dict =  GetTranslationDictionaryOnDoc(myDocument));
            return dict;
        }
 
        /// <summary>
        /// Adapts the callback-based GetAsync to a Task. The task completes only when the callback
        /// runs, so GetScopeTypeItems waits until then.
        /// </summary>
        private Task<byte[]> GetScopeTypeItemsAsync()
        {
            var tsc = new TaskCompletionSource<byte[]>();
            _xm8State.Xm8Tables.GlobalProfileData.GetAsync(new GlobalProfileDataType(GlobalProfileDataTypeEnum.PROJSCOPETYPE), returnedBytes =>
            {
                tsc.SetResult(returnedBytes);
            });
            return tsc.Task;
        }

        /// <summary>
        /// The profile, company type, region, instance type and platform used for the query are
        /// logged first, so the debug log shows why a given set of forms came back.
        /// </summary>
        public List<CustomFormSelectionItem> GetCustomFormSelectionItems(Platform platform)
        {

            var tables = _xm8State.Xm8Tables.CustomForms;
            var region = ApplicationRegion.GetApplicationRegion();
            LogDataUsedToGetAvailableForms(platform, region);
            return tables.GetSelectionItems(_xm8State.ProfileCode, _xm8State.CompanyType, region, _xm8State.InstanceType, platform);
        }

        private void LogDataUsedToGetAvailableForms(Platform platform, ApplicationRegionEnum region)
        {
            IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Debug, MessageSensitivity.CanBeLogged,
                "Getting Available Forms:" +
                "\nProfile Code: " + _xm8State.ProfileCode +
                "\nCompany Type: " + _xm8State.CompanyType +
                "\nregion: " + region +
                "\nInstance Type: " + _xm8State.InstanceType +
                "\nplatform: " + platform);
        }

        /// <summary>
        /// When no translator is available, the calc text is returned unchanged. The same applies
        /// to CalcFromDisplay.
        /// </summary>
        public string CalcToDisplay(string calc)
        {
            Translator xlat = Translator;
            return (xlat == null) ? calc : xlat.CalcToDisplay(calc);
        }

        public string CalcFromDisplay(string calc)
        {
            Translator xlat = Translator;
            return (xlat == null) ? calc : xlat.CalcFromDisplay(calc);
        }

        /// <summary>
        /// With no callback, the method returns at once. A cached count for the profile answers
        /// without a lookup, with separate caches for property and roof lookups. Otherwise, the
        /// providers are read from a copy of the state switched to that profile, so the current
        /// profile is untouched. A failed switch reports false and caches nothing. For example,
        /// codes "EagleView" and "X" count as 1, which gives true.
        /// </summary>
        public void HasMeasurementProviders(string profileCode, bool forProperty, Action<bool> onComplete)
        {
            if (onComplete == null)
            {
                return;
            }

            int cachedCount;
            bool cached;
            lock (_providersCountLock)
            {
                cached = forProperty
                    ? _piProvidersCount.TryGetValue(profileCode, out cachedCount)
                    : _roofProvidersCount.TryGetValue(profileCode, out cachedCount);
            }

            if (cached)
            {
                onComplete(cachedCount > 0);
                return;
            }

            _xm8State.ChangeProfileAsCopyAsync(profileCode, (stateCopy, reason) =>
            {
                if (!string.IsNullOrEmpty(reason))
                {
                    onComplete(false);
                    return;
                }

                stateCopy.GetRoofProviderCodesAsync(forProperty, false, (roofCodes, defaultProvider) =>
                {
                    var providersCount = roofCodes.Where(provider => !provider.ProviderCode.Equals(EagleViewProviderCode, StringComparison.OrdinalIgnoreCase)).Count();
                    // Overlapping lookups for the same profile each store their count; the last
                    // one stays.
                    lock (_providersCountLock)
                    {
                        if (forProperty)
                        {
                            _piProvidersCount[profileCode] = providersCount;
                        }
                        else
                        {
                            _roofProvidersCount[profileCode] = providersCount;
                        }
                    }

                    onComplete(providersCount > 0);
                });
            });
        }

        public bool IsResponseWriteLockFailure(ProjectResponse response)
        {
            return response.ErrorCode == ErrorCodes.WriteLockFailure;
        }
    }
}
