using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Model.Dim;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Ixrerio.MP.Proj.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 041's presenters: the payment tracker's item association total, the calendar's
    /// activity dialog (expenses, process and activity lists), the subroom code list's duplicate, the project
    /// preview and the vendor fields.
    /// </summary>
    public class ProjPresenterMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjPresenterMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private static PTItemDoc TrackerItem(int id, params double[] activityAmounts)
        {
            var item = new PTItemDoc { ID = id };
            foreach (double amount in activityAmounts)
                item.Add(new PTItemActDoc { BaseAmount = amount });
            return item;
        }

        [Fact]
        public void AnUpgradeWithTwoActivitiesCountsTheItemItReplacesOnce()
        {
            // A worksheet item of 100 replaced by an upgrade whose two activities cost 150 and 50.
            var ed = EstimateBuilder.Estimate("PT");
            PTItemDoc original = TrackerItem(1, 100);
            PTItemDoc upgrade = TrackerItem(2, 150, 50);
            original.Availability = ItemAvailabilityType.Replaced;
            original.ReplacedBy = new IDRefList { 2 };
            upgrade.Replaces = new IDRefList { 1 };
            var header = new PTHeaderDoc();
            header.Add(original);
            header.Add(upgrade);
            ed.PaymentTracker.Worksheet.Add(header);

            // As 070's item association window makes it and 100's ItemAssociationInfoView initializes it.
            var presenter = new ItemAssociationInfoPresenterPT(new ItemAssociationInfoModelPT(ed.Xm8State, ed, original));
            presenter.EventSetInitialStates += () => { };
            presenter.Initialized(new SmartListPresenter(new SmartListModel(), false), new SmartListPresenter(new SmartListModel(), false));

            // The upgrade (its 200 plus the 100 it replaces) less the replaced item.
            Assert.Equal(200, presenter.RCVTotal);
        }

        /// <summary>An appointment of the calendar as ActivityCalendarViewModel makes it, open in its dialog.</summary>
        private ActivityCalendarAppointment EditedAppointment(ActivityDoc activity)
        {
            var appointment = new ActivityCalendarAppointment(ProductDatabase.State(_dataPath, "projpresentermends"), activity, false);
            appointment.BeginEdit();
            return appointment;
        }

        [Fact]
        public void CancellingTheEditExpenseDialogLeavesTheExpenseAsItWas()
        {
            var activity = new ActivityDoc();
            activity.Expenses.Add(new ExpenseDoc { Amount = 100, Hours = 2 });
            ActivityCalendarAppointment appointment = EditedAppointment(activity);
            AddEditExpensePresenter dialog = null;
            appointment.ShowAddEditExpense = presenter => dialog = presenter;

            // Edit the selected expense, type 250 and cancel; the dialog window's close ends it.
            appointment.EditExpenseCommand.Execute(null);
            dialog.Amount = 250;
            dialog.CancelCommand.Execute(null);
            dialog.DialogClosed();

            Assert.Equal(100, appointment.Expenses[0].Amount);
            Assert.Equal(100.0.ToString("C"), appointment.SelectedExpense.Amount);

            // OK keeps what was typed.
            appointment.EditExpenseCommand.Execute(null);
            dialog.Amount = 250;
            dialog.OkCommand.Execute(null);
            dialog.DialogClosed();
            Assert.Equal(250, appointment.Expenses[0].Amount);
        }

        /// <summary>Picks the row in the list the dialog shows and presses OK, as its SmartListView does.</summary>
        private static void Pick(ProcessAndActivitySmartListPresenter list, string code, string desc)
        {
            list.SLPresenter.GetSelectedRows += () => new List<SmartListRow> { new ProcessAndActivitySlRow(code, desc, code, desc) };
            list.SLPresenter.OkButton.ButtonCommand.Execute(null);
            list.DialogClosed();
        }

        [Fact]
        public void TheProcessButtonListsProcessesAndTheActivityButtonActivitiesOfTheChosenProcess()
        {
            ActivityCalendarAppointment appointment = EditedAppointment(new ActivityDoc());
            ProcessAndActivitySmartListPresenter list = null;
            appointment.ShowProcessAndActivitySl = presenter => list = presenter;

            // A new activity: no process chosen yet.
            appointment.ProcessSmartEditorCommand.Execute(null);
            Assert.NotNull(list);
            Assert.Equal(RS.XC_UI_ACT_PROCESS, list.Title);
            Pick(list, "INSP", "Inspection");
            Assert.Equal("INSP", appointment.ProcessTextboxText);

            list = null;
            appointment.ActivitySmartEditorCommand.Execute(null);
            Assert.NotNull(list);
            Assert.Equal(RS.XC_UI_ACT_ACT, list.Title);
            Pick(list, "WALK", "Walk-through");
            Assert.Equal("Walk-through", appointment.ActivityTextboxText);
            Assert.Equal("INSP", appointment.ProcessTextboxText);
        }

        [Fact]
        public void DuplicatingASubroomCodeKeepsTheOriginal()
        {
            // As BaseDimensionFormPresenter opens the subroom code list.
            var state = ProductDatabase.State(_dataPath, "projpresentermends");
            var presenter = new SubroomCodeSLPresenter(new SubroomCodeSLModel("", SmartListModel.SLFlags.SL_NONE, state));
            AddEditSubroomCodesViewModel dialog = null;
            presenter.ShowAddEdit += viewModel => dialog = viewModel;

            presenter.SmartListPresenter.AddButton.ButtonCommand.Execute(null);
            dialog.UserText = "Bath";
            dialog.OkCommand.Execute(null);
            Assert.Equal(new[] { "Bath" }, presenter.SmartListPresenter.ListData.Cast<SubroomCodeSLRow>().Select(r => r.Description));

            // Select Bath, Duplicate, name the copy and OK.
            presenter.SmartListPresenter.GetSelectedRows += () => presenter.SmartListPresenter.ListData.ToList();
            presenter.SmartListPresenter.FindContextMenu(SmartListModel.DUPLICATE_MENU).MenuCommand.Execute(null);
            dialog.UserText = "Bath 2";
            dialog.OkCommand.Execute(null);

            Assert.Equal(new[] { "Bath", "Bath 2" }, presenter.SmartListPresenter.ListData.Cast<SubroomCodeSLRow>().Select(r => r.Description).OrderBy(d => d));
            Assert.Equal(2, state.CoreTables.ProfileLists.ConstructFilteredCopy(ProfileListType.SubroomCode).GetItems().Length);
        }

        /// <summary>Runs the thread's dispatcher for a while, as the application's message loop does.</summary>
        private static void RunDispatcher(int milliseconds)
        {
            var frame = new DispatcherFrame();
            var stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(milliseconds) };
            stop.Tick += (s, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void ThePreviewOfAnotherUsersProjectShowsTheNoPrivilegeMessageAndStopsLoading()
        {
            // As ProjectCenterPresenter makes it; the user here may view only their own projects.
            var presenter = new ProjectPreviewPresenter(new DesktopProjectPreviewModel(ProductDatabase.State(_dataPath, "projpresentermends")));
            presenter.Initialized();

            // The user runs the selection down three of another user's projects.
            foreach (string project in new[] { "ROOF", "KITCHEN", "BATH" })
                presenter.ProjectSelectionChanged(new ProjectPreviewChangeInfo(project, "00", "OTHER"));
            RunDispatcher(1000);

            Assert.True(presenter.IsInsufficientPrivMessageVisible);
            Assert.False(presenter.IsLoadingData);
        }

        [Fact]
        public void AVendorsFieldsAreBuiltWhenNoDataPathsDocumentIsStored()
        {
            // A vendor with one text field, on a database whose global data holds no vendor data paths.
            var vendorDoc = new VendorDoc();
            vendorDoc.FieldsDoc.Add(new FieldDoc { Type = CustomFieldGenerator.TEXT_TYPE, Path = "Contact.Name" });

            var vendor = new Vendor(ProductDatabase.State(_dataPath, "projpresentermends"), vendorDoc, new VendorDefaultsDoc());

            Assert.True(vendor.HasControls);
        }
    }
}
