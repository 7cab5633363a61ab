using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Core.Busi;
using Core.Data;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferConfigControllers;
using Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers;
using Ixrerio.UI.DataTransfer;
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
            Assert.True(((Xm8Tables)state.Xm8Tables).PriceListTable.AddIfNotExist("WAMO8X_DEC24", "", out existed));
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

            // Then chooses the price lists in the data-type list: the window shows their controller in 089's
            // PricelistSelectionView (DataTransferSelectView.SetWindowContent), whose list asks its bound DataHandler
            // for a page and writes the row the user picks into its bound SelectedItems.
            DataTransferGridControllerBase shown = null;
            selection.SetWindowContent += controller => shown = controller;
            selection.SelectedItem = selection.DataTypes.Single(c => c.DataType == XfrDataType.PL);
            XElement list = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "XfrSelectionViews/PricelistSelectionView.xaml")
                .Descendants().Single(e => e.Name.LocalName == "PagedSmartList");
            var priceLists = (IPagedSmartListDataHandler)shown.GetType().GetProperty(EstimateWriterPagesTests.BoundMember(list.Attribute("DataHandler"))).GetValue(shown);
            IPagedSmartListRow priceList = null;
            priceLists.GetPagedDataCompleted += (s, e) => priceList = e.ReturnRows.Single();
            priceLists.GetPagedData(priceLists.GetPagedQueryParams());
            shown.GetType().GetProperty(EstimateWriterPagesTests.BoundMember(list.Attribute("SelectedItems")))
                .SetValue(shown, new ObservableCollection<IPagedSmartListRow> { priceList });

            buttons["NextCommand"].Execute(null);
            Assert.Same(row, Assert.Single(picked.SelectedItems[XfrDataType.Project]));
            Assert.Same(priceList, Assert.Single(picked.SelectedItems[XfrDataType.PL]));
            Assert.Equal(XfrAction.Send, picked.XfrAction);
        }

        /// <summary>
        /// Each binding of the element names a public property of its data context (or, with Source={StaticResource
        /// Strings}, of the configuration dictionary's ConfigurationResourceDictionaryStrings); one that writes back has
        /// a public setter.
        /// </summary>
        private static void AssertBindsMembersOf(XElement element, Type dataContext)
        {
            foreach (XAttribute binding in element.DescendantsAndSelf().SelectMany(e => e.Attributes()).Where(a => a.Value.StartsWith("{Binding ")))
            {
                Type type = binding.Value.Contains("Source={StaticResource Strings}") ? typeof(ConfigurationResourceDictionaryStrings) : dataContext;
                PropertyInfo member = type.GetProperty(EstimateWriterPagesTests.BoundMember(binding));
                Assert.True(member != null, binding.Parent.Name.LocalName + "." + binding.Name + " binds " + binding.Value + " on " + type.Name);
                if (binding.Value.Contains("TwoWay") || binding.Name.LocalName is "IsChecked" or "Directory" || binding.Parent.Name.LocalName == "TextBox" && binding.Name.LocalName == "Text")
                    Assert.True(member.SetMethod != null && member.SetMethod.IsPublic, binding.Value + " writes back");
            }
        }

        [Fact]
        public void TheSelectionPagesResultsColumnsAndConfigurationTemplatesBindMembersOfTheirDataContexts()
        {
            // The selection pages with the controllers DataTransferSelectView.SetWindowContent gives them (the
            // selection handlers make the paged ones PagedDataTransferGridControllers, the others NonPagedGridControllers;
            // folder and system data one CachedSelectionView).
            var pages = new Dictionary<string, Type[]>
            {
                { "PricelistSelectionView", new[] { typeof(PagedDataTransferGridController) } },
                { "ContactSelectionView", new[] { typeof(PagedDataTransferGridController) } },
                { "CompanySelectionView", new[] { typeof(PagedDataTransferGridController) } },
                { "CachedSelectionView", new[] { typeof(FolderGridController), typeof(SystemGridController) } },
            };
            foreach (string page in new[] { "CompanyHeader", "Macro", "ModelStatement", "NoteTemplate", "PriceListFilter", "ProcessActivity", "ProjManResource",
                                            "ProjManSchedule", "ProjManTemplate", "ReportTemplate", "SketchTemplate" })
                pages.Add(page + "SelectionView", new[] { typeof(NonPagedGridController<>) });
            foreach (KeyValuePair<string, Type[]> page in pages)
            {
                XElement root = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "XfrSelectionViews/" + page.Key + ".xaml").Root;
                Assert.True(root.Descendants().SelectMany(e => e.Attributes()).Count(a => a.Value.StartsWith("{Binding ")) == 2, page.Key);
                foreach (Type dataContext in page.Value)
                    AssertBindsMembersOf(root, dataContext);
            }

            // The results list shows the view model's groups; the grid's rows are the chosen group's Results.
            XDocument results = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "DataTransferResultsView.xaml");
            AssertBindsMembersOf(results.Descendants().Single(e => e.Name.LocalName == "RadListBox"), typeof(DataTransferResultsViewModel));
            AssertBindsMembersOf(results.Descendants().Single(e => e.Name.LocalName == "RadGridView.Columns"), typeof(DataTransferResultsRow));

            // The configuration templates with the controllers DataTransferConfigViewModel makes for them.
            var templates = new Dictionary<string, Type>
            {
                { "FolderSendTemplate", typeof(FolderController) }, { "FolderReceiveTemplate", typeof(FolderController) },
                { "FolderDeleteTemplate", typeof(FolderController) }, { "XactNetSendTemplate", typeof(XactNetController) },
                { "OnlineSendTemplate", typeof(OnlineSendController) },
            };
            foreach (KeyValuePair<string, Type> template in templates)
                AssertBindsMembersOf(ConfigurationTemplateTests.Template(template.Key), template.Value);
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
