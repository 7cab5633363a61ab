using System;
using System.Diagnostics;
using System.IO;
using Core.Data;
using Ixrerio.Busi.ThirdParty;
using Xunit;

namespace Ixrerio.Tests
{
    public class BusiThirdPartyTests
    {
        [Fact]
        public void QuickBooksExportCannotConnectWithoutQuickBooks()
        {
            // The export form's connection step: the qbXML request processor is not registered here.
            using (var transfer = new QBXm8Transfer(Path.Combine(Path.GetTempPath(), "company.qbw")))
            {
                Assert.False(transfer.Init(EstimateBuilder.State()));
            }
        }

        [Fact]
        public void QuickBooksExportWithSalesTaxNeedsBothTaxCodes()
        {
            var ed = EstimateBuilder.Estimate("QBX", "KITCHEN");
            var company = new Ixrerio.Data.ProjDoc.QBCompanyDoc { UseSalesTax = true, TaxableCode = "Tax" };
            using (var transfer = new QBXm8Transfer(Path.Combine(Path.GetTempPath(), "company.qbw")))
            {
                string error;
                Assert.False(transfer.DoEstimateExport(ed, company, new Ixrerio.Data.ProjDoc.QBAccountsDoc(), "Smith", null, "Roof", null, out error));
                Assert.Equal(Ixrerio.Data.Res.RS.TP_ST_EMPTY, error);
                // The missing code is caught before any request: nothing reached the request processor.
                Assert.Equal(Core.Data.ThirdPartyApps.QBDef.QB_NO_ERROR, transfer.ErrorStatus);
            }
        }

        [Fact]
        public void MicrosoftProjectExportSendsThePhasesAndCannotStartProject()
        {
            // What the estimate writer's Microsoft Project dialog (132's MSProjectForm) runs behind its OK: an
            // estimate with one phase of work; Project is not installed here (stubs/Interop.MSProject).
            var ed = EstimateBuilder.Estimate("MSP", "KITCHEN");
            EstimateBuilder.AddItem(ed, "KITCHEN", "DRY", "1/2", "Drywall", 100, 1.5);
            Ixrerio.Data.ProjDoc.SumItemDoc sum;
            Ixrerio.Data.ProjDoc.SumActivityDoc activity;
            Assert.True(ed.SumItems.GetFirst(out sum));
            Assert.True(sum.SumActivities.GetFirst(out activity));
            ed.Xm8State.PhaseHash[activity.PhaseID] = new PhaseItem(activity.PhaseID, "Drywall", "");
            // The progress the dialog shows: its last stage is the sending of the phases, one task each.
            int lastStageMax = 0;
            var export = new MSProjectExport(ed);
            export.ExportProgressEvent += (steps, status, max) => lastStageMax = max;

            Assert.Equal(MSProjectExport.ExportResultEnum.InitAPIFailed, export.DoExport(Path.GetTempPath(), 2, DateTime.Today));
            Assert.Equal(1, lastStageMax);
        }

        [Fact]
        public void LoupeLoggerWritesTheLevelAsItsLoupeSeverity()
        {
            var written = new StringWriter();
            var listener = new TextWriterTraceListener(written);
            Trace.Listeners.Add(listener);
            try
            {
                ILoupeLogger logger = new LoupeLogger();
                logger.WriteLog(LogLevel.Essential, "disk full", "Backup", 0);
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("Critical [LogMessage] Backup: disk full", written.ToString());
        }

        [Fact]
        public void LoupeSeverityOfAnUnknownLevelThrows()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => LoupeLogMessageSeverityExtensions.FromLogLevel((LogLevel)99));
        }
    }
}
