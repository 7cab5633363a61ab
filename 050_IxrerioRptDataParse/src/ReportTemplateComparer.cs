/*
 * Orders selection items by their descriptions as translated for the current report culture; both
 * translations use the same culture name and are compared with String.CompareTo, which is
 * culture-sensitive.
 */
using System;
using System.Collections.Generic;
using Core.Rpt.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.DataParse
{
    ///<summary>
    ///   Used to sort report template description of type ReportTemplateSelectionItem.
    ///</summary>
    public class ReportTemplateComparer : IComparer<ReportTemplateSelectionItem>
    {
        public int Compare(ReportTemplateSelectionItem item1, ReportTemplateSelectionItem item2)
        {
            string culture = Report.GetReportCultureName();
            return Report.GetReportDescription(culture, item1.Desc).CompareTo(Report.GetReportDescription(culture, item2.Desc));
        }
    }
}
