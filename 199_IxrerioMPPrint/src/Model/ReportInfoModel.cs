/*
 * Holds the estimate, a report extension document and a detailed description for report info; only
 * the estimate is set at construction.
 */
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Report;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Print.Model
{
    public class ReportInfoModel : IModel
    {
        public EstData EstData { get; private set; }
        public string DetailedDescription { get; set; }
        public ReportDocExt ReportDocExt { get; set; }

        public ReportInfoModel([NotNull] EstData estData)
        {
            EstData = estData;
        }
    }
}
