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
using Ixrerio.Data.SmartListRows;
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
    /// The Control Center's data transfer and price-list request windows of 089 (WPF, not run here):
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

        [Fact]
        public void TheSendWindowListsStoredModelStatementsProcessActivitiesAndSchedulesOnTheirPages()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "datatransferlists");
            ProjectListTests.InstallProfile(state.CoreTables, 101, "XM");
            // Project Management's key as the licence server grants it: an installed profile of ID -2 (Keys.ProjectManagement).
            ProjectListTests.InstallProfile(state.CoreTables, -2, "PM");
            Assert.True(state.Xm8Tables.ModelOpeningStatement.Add("XM", "WATER LOSS", new ModelOpeningStatementRecord(null, DateTime.Now)));
            Assert.True(state.Xm8Tables.ProcessActivity.Add(new ProcessActivityRecord { Process = "WTR", Activity = "EXTRACT", Description = "Extraction" }, true));
            // A schedule as the task editor stores it.
            var schedule = new ScheduleDoc { Name = "SMITH-ROOF", StartDate = new Core.Sys.XWDateTime(true) };
            byte[] xml;
            Assert.True(schedule.Save(out xml, false));
            NoteTemplateTests.StoreZipped(state, Core.Interface.ITables.InstanceDataType.Schedule, schedule.Name, schedule.GetDelimitedString(), xml);

            var handler = new LocalTableSelectionHandler(state, XfrDestinationType.Folder, TransferSelectionEnum.None, int.MinValue);
            handler.Target = _dataPath;
            var selection = new DataTransferSelectViewModel(handler, XfrAction.Send, XfrDestinationType.Folder, false);
            DataTransferGridControllerBase shown = null;
            selection.SetWindowContent += controller => shown = controller;
            // DataTransferSelectView.SetWindowContent's switch: the page it shows for each data type.
            string source = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "089_IxrerioUIDataTransfer", "src", "DataTransferSelectView.xaml.cs"));
            Dictionary<string, string> pages = System.Text.RegularExpressions.Regex.Matches(source, @"case XfrDataType\.(\w+):\s*_contentControl\.Content = \w+ \?\? \(\w+ = new (\w+) ")
                .Cast<System.Text.RegularExpressions.Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

            var lists = new[] { (typeof(ModelStatementRow), "ModelStatementSelectionView", "WATER LOSS"),
                                (typeof(ActivityImportSLRow), "ProcessActivitySelectionView", "WTR|EXTRACT"), (typeof(SchedulesSLRow), "ProjManScheduleSelectionView", "SMITH-ROOF") };
            foreach ((Type row, string page, string code) in lists)
            {
                // The user chooses the list's entry; the window shows its page, whose grid lists the bound rows, which go to
                // the transfer as items of their code (DataTransferConfigViewModel's XfrItem converter).
                selection.SelectedItem = selection.DataTypes.Single(c => c.GetType() == typeof(NonPagedGridController<>).MakeGenericType(row));
                Assert.Equal(page, pages[shown.DataType.ToString()]);
                XElement grid = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "XfrSelectionViews/" + page + ".xaml")
                    .Descendants().Single(e => e.Name.LocalName == "SelectionGridView");
                var rows = (System.Collections.IEnumerable)shown.GetType().GetProperty(EstimateWriterPagesTests.BoundMember(grid.Attribute("ItemsSource"))).GetValue(shown);
                Assert.False(shown.IsBusy);
                Assert.Equal(code, ((XfrItem)System.ComponentModel.TypeDescriptor.GetConverter(typeof(XfrItem)).ConvertFrom(Assert.Single(rows))).Code);
            }
        }

        /// <summary>
        /// Each binding of the element names a public property of its data context (or, with Source={StaticResource
        /// Strings}, of the configuration dictionary's ConfigurationResourceDictionaryStrings; with ElementName=_window, of
        /// the results window's code-behind, read from 089's metadata as its WPF base class does not load under Mono; a
        /// column's DataMemberBinding, of its rows when given); one that writes back has a public setter, one of a command a
        /// command. Each {x:Static res:RS.NAME} names a string of Ixrerio.Data.Res.
        /// </summary>
        private static void AssertBindsMembersOf(XElement element, Type dataContext, Type rows = null)
        {
            foreach (XAttribute text in element.DescendantsAndSelf().SelectMany(e => e.Attributes()).Where(a => a.Value.StartsWith("{x:Static res:RS.")))
                Assert.True(typeof(Ixrerio.Data.Res.RS).GetProperty(text.Value.Substring("{x:Static res:RS.".Length).TrimEnd('}'), BindingFlags.Public | BindingFlags.Static) != null, text.Value);
            foreach (XAttribute binding in element.DescendantsAndSelf().SelectMany(e => e.Attributes()).Where(a => a.Value.StartsWith("{Binding ")))
            {
                if (binding.Value.Contains("ElementName=_window"))
                {
                    Assert.Contains(EstimateWriterPagesTests.BoundMember(binding),
                        ControlCenterPagesTests.MetadataProperties(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixrerio.UI.DataTransfer.dll"), nameof(DataTransferResultsView)));
                    continue;
                }
                Type type = binding.Value.Contains("Source={StaticResource Strings}") ? typeof(ConfigurationResourceDictionaryStrings)
                    : binding.Name.LocalName == "DataMemberBinding" ? rows ?? dataContext : dataContext;
                PropertyInfo member = type.GetProperty(EstimateWriterPagesTests.BoundMember(binding));
                Assert.True(member != null, binding.Parent.Name.LocalName + "." + binding.Name + " binds " + binding.Value + " on " + type.Name);
                if (binding.Value.Contains("TwoWay") || binding.Name.LocalName is "IsChecked" or "Directory" || binding.Parent.Name.LocalName == "TextBox" && binding.Name.LocalName == "Text")
                    Assert.True(member.SetMethod != null && member.SetMethod.IsPublic, binding.Value + " writes back");
                if (binding.Name.LocalName.EndsWith("Command"))
                    Assert.True(typeof(ICommand).IsAssignableFrom(member.PropertyType), binding.Value + " is a command");
            }
        }

        [Fact]
        public void TheSelectionPagesResultsColumnsAndConfigurationTemplatesBindMembersOfTheirDataContexts()
        {
            // The selection pages with the controllers DataTransferSelectView.SetWindowContent gives them (the
            // selection handlers make the paged ones PagedDataTransferGridControllers, the projects' a ProjectGridController,
            // the others NonPagedGridControllers; folder and system data one CachedSelectionView), and the rows their
            // columns show (078's DataTransferSelectionRetriever makes them, the folder and system controllers CachedGridRows).
            var pages = new Dictionary<string, (Type[] Controllers, Type Rows)>
            {
                { "ProjectsSelectionView", (new[] { typeof(ProjectGridController) }, typeof(ProjectPagedSLRow)) },
                { "PricelistSelectionView", (new[] { typeof(PagedDataTransferGridController) }, typeof(PriceListPagedSlRow)) },
                { "ContactSelectionView", (new[] { typeof(PagedDataTransferGridController) }, typeof(ContactPagedSlRow)) },
                { "CompanySelectionView", (new[] { typeof(PagedDataTransferGridController) }, typeof(CompanyPagedSlRow)) },
                { "CachedSelectionView", (new[] { typeof(FolderGridController), typeof(SystemGridController) }, typeof(CachedGridRow)) },
            };
            var nonPaged = new Dictionary<string, Type>
            {
                { "CompanyHeader", typeof(CompanyHeaderRow) }, { "Macro", typeof(MacroSLRow) }, { "ModelStatement", typeof(ModelStatementRow) },
                { "NoteTemplate", typeof(XfrNoteTemplateSLRow) }, { "PriceListFilter", typeof(PLFilterSLRow) }, { "ProcessActivity", typeof(ActivityImportSLRow) },
                { "ProjManResource", typeof(ResourcesSLRow) }, { "ProjManSchedule", typeof(SchedulesSLRow) }, { "ProjManTemplate", typeof(TemplateSLRow) },
                { "ReportTemplate", typeof(ReportTemplateSLRow) }, { "SketchTemplate", typeof(SketchTemplateSLRow) },
            };
            foreach (KeyValuePair<string, Type> page in nonPaged)
                pages.Add(page.Key + "SelectionView", (new[] { typeof(NonPagedGridController<>).MakeGenericType(page.Value) }, page.Value));
            foreach (KeyValuePair<string, (Type[] Controllers, Type Rows)> page in pages)
            {
                XElement root = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "XfrSelectionViews/" + page.Key + ".xaml").Root;
                Assert.True(root.Descendants().SelectMany(e => e.Attributes()).Count(a => a.Value.StartsWith("{Binding ") && a.Name.LocalName != "DataMemberBinding") == 2, page.Key);
                foreach (Type dataContext in page.Value.Controllers)
                    AssertBindsMembersOf(root, dataContext, page.Value.Rows);
                // Each column has a header (SelectionGridView's column menu reads each one) and shows a property of the rows
                // (PLFilterSLRow holds no profile for the price-list filters' profile column to show).
                foreach (XElement column in root.Descendants().Where(e => e.Name.LocalName == "GridViewDataColumn"))
                    Assert.True(column.Attribute("Header") != null && (column.Attribute("DataMemberBinding") != null
                        || page.Value.Rows == typeof(PLFilterSLRow) && (string)column.Attribute(EstimateWriterPagesTests.Xaml + "Name") == "_profileColumn"), page.Key + ": " + column);
            }

            // The results window's title is the view model's; the list shows its groups, the grid the chosen group's Results
            // under headers; Save opens the save dialog (109's FileDialogBindings) with the view model's file name, folder
            // and command.
            XDocument results = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "DataTransferResultsView.xaml");
            Assert.NotNull(typeof(DataTransferResultsViewModel).GetProperty(EstimateWriterPagesTests.BoundMember(results.Root.Attribute("Title"))));
            AssertBindsMembersOf(results.Descendants().Single(e => e.Name.LocalName == "RadListBox"), typeof(DataTransferResultsViewModel));
            XElement columns = results.Descendants().Single(e => e.Name.LocalName == "RadGridView.Columns");
            AssertBindsMembersOf(columns, typeof(DataTransferResultsRow));
            Assert.All(columns.Elements(), column => Assert.NotNull(column.Attribute("Header")));
            XElement save = results.Descendants().Single(e => (string)e.Attribute(EstimateWriterPagesTests.Xaml + "Name") == "_saveButton");
            Assert.Equal(new[] { "FileDialogBindings.FileName", "FileDialogBindings.InitialDirectory", "FileDialogBindings.SaveFileDialogCommand" },
                save.Attributes().Where(a => a.Value.StartsWith("{Binding ")).Select(a => a.Name.LocalName).OrderBy(n => n, StringComparer.Ordinal));
            AssertBindsMembersOf(save, typeof(DataTransferResultsViewModel));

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
        public void TheResultsWindowsSaveWritesTheLogToTheChosenFile()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "transferresults");
            // A send of a project to a folder that failed, as the engine leaves it; DataTransferConfigViewModel makes the
            // results window's view model of the transfer's groups and its target.
            var sent = new Ixrerio.Busi.DataTransfer.XfrData(XfrDataType.Project, state, state, null, new ConflictActions(), null) { Action = XfrAction.Send, Items = new XfrItems() };
            sent.Items.Add(XfrDataType.Project, "00", "SMITH-ROOF", null);
            sent.Items[0].Status = Ixrerio.Busi.DataTransfer.XfrStatus.Fail;
            var results = new DataTransferResultsViewModel(new[] { sent }, _dataPath, state);

            // The user presses Save and picks a file: FileDialogBindings hands the command the Save button binds the
            // file's stream, which the log is written to.
            XAttribute save = EstimateWriterPagesTests.Page("089_IxrerioUIDataTransfer", "DataTransferResultsView.xaml").Descendants()
                .Single(e => (string)e.Attribute(EstimateWriterPagesTests.Xaml + "Name") == "_saveButton").Attributes().Single(a => a.Name.LocalName == "FileDialogBindings.SaveFileDialogCommand");
            var file = new MemoryStream();
            ((ICommand)typeof(DataTransferResultsViewModel).GetProperty(EstimateWriterPagesTests.BoundMember(save)).GetValue(results)).Execute(file);
            string log = System.Text.Encoding.UTF8.GetString(file.ToArray());
            Assert.StartsWith("\"" + _dataPath + "\",", log);
            DataTransferResultsGroup group = Assert.Single(results.TransferItems);
            Assert.EndsWith(string.Format("\n\"{0}\",\"{1}\",\"SMITH-ROOF\",\"\",\"{2}\",\"\"", group.Name, Assert.Single(group.Results).Profile,
                Ixrerio.Busi.DataTransfer.XfrData.GetStatusDisplayText(Ixrerio.Busi.DataTransfer.XfrStatus.Fail)), log);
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
