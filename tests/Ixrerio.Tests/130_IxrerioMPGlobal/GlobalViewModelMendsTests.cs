using System;
using System.IO;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Global.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Dialogs, lists and presenters of Ixrerio.MP.Global over a SQLite product database, driven as their views drive
    /// them (the WPF views do not run here).
    /// </summary>
    public class GlobalViewModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "GlobalViewModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState() => ProductDatabase.State(_dataPath, "globalviewmodelmends95");

        /// <summary>The first button of a dialog's button list, its OK, pressed.</summary>
        private static void PressOk(Core.MP.ViewModel.ButtonListModel buttons) => ((ButtonController)buttons.ButtonList[0]).ButtonCommand.Execute(null);

        [Fact]
        public void EditingAnActivityWithItsActivityClearedIsRefusedAndTheRecordKept()
        {
            Xm8State state = NewState();
            IProcessActivity table = state.Xm8Tables.ProcessActivity;
            Assert.True(table.Add(new ProcessActivityRecord { Process = "P1", Activity = "A1", Description = "Call" }, true));
            ProcessActivityRecord record;
            Assert.True(table.Get("P1", "A1", out record));

            // As ActivityImportSLPresenter's Edit opens the dialog; the user clears the activity and presses OK.
            var model = new AddEditActivityImportModel(state, record, true);
            var presenter = new AddEditActivityImportPresenter(model);
            string warned = null;
            presenter.Warning += (message, onClosed) => warned = message;
            presenter.ActivityText = "";
            PressOk(presenter.ButtonList);

            Assert.Equal(RS.XC_UI_ACT_ADD_REQUIREMENT, warned);
            Assert.False(model.DialogResult);
            Assert.True(table.Exists("P1", "A1"));
        }

        [Fact]
        public void OkOnANewUserWithATooLongCodeKeepsTheDialogOpenWithTheError()
        {
            Xm8State state = NewState();
            // As UserResourceSLPresenter's Add makes the dialog.
            var model = new UserInfoModel(state, "", new string[0]);
            var presenter = new UserInfoPresenter(model);
            bool closed = false;
            presenter.EventCloseWindow += () => closed = true;
            string error = null;
            presenter.ShowErrorEvent += message => error = message;

            presenter.UserID = "TOOLONGCODE";
            presenter.CommandOk.Execute(null);

            Assert.NotNull(error);
            Assert.False(closed);
            Assert.False(model.DialogAccepted);
        }

        [Fact]
        public void TheUserListsCloseButtonClosesIt()
        {
            Xm8State state = NewState();
            // As a user-list dialog with its Close button (the model's CloseWindow, which the presenter hands it).
            var model = new UserResourceSLModel(state, "", true, false);
            var presenter = new UserResourceSLPresenter(model);
            // The window's own close, put in front of the presenter's, is asked for once.
            int closes = 0;
            Action close = presenter.CloseWindow;
            presenter.CloseWindow = () => { Assert.Equal(1, ++closes); close(); };

            model.CloseWindow();
            Assert.Equal(1, closes);
        }

        [Fact]
        public void ACompanyHeaderListMadeBeforeItsEditableProfilesAreKnownShowsTheSelectedRowForViewing()
        {
            Xm8State state = NewState();
            // As 103's ProjectReportsChildPresenter makes it before its editable profiles have arrived (the set is still null).
            var list = new CompanyHeaderSLViewModel(state, null, null);

            list.SelectedRows.Add(new CompanyHeaderPagedSlRow("Main office", "MAIN", "Profile XM", "XM"));

            Assert.Equal(RS.VIEW_MENU, list.EditViewContent);
            Assert.False(list.DeleteCommand.IsEnabled);
        }

        [Fact]
        public void OkInExistingProjectModeWithNoProjectChosenAsksForOne()
        {
            Xm8State state = NewState();
            // As 089's SmartObjectManager makes the dialog; the user picks the existing-project option.
            var import = new PackOutImportViewModel("Ann", "C-1", state, true) { IsNewProject = false, IsExistingProject = true };
            string shown = null;
            import.ShowMessageBox = message => shown = message;
            bool accepted = false;
            import.OnAcceptAndShouldClose = (profile, project, onDone) => accepted = true;

            import.OkCommand.Execute(null);

            Assert.NotNull(shown);
            Assert.False(accepted);
            Assert.False(import.IsBusy);
        }

        [Fact]
        public void UploadingOnlyFilesOfOtherTypesEndsTheTemplateGridsBusyState()
        {
            Xm8State state = NewState();
            var templates = new OfficeTemplatesViewModel(null, false, state);

            templates.SaveTemplatesCommand.Execute(new[] { new FileInfo(Path.Combine(_dataPath, "notes.txt")) });

            Assert.False(templates.IsTemplateGridBusy);
        }
    }
}
