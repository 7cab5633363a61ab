/*
 * Drives four estimate-writer dialogs on estimates made by Project, each in a temp product
 * database with one Kitchen holding one line item. The sketch presenter combines identical lines,
 * and the LANNERA view model prints its samples. The salvage presenter is answered No, and the
 * reprice presenter pauses on an item the new list lacks. Each test runs commands or event
 * handlers, then reads the estimate back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.ViewModel;
using Sketch.Busi;
using Sketch.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 142's dialogs, on an estimate over a SQLite product database: the sketch's combined
    /// line items, the LANNERA sample form's print and close, the salvage retention question and the reprice check.
    /// </summary>
    public class EwdDialogMendsTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own database folder, which Dispose deletes with its contents.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EwdDialogMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>An estimate with a Kitchen holding the given line item; its line ID comes back.</summary>
        private EstData Project(Func<int, Ixrerio.Busi.Transfer.TransferItemDoc> line, out int lineID)
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-WATER", null, ProductDatabase.State(_dataPath, "ewddialogmends"));
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling" });
            var kitchen = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, kitchen));
            // The ID is read before appending, so the caller gets the ID the item is stored under.
            lineID = project.NextAvailLinID;
            Assert.True(project.LIN_AppendItem(kitchen.ID, lineID, line(coverage), 0, LinInsertSource.Standard, true));
            return project;
        }

        /// <summary>
        /// Each part maps a group to its calc text and quantity, and the line's quantity is their
        /// sum. All other fields match, so lines count as identical.
        /// </summary>
        private static ValbenixItemsLineItem SketchLine(params (int group, string calc, double qty)[] parts)
        {
            var calcQty = parts.ToDictionary(p => p.group, p => (ICalcQtyCombo)new CalcQtyCombo(p.calc, p.calc, p.qty));
            return new ValbenixItemsLineItem("Kitchen", 1, "DRY", "1/2", "+", "Drywall", "Drywall", calcQty, parts.Sum(p => p.qty), "SF");
        }

        [Fact]
        public void ChoosingAllItemsTwiceShowsTheSameCombinedQuantitiesAndLeavesTheSketchLinesAlone()
        {
            EstData project = Project(EstimateLines.Drywall, out _);
            var presenter = new SketchValbenixItemsPresenter(null, new SketchValbenixItemsModel(project, new EDPL(project, null), null));
            // Three identical lines; the second and third share group 2, which the first lacks.
            var first = SketchLine((1, "10", 10));
            // Group 1 holds "10" and "5", and group 2 holds "4" and "6".
            var second = SketchLine((1, "5", 5), (2, "4", 4));
            var third = SketchLine((2, "6", 6));
            presenter.SetValbenixItemsAllItems(new IValbenixItemsLineItem[] { first, second, third });

            presenter.DisplayModeAllItemsSelected();
            // Run twice: a second pass must not add the quantities again, for example to
            // "10+5+10+5".
            presenter.DisplayModeAllItemsSelected();

            IValbenixItemsLineItem row = Assert.Single(presenter.ValbenixItemsLineItems);
            // Per group, calcs join with "+" and quantities add: 10+5 is 15 and 4+6 is 10.
            Assert.Equal("10+5", row.CalcQty[1].Calc);
            Assert.Equal(15, row.CalcQty[1].Qty);
            Assert.Equal("4+6", row.CalcQty[2].Calc);
            Assert.Equal(10, row.CalcQty[2].Qty);
            // The source lines keep their own calcs after combining.
            Assert.Equal("10", first.CalcQty[1].Calc);
            Assert.Equal("4", second.CalcQty[2].Calc);
        }

        [Fact]
        public void PrintingTheSampleFormWithoutUploadPrintsAndKeepsTheSampleItems()
        {
            // A siding sample (SDG NSP) on an estimate with no XactNet transaction: the form's button only prints.
            EstData project = Project(coverage =>
            {
                var line = EstimateLines.Drywall(coverage);
                line.Cat = "SDG";
                line.Sel = "NSP";
                line.Desc = "Siding sample";
                return line;
            }, out _);
            project.Adm.CoverageLossInfo.Claim = "CLM-1";
            project.Contacts.Client.Name = "John Smith";
            project.Contacts.Client.Addresses.Add(new AddressDoc { Street = "1 Main St", City = "Provo", State = "UT", Postal = "84601", Primary = true });
            var form = new LanneraSubmitViewModel(new LanneraSubmitModel(project));
            form.LanneraSampleItems.Single().SampleColor = "Gray";
            var printed = new List<string>();
            // The report hook writes nothing: it records the estimate's custom items as "Cat Sel
            // Color" and returns an empty string.
            form.ShowReport = (estimate, format) =>
            {
                printed.AddRange(estimate.CustomItems.Cast<CustomItemDoc>().Select(item => item.Cat + " " + item.Sel + " " + item.Color));
                return "";
            };

            form.SendAndPrintCommand.Execute(null);

            // Exactly one sample printed, with the colour chosen on the form.
            Assert.Equal(new[] { "SDG NSP Gray" }, printed);
            // The view closed after printing: the estimate keeps the printed sample.
            Assert.Equal(new[] { "SDG NSP Gray" }, project.CustomItems.Cast<CustomItemDoc>().Select(item => item.Cat + " " + item.Sel + " " + item.Color));
        }

        [Fact]
        public void AnsweringNoToClearingLineSalvageKeepsItAndSavesNoLumpSum()
        {
            EstData project = Project(EstimateLines.Drywall, out int lineID);
            // Salvage kept per line item, 50.00 on the drywall.
            project.Prm.SalvageOption = SalvageOptionEnum.LineItemsSum;
            project.QuickLookup.SetSalvage(lineID, 50);
            var dialog = new SalvageRetentionDefaultsPresenter(new SalvageRetentionDefaultsModel(project));
            // Every yes/no question is answered No.
            dialog.YesNoQuestion += (message, answered) => answered(false);

            dialog.LumpSum = true;
            dialog.SalvageLumpSum = 100;
            // The switch to a 100.00 lump sum is asked for, then turned down.
            dialog.OkCommand.Execute(null);

            Assert.Equal(SalvageOptionEnum.LineItemsSum, project.Prm.SalvageOption);
            // The option, a zero retention and the 50.00 line salvage all stay as they were.
            Assert.Equal(0, project.Prm.SalvageRetention);
            Assert.Equal(50, project.QuickLookup.GetTotalSalvage());
        }

        [Fact]
        public void OneItemToCheckOpensTheCheckScreenBeforeRepricing()
        {
            EstData project = Project(EstimateLines.Drywall, out _);
            // The estimate starts on OLDPL, and the new list is empty, so the drywall is missing
            // from it.
            project.Prm.PriceList = "OLDPL";
            // The new list lacks the drywall, and the user asked to pause on items not in the list.
            var newPl = new PLDoc();
            newPl.PLInfo.Name = "NEWPL";
            var prm = new RepriceParams(new EDPL(project, null)) { PLCode = "NEWPL", NewPl = new PriceList(newPl), RepricePL = true };
            var dialog = new PrepareEstimateRepricePresenter(new PrepareEstimateRepriceModel(prm));
            dialog.IsPauseNotExistsChecked = true;
            var opened = new List<string>();
            dialog.OpenRepriceCheckItems += check => opened.Add("check " + check.ItemsToCheck.Count);
            dialog.OpenRepriceSummary += summary => opened.Add("summary");

            // OK with true opens the check screen with the one drywall item and no summary. The
            // price list stays OLDPL because repricing waits on the check.
            dialog.OkCancelCommand.Execute(true);

            Assert.Equal(new[] { "check 1" }, opened);
            Assert.Equal("OLDPL", project.Prm.PriceList);
        }
    }
}
