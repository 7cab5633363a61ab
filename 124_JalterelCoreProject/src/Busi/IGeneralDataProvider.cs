/*
 * Declares the single interface through which project code reads shared settings, user,
 * application, price list and checklist data, and reaches logging and temp-file helpers. Most
 * members return their result directly. Members that take an Action deliver their result later
 * through that callback instead. Methods with out parameters report success through their bool
 * return value.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.CoverageOptions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;
using ChecklistDoc = Jalterel.Core.Project.ChecklistDoc;
using SystemDoc = Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Interface to allow consumers access to general project data via a consolidated interface which the data is mocked for unit testing.
    /// This interface is comprised of many sub interfaces to keep this interface manageable.  
    /// Use it for common data that is shared among many different types of consumers.
    /// </summary>
    public interface IGeneralDataProvider
    {
        string GetUserRecordName(IProjInfoDoc projectInfoDoc);

        string GetUserCode();

        string GetUserRecordUserName();

        string GetUserRecordUserId();

        string GetUserRecordLoginXid();

        bool ExcludeLaborMinimumsInFilter();

        /// <summary>
        /// Callback overloads: the result arrives through the action, possibly on another thread,
        /// rather than as a return value, so the caller must not assume it is ready when the call
        /// returns.
        /// </summary>
        void GetPCADocAsync(string type, string code, System.Action<SystemDoc.IMultLangTextDoc> onComplete);
        void GetPCADocAsync(IEstimateDoc estimateDoc, string policyType, System.Action<string> onComplete);
        void GetEBRCBRecordAsync(IEstimateDoc estimateDoc, string policyType, System.Action<IPCALinkRecord> onComplete);

        string GetPolicyTypeDisplayCode(string englishCode);

        /// <summary>
        /// True when the price list document was obtained; reason carries the provider's error text
        /// for a failed lookup.
        /// </summary>
        bool GetPriceListDoc(PLKey plKey, out IPLDoc doc, out string reason);

        /// <summary>
        /// True when the graphic bytes were obtained; no error text is passed back.
        /// </summary>
        bool GetPriceListItemGraphic(string gr, out byte[] bytes);

        string GetPLDesc(PLKey plKey);

        IDiscountedItems GetDiscountedItems();

        string GetProfileName(string profileCode);

        string GetProfileCode();

        /// <summary>
        /// Returns the coverage options document directly to the caller.
        /// </summary>
        ICoverageOptionsDoc GetCoverageOptionsDoc(System.Action<bool> onComplete);

        bool IsAvailable(AvailableEnum avail);

        void IsAvailableAsync(AvailableEnum avail, System.Action<bool> OnComplete);

        ICashSettlementRatesDoc GetMideViaRates();

        System.Collections.Generic.IList<Tag> GetTags();

        IProjectDefaultsDoc GetProjectDefaultsDoc();

        ChecklistDoc.IUnderwritingChecklistDoc GetUnderwritingChecklistDoc(ProjectType projType);

        void GetUnderwritingChecklistDocAsync(ProjectType projType,
            System.Action<ChecklistDoc.IUnderwritingChecklistDoc> OnComplete);

        ChecklistDoc.IUnderwritingChecklistDoc GetNewUnderwritingChecklistDoc();

        string GetTranslatedProfileName(string profileName);

        string GetGenericMILText();

        IReportTemplateDataProvider GetReportTemplateDataProvider();

        bool GetModifyPermanentReports();

        bool GetDumpReports();

        /// <summary>
        /// False means no mapped PDF was supplied for the form name, and bytes should not be used.
        /// </summary>
        bool GetReportMappedPDFBytes(string formName, out byte[] bytes);
        /// <summary>
        /// Expected to hold one of the ImageQuality constants; ImageQuality.CompressForPdf treats
        /// only doubleCompression, compared without regard to case, as a request for extra PDF
        /// compression.
        /// </summary>
        string ImageQuality { get; }
        bool IsEldaVioBuildType();

        CompanyTypeEnum GetCompanyType();

        BuildProductEnum GetInstanceProduct();

        BuildProductEnum GetBuildTypeProduct();

        BuildOnlineEnum GetBuildType();

        /// <summary>
        /// Answers for the company type and product passed in, not for the current instance's own
        /// settings.
        /// </summary>
        bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product);

        bool GetIsZaldeRixOnline();

        string GetApplicationVersion();

        string GetApplicationForDisplay();

        bool UseMetric();

        string GetProductForDisplay(bool abbreviated);

        string GetProductDataName();

        /// <summary>
        /// Set the application collect setting.
        /// </summary>
        /// <param name="collect">If true then collect, otherwise no collect</param>
        void SetApplicationCollect(bool collect);

        string GetJalterelPlatform();

        void SetCulltureToUiCulture(string uiCulture);

        string GetTempPath();
        
        string GetTempFilename(string prePend, string postPend);

        /// <summary>
        /// Takes the filename to write and the text to put in that file.
        /// </summary>
        void WriteToFile(string filename, string textToWrite);
        
        void LogException(System.Exception exception);
        
        void WriteLog(string message);
        /// <summary>
        /// Overload that takes extra values alongside the message.
        /// </summary>
        void WriteLog(string message, params object[] parameters);
    }
}
