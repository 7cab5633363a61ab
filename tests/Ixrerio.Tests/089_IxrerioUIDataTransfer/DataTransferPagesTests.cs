using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The Control Center's data transfer (job 16) and price-list request (job 20) windows of 089 (WPF, not run here):
    /// their bindings are read from their XAML and followed on the view model and presenter the program hands them,
    /// over a SQLite product database.
    /// </summary>
    public class DataTransferPagesTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DataTransferPagesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void TheSelectionsNextHandsThePickedRowsOnToTheTransfer()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "datatransferselect");
            ProjectListTests.InstallProfile(state.CoreTables, 101, "XM");
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("XM", "SMITH-ROOF", state.UserCode, out existed));
            // As the transfer window's Select opens the selection window for a send to a folder (204's
            // ContinueSelectionAndRetrieval; its folder check before that asks kernel32 and a drive-letter path, which
            // this machine lacks).
            var handler = new LocalTableSelectionHandler(state, XfrDestinationType.Folder, TransferSelectionEnum.None, int.MinValue);
            handler.Target = _dataPath;
            var selection = new DataTransferSelectViewModel(handler, XfrAction.Send, XfrDestinationType.Folder, false);

            Dictionary<string, ICommand> buttons = EstimateWriterPagesTests.BoundCommands(
                EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "DataTransferSelectView.xaml"), selection);
            Assert.Equal(new[] { "CancelCommand", "NextCommand", "NoSelectionCommand" }, buttons.Keys.OrderBy(k => k, StringComparer.Ordinal));

            DataTransferViewModelEventArgs picked = null;
            selection.ViewModelFinished += (s, e) => picked = e;
            // The user picks a project in the list of the first data type (the projects, which 089's
            // ProjectsSelectionView lists through the controller's DataHandler) and presses Next.
            var projects = (PagedDataTransferGridController)selection.SelectedItem;
            ISmartListRow row = null;
            projects.DataHandler.GetPagedDataCompleted += (s, e) => row = e.ReturnRows.Single();
            projects.DataHandler.GetPagedData(projects.DataHandler.GetPagedQueryParams());
            selection.SelectedItem.SelectedRows = new[] { row };
            buttons["NextCommand"].Execute(null);
            Assert.Same(row, Assert.Single(picked.SelectedItems[selection.SelectedItem.DataType]));
            Assert.Equal(XfrAction.Send, picked.XfrAction);
        }

        [Fact]
        public void ThePriceListRequestFormsDownloadAndCancelRunTheirPresentersCommands()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "plrequest");
            // As the transfer window's view model makes the request form's presenter (XactNet, retrieve), the window
            // closing with it.
            var request = new XfrPLRequestPresenter(new XfrPLRequestModel(state));
            bool closed = false;
            request.EventCloseWindow += () => closed = true;
            Dictionary<string, ICommand> buttons = EstimateWriterPagesTests.BoundCommands(
                EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "XfrPLRequestView.xaml"), request);
            Assert.Equal(new[] { "CityTextChangedCommand", "CloseCommand", "DownloadNowCmd" }, buttons.Keys.OrderBy(k => k, StringComparer.Ordinal));

            // Download checks the region first: the user's country is not in the price-list catalog (none downloaded yet).
            // Cancel closes the window.
            string warning = null;
            request.Warning += (text, done) => warning = text;
            buttons["DownloadNowCmd"].Execute(null);
            Assert.Equal(Ixrerio.Data.Res.RS.INVALID_COUNTRY_CODE, warning);
            buttons["CloseCommand"].Execute(null);
            Assert.True(closed);
        }
    }
}
