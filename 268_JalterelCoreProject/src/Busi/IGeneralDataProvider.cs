/*
 * Supplies shared lookups and settings to project code: a translator, postal time zones, cash
 * settlement rates, project defaults, underwriting checklists per project type, and company and
 * build-product flags.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;
using System;

namespace Jalterel.Core.Project.Busi
{
    public interface IGeneralDataProvider
    {
        ITranslator GetTranslator();
        IPostalTimeZonesDoc GetPostalTimeZones();
        bool ExcludeLaborMinimumsInFilter();
        bool HasCustomCategorySortOrder { get; }
        bool IsAvailable(AvailableEnum avail);
        ICashSettlementRatesDoc GetMideViaRates();
        IProjectDefaultsDoc GetProjectDefaultsDoc();
        IUnderwritingChecklistDoc GetUnderwritingChecklistDoc(ProjectType projType);
        /// <summary>
        /// Asynchronous form of GetUnderwritingChecklistDoc: it returns nothing and hands the
        /// checklist to OnComplete instead.
        /// </summary>
        void GetUnderwritingChecklistDocAsync(ProjectType projType, Action<IUnderwritingChecklistDoc> OnComplete);
        bool GetRoofFactorRemoveOverride();
        bool IsEldaVioBuildType();
        CompanyTypeEnum GetCompanyType();
        BuildProductEnum GetBuildTypeProduct();
    }
}
