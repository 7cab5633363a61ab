/*
 * Gives callers synchronous access to data held by several asynchronous providers. It implements
 * IGeneralDataProvider by forwarding each call to one of the injected providers. Most methods
 * block on the returned task with Result or Wait, stalling the calling thread until the data
 * arrives. The callback-style methods instead attach a continuation that invokes the supplied
 * action once the task finishes. A few report-related members return fixed values without
 * consulting any provider.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.CoverageOptions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;
using Jalterel.Core.Project.Rules;
using ChecklistDoc = Jalterel.Core.Project.ChecklistDoc;
using SystemDoc = Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.Busi
{
    public partial class GeneralDataProvider : IGeneralDataProvider
    {
        /// <summary>
        /// Providers are stored as given; the constructor does not check for null, so a null
        /// provider only fails when a method that uses it is called.
        /// </summary>
        private readonly IGlobalDataProvider _globalDataProvider;
        private readonly IUserDataProvider _userDataProvider;
        private readonly ISolveLioDataProvider _solveLioDataProvider;
        private readonly IPricelistDataProvider _pricelistDataProvider;
        private readonly IProjectSettingsDataProvider _projectSettingsDataProvider;
        private readonly IApplicationDataProvider _applicationDataProvider;
        private readonly IReportTemplateDataProvider _reportTemplateDataProvider;

        public GeneralDataProvider(IGlobalDataProvider globalDataProvider, IUserDataProvider userDataProvider,
            ISolveLioDataProvider solveLioDataProvider, IPricelistDataProvider pricelistDataProvider,
            IProjectSettingsDataProvider projectSettingsDataProvider, IApplicationDataProvider applicationDataProvider,
            IReportTemplateDataProvider reportTemplateDataProvider)
        {
            _globalDataProvider = globalDataProvider;
            _userDataProvider = userDataProvider;
            _solveLioDataProvider = solveLioDataProvider;
            _pricelistDataProvider = pricelistDataProvider;
            _projectSettingsDataProvider = projectSettingsDataProvider;
            _applicationDataProvider = applicationDataProvider;
            _reportTemplateDataProvider = reportTemplateDataProvider;
        }

        public string JobNotSoldReason(string cultureCode, string profileCompanyCode, int reasonId)
        {
            // Like most members here, this waits synchronously on the provider's task. An
            // exception thrown by the task reaches the caller wrapped in an AggregateException.
            return _globalDataProvider.GetJobNotSoldReasonAsync(cultureCode, profileCompanyCode, reasonId).Result;
        }

        public string GetCultureCode()
        {
            return _globalDataProvider.GetCultureCodeAsync().Result;
        }

        public ITranslator GetTranslator()
        {
            return _globalDataProvider.GetTranslatorAsync().Result;
        }

        public ISignatureDoc GetSignatureDoc()
        {
            return _globalDataProvider.GetSignatureDocAsync().Result;
        }

        public IQrRulesDoc GetQrRulesDoc()
        {
            return _globalDataProvider.GetQrRulesDocAsync().Result;
        }

        public INfipSchedulesDoc GetNfipSchedulesDoc()
        {
            return _globalDataProvider.GetNfipSchedulesDocAsync().Result;
        }

        public void GetNfipSchedulesDocAsync(Action<INfipSchedulesDoc> oncomplete)
        {
            // The continuation runs on a thread-pool thread, so the callback must not assume the
            // UI thread. If the task faulted or was cancelled, the callback receives null.
            _globalDataProvider.GetNfipSchedulesDocAsync().ContinueWith((Task<INfipSchedulesDoc> t) =>
            {
                // Checking the status first avoids reading Result on a faulted or cancelled task,
                // which would throw inside the continuation instead of reaching the callback.
                oncomplete?.Invoke(t.Status == TaskStatus.RanToCompletion ? t.Result : null);
            });
        }

        public IPostalTimeZonesDoc GetPostalTimeZones()
        {
            return _globalDataProvider.GetPostalTimeZonesAsync().Result;
        }

        public string GetUserRecordName(IProjInfoDoc projectInfoDoc)
        {
            return _userDataProvider.GetUserRecordNameAsync(projectInfoDoc).Result;
        }

        public string GetUserCode()
        {
            return _userDataProvider.GetUserCodeAsync().Result;
        }

        public string GetUserRecordUserName()
        {
            return _userDataProvider.GetUserRecordUserNameAsync().Result;
        }

        public string GetUserRecordUserId()
        {
            return _userDataProvider.GetUserRecordUserIdAsync().Result;
        }

        public string GetUserRecordLoginXid()
        {
            return _userDataProvider.GetUserRecordLoginXidAsync().Result;
        }

        public bool ExcludeLaborMinimumsInFilter()
        {
            return _userDataProvider.ExcludeLaborMinimumsInFilterAsync().Result;
        }

        public void GetPCADocAsync(string type, string code, Action<SystemDoc.IMultLangTextDoc> onComplete)
        {
            _solveLioDataProvider.GetPCADocAsync(type, code).ContinueWith((Task<SystemDoc.IMultLangTextDoc> t) =>
            {
                // The status is not checked here, so if the provider task faults, reading Result
                // throws inside the continuation and onComplete is not called. The callback may
                // run on a different thread from the caller.
                onComplete?.Invoke(t.Result);
            });
        }

        public void GetPCADocAsync(IEstimateDoc estimateDoc, string policyType, Action<string> onComplete)
        {
            // Same continuation pattern: a faulted task means onComplete is not called.
            _solveLioDataProvider.GetPCADocAsync(estimateDoc, policyType).ContinueWith((Task<string> t) =>
            {
                onComplete?.Invoke(t.Result);
            });
        }

        public void GetEBRCBRecordAsync(IEstimateDoc estimateDoc, string policyType, Action<IPCALinkRecord> onComplete)
        {
            // Same continuation pattern: a faulted task means onComplete is not called.
            _solveLioDataProvider.GetEBRCBRecordAsync(estimateDoc, policyType).ContinueWith((Task<IPCALinkRecord> t) =>
            {
                onComplete?.Invoke(t.Result);
            });
        }

        public string GetPolicyTypeDisplayCode(string englishCode)
        {
            return _solveLioDataProvider.GetPolicyTypeDisplayCodeAsync(englishCode).Result;
        }

        public bool GetPriceListDoc(PLKey plKey, out IPLDoc doc, out string reason)
        {
            // Unwraps the Failable result. The document and the error text are both copied out
            // whatever the outcome, and IsValid becomes the return value, so callers should test
            // it before using doc.
            Failable<IPLDoc> result = _pricelistDataProvider.GetPriceListDocAsync(plKey).Result;
            doc = result.Value;
            reason = result.Error;
            return result.IsValid;
        }

        public bool GetPriceListItemGraphic(string gr, out byte[] bytes)
        {
            // Only the bytes are passed out; the Failable's error text is not returned to the
            // caller.
            Failable<byte[]> result = _pricelistDataProvider.GetPriceListItemGraphicAsync(gr).Result;
            bytes = result.Value;
            return result.IsValid;
        }

        public string GetPLDesc(PLKey plKey)
        {
            // Blocks like the others, even though the provider method has no Async suffix.
            return _pricelistDataProvider.GetPricelistDescription(plKey).Result;
        }

        public IDiscountedItems GetDiscountedItems()
        {
            return _projectSettingsDataProvider.GetDiscountedItemsAsync().Result;
        }

        public string GetProfileName(string profileCode)
        {
            return _projectSettingsDataProvider.GetProfileNameAsync(profileCode).Result;
        }

        public string GetProfileCode()
        {
            return _projectSettingsDataProvider.GetProfileCodeAsync().Result;
        }

        public ICoverageOptionsDoc GetCoverageOptionsDoc(Action<bool> onComplete)
        {
            // Fetches synchronously and returns the Value held in the provider's Failable result.
            return _projectSettingsDataProvider.GetCoverageOptionsDocAsync().Result.Value;
        }

        public bool IsAvailable(AvailableEnum avail)
        {
            return _projectSettingsDataProvider.IsAvailableAsync(avail).Result;
        }

        public void IsAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
        {
            // Same continuation pattern: a faulted task means OnComplete is not called.
            _projectSettingsDataProvider.IsAvailableAsync(avail).ContinueWith((Task<bool> t) =>
            {
                OnComplete?.Invoke(t.Result);
            });
        }

        public ICashSettlementRatesDoc GetMideViaRates()
        {
            return _projectSettingsDataProvider.GetMideViaRatesAsync().Result;
        }

        public IList<Tag> GetTags()
        {
            return _projectSettingsDataProvider.GetTagsAsync().Result;
        }

        public IProjectDefaultsDoc GetProjectDefaultsDoc()
        {
            return _projectSettingsDataProvider.GetProjectDefaultsDocAsync().Result;
        }

        public ChecklistDoc.IUnderwritingChecklistDoc GetUnderwritingChecklistDoc(ProjectType projType)
        {
            return _projectSettingsDataProvider.GetUnderwritingChecklistDocAsync(projType).Result;
        }

        public void GetUnderwritingChecklistDocAsync(ProjectType projType,
            Action<ChecklistDoc.IUnderwritingChecklistDoc> OnComplete)
        {
            _projectSettingsDataProvider.GetUnderwritingChecklistDocAsync(projType)
                .ContinueWith((Task<ChecklistDoc.IUnderwritingChecklistDoc> t) =>
                {
                    // Same continuation pattern: a faulted task means OnComplete is not called.
                    OnComplete?.Invoke(t.Result);
                });
        }

        public ChecklistDoc.IUnderwritingChecklistDoc GetNewUnderwritingChecklistDoc()
        {
            // The provider method returns a document directly here rather than a task, so nothing
            // is waited on.
            return _projectSettingsDataProvider.GetNewUnderwritingChecklistDoc();
        }

        public string GetTranslatedProfileName(string profileName)
        {
            return _projectSettingsDataProvider.GetTranslatedProfileNameAsync(profileName).Result;
        }

        public string GetGenericMILText()
        {
            return _projectSettingsDataProvider.GetGenericMILTextAsync().Result;
        }

        public IReportTemplateDataProvider GetReportTemplateDataProvider()
        {
            // Hands out the injected report template provider itself, so every caller shares that
            // one instance.
            return _reportTemplateDataProvider;
        }

        public bool GetModifyPermanentReports()
        {
            // Fixed answers that do not consult any provider: no permanent report modification and
            // no report dumping.
            return false;
        }

        public bool GetDumpReports()
        {
            return false;
        }

        public bool GetReportMappedPDFBytes(string formName, out byte[] bytes)
        {
            // No mapped PDF is ever supplied; bytes is set to null because an out parameter must
            // be assigned before the method returns.
            bytes = null;
            return false;
        }

        public string ImageQuality
        {
            // The literal matches ImageQuality.SINGLE_COMPRESSION, so ImageQuality.CompressForPdf
            // returns false for this value.
            get { return "singleCompression"; }
        }

        public bool IsEldaVioBuildType()
        {
            return _applicationDataProvider.IsEldaVioBuildTypeAsync().Result;
        }

        public CompanyTypeEnum GetCompanyType()
        {
            return _applicationDataProvider.GetCompanyTypeAsync().Result;
        }

        public BuildProductEnum GetInstanceProduct()
        {
            return _applicationDataProvider.GetInstanceProductAsync().Result;
        }

        public BuildProductEnum GetBuildTypeProduct()
        {
            return _applicationDataProvider.GetBuildTypeProductAsync().Result;
        }

        public BuildOnlineEnum GetBuildType()
        {
            return _applicationDataProvider.GetBuildTypeAsync().Result;
        }

        public bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product)
        {
            return _applicationDataProvider.IsGaltavexCompanyTypeAsync(companyType, product).Result;
        }

        public bool GetIsXactContentsOnline()
        {
            return _applicationDataProvider.GetIsXactContentsOnlineAsync().Result;
        }

        public string GetApplicationVersion()
        {
            return _applicationDataProvider.GetApplicationVersionAsync().Result;
        }

        public string GetApplicationForDisplay()
        {
            return _applicationDataProvider.GetApplicationForDisplayAsync().Result;
        }

        public bool UseMetric()
        {
            return _applicationDataProvider.UseMetricAsync().Result;
        }

        public string GetProductForDisplay(bool abbreviated)
        {
            return _applicationDataProvider.GetProductForDisplayAsync(abbreviated).Result;
        }

        public string GetProductDataName()
        {
            return _applicationDataProvider.GetProductDataNameAsync().Result;
        }

        public void SetApplicationCollect(bool collect)
        {
            // Uses Wait because the provider call returns no value; it still blocks until the
            // setting has been applied.
            _applicationDataProvider.SetApplicationCollectAsync(collect).Wait();
        }

        public string GetJalterelPlatform()
        {
            return _applicationDataProvider.GetJalterelPlatformAsync().Result;
        }
    }
}
