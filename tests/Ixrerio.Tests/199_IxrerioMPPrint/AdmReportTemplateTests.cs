using System;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.Rpt.DataParse;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The print window's admin-reports tab (199 AdmReportPresenter): a report's template is made from the estimate's
    /// data with Ixrerio.Rpt.DataParse's ParseTemplate, as the estimate-report tab makes its templates, and run.
    /// </summary>
    public class AdmReportTemplateTests
    {
        static string Id(ABID id) => ((int)id).ToString();

        [Fact]
        public void AnAdminReportsTemplateIsMadeFromTheEstimatesDataAndRun()
        {
            EstimateBuilder.UseLocalCachesAndNoSketches();
            // The program's state with the translator it always holds; an estimate with one coverage and a room of one
            // line, as EstimateReportPdfTests makes it.
            IXm8State blank = EstimateBuilder.State();
            EstData est = EstData.CreateNewEst("XX", "SMITH", null,
                EstimateReportPdfTests.With.Make(blank, "get_Translator", new Ixrerio.Interface.ITables.Translator(blank)));
            est.Info.ProjectGUID = Guid.NewGuid().ToString();
            int coverage = est.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));
            EstimateReportPdfTests.Line(est, room.ID, coverage, "DRY", "Hang drywall", 100, 2.50);

            // The estimate's line item total, by the path the program's templates use for it.
            var doc = new ReportDoc();
            Assert.True(doc.ReadFromString(
                "<TEMPLATE Name=\"ADM_TOTAL\">" +
                  "<S Name=\"BODY\" Width=\"7.5|10\" Height=\"0.2\">" +
                    "<T Name=\"LINE_ITEM_TOTAL\" Type=\"NUMERIC\" Left=\"5\" Top=\"0\" Width=\"2|3\" Height=\"0.2\" Decimal=\"2\" DataPath=\"(112," +
                      Id(ABID.ESTIMATE) + ")(" + Id(ABID.REPORT_TOTALS) + ",0)(" + Id(ABID.ITEM_TOTAL) + ")\"/>" +
                  "</S>" +
                "</TEMPLATE>"));
            var rec = new ReportTemplateRec { Name = "ADM_TOTAL", DocRec = new ReportTemplateDocRec { Doc = doc } };

            var presenter = new AdmReportPresenter(new AdmReportModel(est, true));
            ParseTemplate template;
            Assert.True(presenter.RunDataEngine(rec, out template));

            Assert.NotNull(template);
            string result = template.ResultDocExt.Doc.ToString();
            Assert.True(result.Contains("250"), result);
        }
    }
}
