/*
 * Defines the contract through which core project code asks its host for culture and translation,
 * user identity, price lists, reference documents, report templates, build configuration and
 * logging. Many lookups come as a synchronous getter and an Async twin; the Async forms return
 * void and deliver their result only through the Action passed in, so dependent work has to
 * continue inside that callback. Lookups that can fail return bool and pass their data through out
 * parameters. IReportTemplateDataProvider is a separate contract that
 * GetReportTemplateDataProvider hands out, with its own setters and a copy method.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Rules;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;
using Jalterel.Core.Project.CoverageOptions;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Pairs such as IsAvailable and IsAvailableAsync, or GetUnderwritingChecklistDoc and its Async
    /// form, take the same inputs; only the delivery of the result differs.
    /// </summary>
    public interface IGeneralDataProvider
    {
		string JobNotSoldReason(string cultureCode, string profileCompanyCode, int reasonId);
		string GetCultureCode();
        ITranslator GetTranslator();
        ISignatureDoc GetSignatureDoc();
        IQrRulesDoc GetQrRulesDoc();
        INfipSchedulesDoc GetNfipSchedulesDoc();
        void GetNfipSchedulesDocAsync(Action<INfipSchedulesDoc> oncomplete);
        IPostalTimeZonesDoc GetPostalTimeZones();
        string GetUserRecordName(IProjInfoDoc projectInfoDoc);
        string GetUserCode();
        string GetUserRecordUserName();
        string GetUserRecordUserId();
        string GetUserRecordLoginXid();
        bool ExcludeLaborMinimumsInFilter();
        void GetPCADocAsync(string type, string code, Action<IMultLangTextDoc> onComplete);
        /// <summary>
        /// This overload shares its name with the one above but takes an estimate and a policy type
        /// and delivers a plain string, while the other delivers an IMultLangTextDoc.
        /// </summary>
        void GetPCADocAsync(IEstimateDoc estimateDoc, string policyType, Action<string> onComplete);
        void GetEBRCBRecordAsync(IEstimateDoc estimateDoc, string policyType, Action<IPCALinkRecord> onComplete);
        string GetPolicyTypeDisplayCode(string englishCode);
        /// <summary>
        /// The bool reports success; C# still makes implementations assign doc and reason on every
        /// path, so callers should check the return value before using doc.
        /// </summary>
        bool GetPriceListDoc(PLKey plKey, out IPLDoc doc, out string reason);
        /// <summary>
        /// Same success-plus-out pattern as GetPriceListDoc: a false return means the byte array is
        /// not to be used.
        /// </summary>
        bool GetPriceListItemGraphic(string gr, out byte[] bytes);
        string GetPLDesc(PLKey plKey);
        IDiscountedItems GetDiscountedItems();
        string GetProfileName(string profileCode);
        string GetProfileCode();
        /// <summary>
        /// Unlike the other getters, this one both returns a document directly and accepts a
        /// completion callback carrying a bool.
        /// </summary>
        ICoverageOptionsDoc GetCoverageOptionsDoc(Action<bool> onComplete);
        bool IsAvailable(AvailableEnum avail);
        void IsAvailableAsync(AvailableEnum avail, Action<Boolean> OnComplete);
        ICashSettlementRatesDoc GetMideViaRates();
        IList<Tag> GetTags();
        IProjectDefaultsDoc GetProjectDefaultsDoc();
        IUnderwritingChecklistDoc GetUnderwritingChecklistDoc(ProjectType projType);
        void GetUnderwritingChecklistDocAsync(ProjectType projType, Action<IUnderwritingChecklistDoc> OnComplete);

        string GetTranslatedProfileName(string profileName);
        IUnderwritingChecklistDoc GetNewUnderwritingChecklistDoc();
        string GetGenericMILText();
        IReportTemplateDataProvider GetReportTemplateDataProvider();

        bool GetModifyPermanentReports();
        bool GetDumpReports();
        /// <summary>
        /// Follows the bool-plus-out pattern; the form name selects the bytes returned.
        /// </summary>
        bool GetReportMappedPDFBytes(string formName, out byte[] bytes);

        /// <summary>
        /// Read-only here, so the image quality can't be changed through this interface.
        /// </summary>
        string ImageQuality { get; }

        #region configuration
        bool IsEldaVioBuildType();
        CompanyTypeEnum GetCompanyType();
        BuildProductEnum GetInstanceProduct();
        BuildProductEnum GetBuildTypeProduct();
        BuildOnlineEnum GetBuildType();
        /// <summary>
        /// Takes the company type and product as arguments instead of reading the provider's own,
        /// so any combination can be tested, not only the running one.
        /// </summary>
        bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product);
        bool GetIsXactContentsOnline();
        string GetApplicationVersion();
        string GetApplicationForDisplay();
        bool UseMetric();
        string GetProductForDisplay(bool abbreviated);
        string GetProductDataName();
        void SetApplicationCollect(bool collect);
        string GetJalterelPlatform();
        #endregion

        #region miscellaneous
        void SetCulltureToUiCulture(string uiCulture);
        string GetTempPath();
        string GetTempFilename(string prePend, string postPend);
        void WriteToFile(string filename, string textToWrite);
        void LogException(Exception exception);
        void WriteLog(string message);
        /// <summary>
        /// A call with just a message binds to the overload above, because C# prefers the exact
        /// match over the expanded params form; adding arguments picks this one.
        /// </summary>
        void WriteLog(string message, params object[] parameters);
        #endregion

    } // IGeneralDataProvider

    /// <summary>
    /// SetProfile and SetTypes return nothing, so any effect they have is on the provider itself;
    /// ConstructCopy returns a separate provider on which those setters can be called without
    /// touching this one.
    /// </summary>
    public interface IReportTemplateDataProvider
	{
		Report.IReportDoc GetReportDoc(string name);
		IReportTemplateDocRec GetReportTemplateDocRec(string name);
		string GetReportDesc(string name);
		IReportTemplateDataProvider ConstructCopy();
		void SetProfile(string code);
		void SetTypes(TemplateTypeEnum[] types);
		TemplateTypeEnum GetDocRecType(string name);

		#region async
		/// <summary>
		/// The descriptions arrive only in the callback as a dictionary; nothing is returned
		/// directly.
		/// </summary>
		void GetReportDescriptionsAsync(
			List<string> names,
			Action<Dictionary<string, string>> onComplete);

		/// <summary>
		/// companyType is nullable, so callers may pass null; results are delivered through
		/// onComplete as a list.
		/// </summary>
		void GetSelecitonItemsAsync(
			CompanyTypeEnum? companyType,
			string profile,
			TemplateTypeEnum[] types,
			Action<List<IReportTemplateSelectionItem>> onComplete);

		List<IXpertAliasSelectionItem> GetXpertAliasItems();
		#endregion

	}

}
