using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core.Sys;
using Core.Sys.XactDocHelpers;
using Shared.Conversion;
using Shared.IoC;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using Shared.Util;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Xm8Operations
{
    public class Xm8EstimateOperations : IXm8EstimateOperations
    {
#if false
        // 063's Xm8GeneralDataProvider is not built yet (README); nothing built asks GetGeneralDataProvider.
        private readonly Xm8GeneralDataProvider _generalDataProvider;
#endif
        private readonly IXm8State _xm8State;
        private string _previousProfileCode;
        private readonly IMobileLogger _logger;
        private const string EagleViewProviderCode = "EagleView";
        private Dictionary<string, int> _roofProvidersCount = new Dictionary<string, int>();
        private Dictionary<string, int> _piProvidersCount = new Dictionary<string, int>();
        private readonly object _providersCountLock = new object();

        public Xm8EstimateOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
#if false
            _generalDataProvider = new Xm8GeneralDataProvider(xm8State);
#endif
            _logger = IoCContainer.Instance.Resolve<IMobileLogger>();
        }

        public IXm8State Xm8State => _xm8State;

#if false
        public Jalterel.Core.Project.Busi.IGeneralDataProvider GetGeneralDataProvider()
        {
            return _generalDataProvider;
        }
#endif

        public Core.Interface.ITables.Translator Translator => _xm8State.Translator;

        public bool ChangeProfile(string profileCode)
        {
            _previousProfileCode = _xm8State.ProfileCode;
            string reason;
            var success = _xm8State.ChangeProfile(profileCode, out reason);
            if (!string.IsNullOrEmpty(reason))
            {
                LogError(reason);
            }
            return success;
        }

        public bool RevertProfile()
        {
            string reason;
            var success = _xm8State.ChangeProfile(_previousProfileCode, out reason);
            if (!string.IsNullOrEmpty(reason))
            {
                LogError(reason);
            }
            return success;
        }

        public string GetMaskForProfile(string profile)
        {
            ChangeProfile(profile);
            var individualClaim = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Exp_IndividualClaim);
            var projCodeMask = ProjectUtils.GetProjCodeMask(false, individualClaim);
            RevertProfile();
            return projCodeMask;
        }

        public string GenerateProjectCode(string profileCode)
        {
            bool isPersonalAssignment;
            string wipName;
            var result = EstData.FindEstName(profileCode, string.Empty, _xm8State, false, out wipName,
                out isPersonalAssignment);
            if (!result)
            {
                throw new System.InvalidOperationException("Failed to generate new unique name for a new estimate.");
            }

            var now = System.DateTime.Now;
            var relevant = wipName.Substring(6, wipName.Length - 6);
            if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Exp_IndividualClaim))
            {
                return $"{now.Year%100}-{now.Month.ToString("d2")}{now.Day.ToString("d2")}-{relevant}";
            }
            else
            {
                return $"{now.Year}-{now.Month.ToString("d2")}-{now.Day.ToString("d2")}-{relevant}";
            }
        }

        public bool ProjectExists(string profileCode, string projectCode)
        {
            return _xm8State.Xm8Tables.Estimate.Exists(profileCode, projectCode);
        }

        public bool ProjectExists(EstimatePrimaryKey estKey)
        {
            return _xm8State.Xm8Tables.Estimate.Exists(estKey);
        }

        public void FillEstimateDefaults(EstData estData)
        {
            EDPL.FillEstimateDefaults(estData.EstimateDoc.Info.ProjCode, estData.EstimateDoc, estData.Xm8State);
            Ixrerio.Busi.EstimateData.EstData.FillGroupingDefaultsIfNeeded(estData.EstimateDoc);
        }

        public EstData CreateNewEstimate(string profileCode, string projectCode)
        {
            return EstData.CreateNewEst(profileCode, projectCode, string.Empty, _xm8State);
        }

        protected virtual bool SaveWorkEstimate(EstData estData, ref string reason)
        {
            estData.Changed = true;
            estData.SavbrimeRelInfo(false);
            return XfrUtils.SaveWorkEstimate(_xm8State, estData.EstimateDoc, null, null, ref reason);
        }

        protected virtual string GetIdentifierFromEstData(EstData estData)
        {
            return estData.ToKey().ProjectID;
        }

        private static readonly ConcurrentDictionary<string, object> _saveEstimateLocks =
            new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Thread-safe method to save Estimate to database and network via transfer manager.<para/>
        /// 
        /// Returns false if save is already running on another thread or save fails within SaveWorkEstimate.
        /// </summary>
        /// <returns>false if another thread is running SaveEstimate or if SaveWorkEstimate fails</returns>
        public bool SaveEstimate(EstData estData)
        {
            var sharedLock = _saveEstimateLocks.GetOrAdd(GetIdentifierFromEstData(estData), key => new object());
            if (Monitor.TryEnter(sharedLock))
            {
                try
                {
                    var error = string.Empty;
                    var saveEstimateResult = SaveWorkEstimate(estData, ref error);

                    if (!string.IsNullOrEmpty(error))
                    {
                        LogError(error);
                    }
                    return saveEstimateResult;
                }
                finally
                {
                    Monitor.Exit(sharedLock);
                }
            }
            return false;
        }

        public bool GetEstimateRecordEx(EstimatePrimaryKey estKey, out EstimateRecordEx recordEx)
        {
            if (!_xm8State.Xm8Tables.Estimate.Exists(estKey))
            {
                recordEx = null;
                return false;
            }

            var estData = new EstData(_xm8State);
            return _xm8State.Xm8Tables.Estimate.GetRecordEx(_xm8State, estData.EstimateDoc, estKey, out recordEx);
        }

        public EstData LoadEstDataFromTable(EstimatePrimaryKey estKey, out string reason)
        {
            var estimateTable = _xm8State.Xm8Tables.Estimate;
            reason = string.Empty;
            if (!estimateTable.Exists(estKey))
            {
                reason = RS.ERROR_LOADING_ESTIMATE;
                return null;
            }

            var estData = new EstData(_xm8State);
            if (!estimateTable.SelectDoc(estKey, estData.EstimateDoc, true, out reason))
            {
                return null;
            }

            //Convert Estimates if needed
            EstimateConversion.ConvertProjectIfNeeded(_xm8State, estData);
            FixXAUtil.FixTypeOfLossTranslationsIfNeeded(estData);

            if (!string.IsNullOrEmpty(estData.ChkPntPLCode))
            {
                SetCurrencyID(estData, estData.ChkPntPLKeyObj);
            }

            // NOTE: This only sets for legacy estimates that don't have a currency. Otherwise, currency is already set.
            if (estData.EstimateDoc.Info.Currency == 0 && !string.IsNullOrEmpty(estData.PLCode))
            {
                SetCurrencyID(estData, estData.PLKeyObj);
            }

            return estData;
        }

        public byte[] LoadEstBytesFromTable(EstimatePrimaryKey estKey)
        {
            var estimateTable = _xm8State.Xm8Tables.Estimate;
            if (!estimateTable.Exists(estKey))
            {
                throw new System.InvalidOperationException("No such project exists.");
            }

            byte[] data;
            var reason = string.Empty;
            var success = estimateTable.SelectDocBytes(estKey, out data, out reason);

            if (!success)
            {
                throw new System.InvalidOperationException("Couldn't load project bytes - " + reason);
            }

            return data;
        }

        private static bool SetCurrencyID(EstData estData, PriceListKeyObject plKeyObj)
        {
            if (estData == null)
            {
                return false;
            }
            var info = estData.EstimateDoc.Info;

            if (!plKeyObj.IsNullOrEmpty())
            {
                var priceListSelection = plKeyObj.GetItem();
                var currencyID = priceListSelection?.CurrencyID ?? -1;
                if (currencyID != -1)
                {
                    info.Currency = currencyID;
                    return true;
                }
                if (info.Currency != 0)// if the project already has a currency set it should not be changed
                {
                    return false;
                }
            }
            info.Currency = 0;
            return false;
        }

        public string GetXactnetAddress()
        {
            bool existed;
            return Core.Interface.ITables.IniFileRecord.GetXactNetAddress(_xm8State.CoreTables, out existed);
        }

        public bool HasForms(Jalterel.Core.Project.Platform platform)
        {
            if (_xm8State.Xm8Tables.CustomForms.Count(_xm8State.ProfileCode, null, null, null, null, 1) > 0)
            {
                return true;
            }
                
            return IoCContainer.Instance.Resolve<IFormTemplateLoader>().HasSelectionItems(_xm8State.ProfileCode);
        }

        public bool IsAvailable(Jalterel.Core.Project.AvailableEnum available)
        {
            // The state takes Core.Interface.ITables' AvailableEnum, numbered otherwise: the member of the same name
            // (a name that enum does not hold is not available).
            Core.Interface.ITables.AvailableEnum avail;
            return System.Enum.TryParse(available.ToString(), out avail) && _xm8State.IsAvailable(avail);
        }

        public EstimateKeyPlus GetEstKeyPlus(EstimatePrimaryKey estKey)
        {
            if (estKey is EstimateKeyPlus)
            {
                return estKey as EstimateKeyPlus;
            }
            EstimateRecord record;
            if (!_xm8State.Xm8Tables.Estimate.Get(estKey, out record))
            {
                return null;
            }
            return new EstimateKeyPlus(estKey.Instance, record.Profile, record.Name, record.ProjectID);
        }

        public EstimateRecord GetEstimateRecord(EstimatePrimaryKey estKey)
        {
            EstimateRecord record;
            if (!_xm8State.Xm8Tables.Estimate.Get(estKey, out record))
            {
                throw new System.InvalidOperationException("Project does not exist in the database.");
            }
            return record;
        }

        public void UpdateEstimateRecord(EstimatePrimaryKey estKey, string checkedOutBy = null,
            XWDateTime lastDateTimeSynced = null)
        {
            bool hasValidUpdates = !string.IsNullOrWhiteSpace(checkedOutBy) || lastDateTimeSynced != null && !lastDateTimeSynced.IsEmpty;
            if (!hasValidUpdates)
            {
                return;
            }
            var estimateRecord = GetEstimateRecord(estKey);
            if (estimateRecord != null)
            {
                if (!string.IsNullOrWhiteSpace(checkedOutBy))
                {
                    estimateRecord.CheckedOutBy = checkedOutBy;
                }
                if (lastDateTimeSynced != null && !lastDateTimeSynced.IsEmpty)
                {
                    estimateRecord.LastTimeSynced = lastDateTimeSynced;
                }
                _xm8State.Xm8Tables.Estimate.UpdateRec(estKey, estimateRecord);
            }
        }

        public EstimatePrimaryKey GetEstKey(string profileCode, string projectCode)
        {
            var result = _xm8State.GetEstKey(profileCode, projectCode);
            if (result == null)
            {
                throw new System.InvalidOperationException("Project does not exist in the database.");
            }
            return result;
        }

        public EstimatePrimaryKey GetEstKey(string projectGUID)
        {
            return new EstimatePrimaryKey(projectGUID, _xm8State.Instance);
        }

        // From 180's copy (the desktop's LocalProjectsPresenter and SyncBeforeUninstallModel ask it); throws as
        // GetEstimateRecord does when the project is not in the database.
        public void GetProfileAndProjectCodes(string projectGUID, out string profileCode, out string projectCode)
        {
            var estRec = GetEstimateRecord(GetEstKey(projectGUID));
            profileCode = estRec.Profile;
            projectCode = estRec.Name;
        }

        public List<DateIdent> GetAvailableDateIdents(bool isAssignment)
        {
            return DateTypesRetriever.GetDates(isAssignment, _xm8State);
        }

        public List<ContactIdent> GetContactIdentities(EstData estData)
        {
            return ContactLayout.GetContacts(estData).Where(contact => contact.Type != AdminContactType.None && contact.Type != AdminContactType.Owner && contact.Type != AdminContactType.Other).ToList();
        }

        public string GetModelOpeningStatementText(string profileCode, string name)
        {
            // The statement table here is keyed by profile and name and hands out the record itself (no stored data
            // class to decode, no best match over user and shared rows).
            ModelOpeningStatementRecord record;
            if (_xm8State.Xm8Tables.ModelOpeningStatement.Get(profileCode, name, out record) && record != null)
            {
                return record.Text;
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

        public bool DeleteEstimateFromDB(EstimatePrimaryKey estKey)
        {
            var estimateTable = _xm8State.Xm8Tables.Estimate;
            var item = new ProjectListItem(GetEstimateRecord(estKey));
            EstDataUtil.RemoveFullProjectPath(item.ProjectGuid);
            return estimateTable.Delete(_xm8State, estKey);
        }

        public void SetBrokenLockProjectStatus(EstimatePrimaryKey estKey)
        {
            ProjectStatusModel.SetBrokenLockProjectStatusAndUpdateDatabaseTable(_xm8State, estKey);
        }

        public void SetProjectNotFoundProjectStatus(EstimatePrimaryKey estKey)
        {
            ProjectStatusModel.SetProjectNotFoundProjectStatusAndUpdateDatabaseTable(_xm8State, estKey);
        }

        public void SetReassignedProjectStatus(EstimatePrimaryKey estKey)
        {
            ProjectStatusModel.SetReassignedProjectStatusAndUpdateDatabaseTable(_xm8State, estKey);
        }

        public void SetClosedProjectStatus(EstimatePrimaryKey estKey)
        {
            ProjectStatusModel.SetClosedProjectStatus(_xm8State, estKey);
        }

        public bool HasOwnershipChanged(EstimatePrimaryKey estKey)
        {
            EstimateRecord record;
            return !_xm8State.Xm8Tables.Estimate.Get(estKey, out record)
                || ProjectStatusModel.HasOwnershipChanged(record.ProjectStatus);
        }

        public void SyncProjectDoc(byte[] projectEstData, EstimatePrimaryKey estKey)
        {
            var estimateTable = _xm8State.Xm8Tables.Estimate;
            var data = new EstData(_xm8State);

            if (data != null)
            {
                data.EstimateDoc.Load(projectEstData, true);
                EstimateConversion.ConvertProjectIfNeeded(_xm8State, data);
                estimateTable.UpdateDocByProjectID(_xm8State, estKey, data.EstimateDoc);
            }
        }

        public List<GlobalProfileDataSelectionItem> GetGlobalProfileDataSelectionItemsByType(GlobalProfileDataTypeEnum type)
        {
            return _xm8State.Xm8Tables.GlobalProfileData.GetSelectionItems(new GlobalProfileDataType(type));
        }

        public Dictionary<string, Dictionary<string, string>> GetScopeTypeItems()
        {
            var scopeTypeBytes = GetScopeTypeItemsAsync().Result;
            var dict = new Dictionary<string, Dictionary<string, string>>();
            if (scopeTypeBytes == null)
                return dict;

            scopeTypeBytes.ToXDocument().OnSuccess((myDocument) => { dict = TranslationDictionaryDocHelper.GetTranslationDictionaryOnDoc(myDocument); });
            return dict;
        }

        private System.Threading.Tasks.Task<byte[]> GetScopeTypeItemsAsync()
        {
            var tsc = new System.Threading.Tasks.TaskCompletionSource<byte[]>();

            _xm8State.Xm8Tables.GlobalProfileData.GetAsync(new GlobalProfileDataType(GlobalProfileDataTypeEnum.TrnPCodeTranslations), returnedBytes => tsc.SetResult(returnedBytes));

            return tsc.Task;
        }

        // The custom form table hands its rows out as CustomFormSelectionItem (the same three fields).
        public List<Ixrerio.Interface.ITables.FormSelectionItem> GetFormSelectionItems(Jalterel.Core.Project.Platform platform)
        {
            var formTable = _xm8State.Xm8Tables.CustomForms;
            // The form table takes Jalterel.Core.Project's and Core.Sys's enums, numbered as Core.Data's.
            var region = (Jalterel.Core.Project.ApplicationRegionEnum)Core.Data.ApplicationRegion.GetApplicationRegion();
            LogDataUsedToGetAvailableForms(platform, region);
            return formTable.GetSelectionItems(_xm8State.ProfileCode, (Jalterel.Core.Project.CompanyTypeEnum)_xm8State.CompanyType, region, (Core.Sys.InstanceType)_xm8State.InstanceType, platform)
                .Select(item => new Ixrerio.Interface.ITables.FormSelectionItem { Name = item.Name, Description = item.Description, LastModified = item.LastModified }).ToList();
        }

        // From 180's copy: the custom forms the table offers (IXm8EstimateOperations; CustomForms.Shared's AddFormsModel).
        public List<CustomFormSelectionItem> GetCustomFormSelectionItems(Jalterel.Core.Project.Platform platform)
        {
            var tables = _xm8State.Xm8Tables.CustomForms;
            // The form table takes Jalterel.Core.Project's and Core.Sys's enums, numbered as Core.Data's.
            var region = (Jalterel.Core.Project.ApplicationRegionEnum)Core.Data.ApplicationRegion.GetApplicationRegion();
            LogDataUsedToGetAvailableForms(platform, region);
            return tables.GetSelectionItems(_xm8State.ProfileCode, (Jalterel.Core.Project.CompanyTypeEnum)_xm8State.CompanyType, region, (Core.Sys.InstanceType)_xm8State.InstanceType, platform);
        }

        private void LogDataUsedToGetAvailableForms(Jalterel.Core.Project.Platform platform, Jalterel.Core.Project.ApplicationRegionEnum region)
        {
            IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Info, MessageSensitivity.None, "Getting Available Forms:\n" +
                "Profile Code: " + _xm8State.ProfileCode + "\n" +
                "Company Type: " + _xm8State.CompanyType + "\n" +
                "region: " + region + "\n" +
                "Instance Type: " + _xm8State.InstanceType + "\n" +
                "platform: " + platform);
        }

        public string CalcToDisplay(string calc)
        {
            var translator = Translator;
            return translator == null ? calc : translator.CalcToDisplay(calc);
        }

        public string CalcFromDisplay(string calc)
        {
            var translator = Translator;
            return translator == null ? calc : translator.CalcFromDisplay(calc);
        }

        public void HasMeasurementProviders(string profileCode, bool forProperty, System.Action<bool> onComplete)
        {
            if (onComplete == null)
            {
                return; //Nothing to do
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
                onComplete.Invoke(cachedCount > 0);
                return;
            }

            _xm8State.ChangeProfileAsCopyAsync(profileCode, (stateCopy, reason) =>
            {
                if (!string.IsNullOrEmpty(reason))
                {
                    LogError(reason);
                    onComplete.Invoke(false);
                    return;
                }
                stateCopy.GetRoofProviderCodesAsync(forProperty, (roofCodes, defaultProvider) =>
                {
                    var count = roofCodes.Where(provider => !provider.ProviderCode.Equals(EagleViewProviderCode, System.StringComparison.OrdinalIgnoreCase)).Count();
                    lock (_providersCountLock)
                    {
                        if (forProperty)
                        {
                            _piProvidersCount[profileCode] = count;
                        }
                        else
                        {
                            _roofProvidersCount[profileCode] = count;
                        }
                    }
                    onComplete.Invoke(count > 0);
                });
            });
        }

        #region ProjectDetail

        public bool IsResponseWriteLockFailure(ProjectResponse response)
        {
            const int projLockedErrorCode = 1300;
            return (int)response.ErrorCode == projLockedErrorCode;
        }
        #endregion ProjectDetail

        private void LogError(string message)
        {
            _logger.Log(MessageLevel.Error, MessageSensitivity.None, message);
        }
    }
}
