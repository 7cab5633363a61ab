using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.Data.Estimation;
using Core.MP.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Model.BestPractices;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.BestPractices;
using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
using Ixrerio.MP.Proj.Presenter.UI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 041's models: the project preview, the O&amp;P inspection page, the last-sync records,
    /// the group code list, the category dialog's item and component lists and the dimension variables list.
    /// </summary>
    public class ProjModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void APreviewOfAProjectThatCannotBeLoadedEndsWithNoEstimate()
        {
            // As ProjectCenterPresenter's preview: the selected project is not in the database.
            var model = new DesktopProjectPreviewModel(ProductDatabase.State(_dataPath, "projmodelmends"));
            var done = new ManualResetEvent(false);
            EstData received = null;
            string receivedCode = null;
            model.GetEstimateDataAsync("ADMIN", "00", "NO-SUCH-PROJECT", (estData, user, profile, code) =>
            {
                received = estData;
                receivedCode = code;
                done.Set();
            });

            Assert.True(done.WaitOne(30000), "the preview never heard back");
            Assert.Null(received);
            Assert.Equal("NO-SUCH-PROJECT", receivedCode);
        }

        private static InsStdsPresenter OPPage(EstData ed)
        {
            // As InspectionWriterPresenter's V_BPLabTrades page.
            var model = new InsStdsModel();
            model.Initialize(ed, ed.Prm.SoftEditComment);
            return new InsStdsPresenter(model);
        }

        [Fact]
        public void AProfitOnlyEditOnTheOPPageCountsAsAChange()
        {
            var ed = EstimateBuilder.Estimate("OP", "KITCHEN");
            InsStdsPresenter page = OPPage(ed);

            // The user types 10 in the profit box and leaves it.
            page.GetProfitPresenter().DoubleVal = 10;
            page.ProfitLeave();

            // SaveAll marks the estimate changed only when a page reports a change.
            Assert.True(page.SaveData());
            Assert.Equal(10, ed.Prm.Profit);
        }

        [Fact]
        public void DecliningToApplyOPWithThreeTradesNeedsANote()
        {
            // The program's state, whose translator lists the trades.
            var ed = new EstData(ProductDatabase.State(_dataPath, "projmodelmends"));
            foreach (string code in new[] { "CAR", "DRY", "PNT" })
                ed.Components.ContractorLabComponents.Add(new ContractorLabComponentDoc { Code = code, Desc = code });
            InsStdsPresenter page = OPPage(ed);
            Assert.True(page.ApplyOP);

            // No (the default answer) without a note keeps OK off; a note turns it on.
            page.NoRadioCheckedChanged();
            Assert.False(page.OkButtonEnabled);
            page.NoteText = "Only one contractor on site";
            page.NoteTextChanged();
            Assert.True(page.OkButtonEnabled);

            // Yes needs no note.
            page.NoteText = "";
            page.NoRadioChecked = false;
            page.YesRadioChecked = true;
            page.YesRadioCheckedChanged();
            Assert.True(page.OkButtonEnabled);
        }

        [Fact]
        public void EachSyncedTableIsRecordedUnderItsOwnSituation()
        {
            var file = new DesktopSyncDataFile(EstimateBuilder.State(), "ADMIN");
            var cloud = new List<CloudSyncObject>
            {
                new CloudSyncObject("company", "", 100, (int)CloudSyncData.SituationTypes.Profile, ""),
                new CloudSyncObject("users", "", 200, (int)CloudSyncData.SituationTypes.Profileless, ""),
            };

            // As ProfileSyncTask: what needs syncing, then each imported table's server time recorded.
            List<CloudSyncObject> toSync = file.GetDataNeedToBeSyncedInfo("00", cloud, 3, false);
            Assert.Equal(2, toSync.Count);
            foreach (CloudSyncObject obj in toSync)
            {
                obj.LastModifiedTicks = cloud.Single(c => c.TableName == obj.TableName).LastModifiedTicks;
                Assert.True(file.UpdateLastModified("00", obj, 3, false));
            }

            // The next sync finds both up to date.
            Assert.Empty(file.GetDataNeedToBeSyncedInfo("00", cloud, 3, false));
        }

        private IGroupCode GroupCodes(out IXm8State state, params string[] kitchenCodes)
        {
            state = ProductDatabase.State(_dataPath, "projmodelmends");
            IGroupCode table = state.Xm8Tables.GroupCode;
            foreach (string code in kitchenCodes)
                table.AddAsync(new GroupCodeRecord { Description = code, Type = GroupingType.Kitchen }, Assert.True);
            return table;
        }

        [Fact]
        public void RenamingAGroupCodeToAnExistingNameKeepsTheCode()
        {
            IXm8State state;
            IGroupCode table = GroupCodes(out state, "Kitchen", "Bedroom");
            var list = new EstGroupSLPresenter(new EstGroupSLModel(table, new string[0], null, SmartListModel.SLFlags.SL_NONE, state));

            // Edit Kitchen (as the list's edit button makes the dialog, the list showing kitchens) and type "Bedroom "
            // over its name.
            var dialogModel = new GroupCodeViewModel(table, "Kitchen", GroupingType.Kitchen, GroupingType.Kitchen, true, false, false, state);
            var dialog = new GroupCodeViewPresenter(dialogModel) { Name = "Bedroom " };
            dialog.OkClicked();
            list.AddEditClosed(dialogModel);

            bool kitchen = false, bedroom = false;
            table.ExistsAsync("Kitchen", e => kitchen = e);
            table.ExistsAsync("Bedroom", e => bedroom = e);
            Assert.True(kitchen);
            Assert.True(bedroom);
        }

        [Fact]
        public void DeletingTheLastGroupCodeEmptiesTheList()
        {
            IXm8State state;
            IGroupCode table = GroupCodes(out state, "Kitchen");
            var model = new EstGroupSLModel(table, new string[0], null, SmartListModel.SLFlags.SL_NONE, state);
            Assert.Single(model.ListData);

            // The user selects the row and presses Delete.
            model.GetSelectedRows = () => model.ListData.ToList();
            model.DeleteSelectedRows();

            Assert.Empty(model.ListData);
        }

        [Fact]
        public void OkOnItemOrComponentRowsMarksTheirCategories()
        {
            // As CategorySLModel makes the all-items and components lists over a caller's marked categories.
            var state = ProductDatabase.State(_dataPath, "projmodelmends");
            var marked = new List<string>();
            var items = new SelModel(state, new CategorySLParams { _markedCats = marked }, "Sel", SmartListModel.SLFlags.SL_NONE, false);
            items.GetSelectedRows = () => new List<Core.Data.SmartListRow> { new SelRow(Core.Data.Item.BuildCode("DRY", "1/2"), "Drywall", "SF", "", "", false) };
            items.OkButton.ButtonCommand.Execute(null);
            Assert.Equal(new[] { "DRY" }, marked);

            var components = new CmpModel(state, new CategorySLParams { _markedCats = marked }, "Cmp", SmartListModel.SLFlags.SL_NONE, false);
            components.GetSelectedRows = () => new List<Core.Data.SmartListRow> { new CmpRow("PNT" + "LAB1", "Painter", "HR", "+", "", "L", "LAB1") };
            components.OkButton.ButtonCommand.Execute(null);
            Assert.Equal(new[] { "PNT" }, marked);
        }

        [Fact]
        public void EachSubroomsVolumeIsListedUnderItsNumberedVariable()
        {
            // A room of two subrooms, as DimControlModel's all-variables list shows it.
            var ed = new EstData(ProductDatabase.State(_dataPath, "projmodelmends"));
            Assert.True(ed.AttachGroup(ed.RootGroup, new GroupingDoc { Code = "LIVING", Desc = "LIVING", ID = ed.GetNextAvailGrpID(true) }));
            GroupingDoc room = EstimateBuilder.Room(ed, "LIVING");
            room.Dim.Add(null, new DimSubroomDoc());
            room.Dim.Add(null, new DimSubroomDoc());
            var list = new DimAllVarsSLModel(ed.Xm8State, ed) { GrpDoc = room };

            // The totals' V, then V0 and V1 (as formulas name them), like F0 and F1.
            var rows = list.ListData.Cast<DimAllVarsSLRow>().ToList();
            Assert.Equal(new[] { "F", "F0", "F1" }, rows.Where(r => r.Dimension == RS.F_DESC).Select(r => r.Variable));
            Assert.Equal(new[] { "V", "V0", "V1" }, rows.Where(r => r.Dimension == RS.V_DESC).Select(r => r.Variable));
        }

        [Fact]
        public void ResettingTheScheduleAgainShowsTheDefaultsNotTheEdits()
        {
            // As the valuation preference pages open the schedule dialog; the user answers Yes to each reset.
            var defaults = new List<ValuationPricingSchedule> { new ValuationPricingSchedule(0, 1000000, 8), new ValuationPricingSchedule(1000000.01, 2000000, 7) };
            var dialog = new EldaVioSchedulePresenter(new EldaVioScheduleModel(new List<ValuationPricingSchedule>(), defaults, EldaVioScheduleType.OverheadAndProfit, false));
            dialog.ShowOkCancel += (question, closed) => closed(Result.Yes, null);

            dialog.ResetToDefaultsCommand.Execute(null);
            dialog.PricingSchedule[0].PercentageRate = 9;
            dialog.ResetToDefaultsCommand.Execute(null);

            Assert.Equal(8, dialog.PricingSchedule[0].PercentageRate);
        }

        [Fact]
        public void ViewingTheDayCardWithAProjectInTheProfileBuildsIt()
        {
            // As the control center opens the day card dialog, with one project in the profile.
            var state = ProductDatabase.State(_dataPath, "projmodelmends");
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("00", "ALPHA-1", state.UserCode, out existed));
            var dialog = new EvvezoDayCardPresenter(new EvvezoDayCardModel(state))
            {
                BeginningDate = new Core.Sys.XWDateTime(2024, 5, 1, 0, 0, 0),
                EndingDate = new Core.Sys.XWDateTime(2024, 5, 31, 0, 0, 0),
            };

            // The user clicks View.
            ((Core.Sys.ButtonControllers.ButtonController)dialog.ButtonList.ButtonList[0]).ButtonCommand.Execute(null);

            Assert.False(dialog.IsBusy);
        }

        [Fact]
        public void AnAssignmentWithAnUnreviewedInvoiceRunsTheCheckBeforeComplete()
        {
            // An assignment of a company with a vendor schedule, its one invoice not viewed since it went in progress.
            var ed = EstimateBuilder.Estimate("ASGN-1");
            ed.Info.AsgnCode = "A1";
            ed.XNetInfo.ProfileCompanyCode = "CO54";
            ed.LastInProgressDate = new Core.Sys.XWDateTime(true);
            ed.VendorInvoices.Add(null, new VendorInvoiceDoc());
            Ixrerio.Busi.VendorInvoiceBusi.ResetVendorSchedules();
            try
            {
                Ixrerio.Busi.VendorInvoiceBusi.GetVendorScheduleInfo(ed.Xm8State).VendorSchedules.Add(new Ixrerio.Data.SystemDoc.VendorScheduleDoc { DatasetID = "CO54" });
                Assert.True(VendorInvoiceModel.ShouldRunBeforeComplete(ed));
            }
            finally
            {
                Ixrerio.Busi.VendorInvoiceBusi.ResetVendorSchedules();
            }
        }
    }
}
