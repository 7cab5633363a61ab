/*
 * Checks claim information documents: a save and load round trip that reproduces both the values
 * and the XML text. The final report is then written through the Jalterel interfaces and read back
 * through the concrete classes. Expenses are counted only once their activity has a completion
 * time.
 */
using System.Linq;
using System.Text;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Jalterel.Core.Project.ClaimDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class ClaimDocTests
    {
        [Fact]
        public void ClaimInfoReadsBackFromItsXml()
        {
            var claim = new ClaimInfoDoc();
            // Covers a fractional amount, an enum, a date, a list entry and free text, so each
            // kind of field goes through the XML.
            claim.FinalRpt.MainBuildingRCV = 125000.5;
            claim.FinalRpt.Uninhabitable = DurationEnum.TwoToFourWeeks;
            claim.FinalRpt.ReportDate = new XWDateTime(2021, 3, 4);
            claim.FinalRpt.PriorLosses.Add(new LossDoc { Amount = 1500, Repaired = true });
            claim.NoticeOfLoss.Remarks = "Water in the basement";
            byte[] xml;
            Assert.True(claim.Save(out xml, false));

            var copy = new ClaimInfoDoc();
            Assert.True(copy.Load(xml, false));
            Assert.Equal(125000.5, copy.FinalRpt.MainBuildingRCV);
            Assert.Equal(DurationEnum.TwoToFourWeeks, copy.FinalRpt.Uninhabitable);
            // Dates are compared through their DateTime values.
            Assert.Equal(new XWDateTime(2021, 3, 4).DateTime, copy.FinalRpt.ReportDate.DateTime);
            LossDoc loss;
            // GetFirst reports through its bool whether the list had an entry.
            Assert.True(copy.FinalRpt.PriorLosses.GetFirst(out loss));
            Assert.Equal(1500, loss.Amount);
            Assert.True(loss.Repaired);
            Assert.Equal("Water in the basement", copy.NoticeOfLoss.Remarks);
            byte[] again;
            // Saving the loaded copy must give the same XML text, so a load-then-save changes
            // nothing.
            Assert.True(copy.Save(out again, false));
            Assert.Equal(Encoding.UTF8.GetString(xml), Encoding.UTF8.GetString(again));
        }

        [Fact]
        public void FinalReportIsWrittenThroughJalterelsInterfaces()
        {
            var claim = new ClaimInfoDoc();
            // The concrete document is cast to the Jalterel interface, and all writes below go
            // through the interface types only.
            IFinalRptDoc report = ((IClaimInfoDoc)claim).FinalRpt;
            report.Uninhabitable = Jalterel.Core.Project.DurationEnum.OneToTwoMonths;
            // CreateItem makes the entry, and it is stored only by the Items.Add that follows.
            ILossDoc loss = report.PriorLosses.CreateItem();
            loss.Amount = 800;
            report.PriorLosses.Items.Add(loss);

            // The Jalterel enum value must come out as the matching Ixrerio enum value on the
            // concrete report.
            Assert.Equal(DurationEnum.OneToTwoMonths, claim.FinalRpt.Uninhabitable);
            Assert.Equal(800, report.PriorLosses.Items.Single().Amount);
            LossDoc stored;
            Assert.True(claim.FinalRpt.PriorLosses.GetFirst(out stored));
            Assert.Equal(800, stored.Amount);
        }

        [Fact]
        public void ExpensesCountOnlyOnceTheirActivityIsCompleted()
        {
            var activities = new ActivitiesDoc();
            var activity = new ActivityDoc();
            activities.Add(activity);
            activity.Expenses.Add(new ExpenseDoc { Amount = 50 });
            activity.Expenses.Add(new ExpenseDoc { Amount = 25 });
            // The activity has no completion time yet, so neither expense counts.
            Assert.Equal(0, activities.TotalExpensesAmount);

            // Setting a completion time makes both expenses count: 50 + 25 = 75.
            activity.Completed = new XWDateTime(2021, 3, 4, 10, 30, 0);
            Assert.Equal(75, activities.TotalExpensesAmount);
        }
    }
}
