/*
 * Wraps a ReportTextModel to edit company headers. It loads HeaderData once, either from a code or
 * as an empty object. It checks that a code is non-blank after the custom-item indicator is
 * removed, and it rejects codes that duplicate another listed header.
 */
using Shared;
using Shared.Data;
using Shared.Project;
using System;

namespace Ixdalor.Helpers
{
    public class CompanyHeaderHelper : ICompanyHeaderHelper
    {
        public ReportTextModel ReportTextModel { get; }

        public CompanyHeaderHelper(ReportTextModel reportTextModel)
        {
            ReportTextModel = reportTextModel;
        }

        public CompanyHeaderData HeaderData { get; set; }

        public bool CanEditHeaderCode => ReportTextModel.CanModifyCompanyHeader;

        public void LoadCompanyHeaderIfNeeded(string companyHeaderCode)
        {
            // Only the first call does work; once HeaderData is set, later calls keep it even when
            // given a different code.
            if (HeaderData == null && companyHeaderCode != null)
            {
                HeaderData = ReportTextModel.GetCompanyHeaderFromCode(companyHeaderCode);

            }
            else if (HeaderData == null)
            {
                HeaderData = new CompanyHeaderData();
            }
        }

        public bool IsValidHeaderCode(String code)
        {
            return !string.IsNullOrWhiteSpace(ReportTextModel.RemoveCustomItemIndicator(code));
        }

        public bool IsValidData(String originalCode, CompanyHeaderData data)
        {
            var code = data.Code;

            foreach (var header in ReportTextModel.GetCompanyHeadersForListView())
            {
                // The header that still has originalCode is skipped, so a header saved under its
                // own code does not clash with itself. Keeping "A" passes, but renaming to an
                // existing "B" fails. The comparison is case-sensitive.
                if (!header.Code.Equals(originalCode, StringComparison.CurrentCulture))
                {
                    if (header.Code.Equals(code, StringComparison.CurrentCulture))
                        return false;
                }
            }

            return true;
        }
    }
}
