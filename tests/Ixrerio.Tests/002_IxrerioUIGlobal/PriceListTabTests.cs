using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The Control Center's Price List tab: 002's PriceListPagedSlView (WPF, not run here) over the
    /// PriceListPagedSlViewModel 041's InitializePriceListViewModelAsync makes, with the price-list manager App hands
    /// the Control Center (227's PriceListManager), over a SQLite product database. The page's bindings are read from
    /// its XAML and followed on the view model.
    /// </summary>
    public class PriceListTabTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "PriceListTabTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private Func<IPriceListManager> _manager;

        public void Dispose()
        {
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            ControlCenterSingleton.Instance.GetPriceListManager -= _manager;
            ControlCenterSingleton.Instance.Clean();
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void TheTabListsThePriceListsThroughItsBoundHandlerAndItsDeleteItemRemovesOne()
        {
            string reason;
            // The program's application (the price-list locks ask for it).
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            Xm8State state = ProductDatabase.State(_dataPath, "pricelisttab");
            // Two price lists of no specific profile, which the tab lists with the installed profiles' ones.
            bool existed;
            Assert.True(((Xm8Tables)state.Xm8Tables).PriceListTable.AddIfNotExist("WAMO8X_DEC24", "", out existed));
            Assert.True(((Xm8Tables)state.Xm8Tables).PriceListTable.AddIfNotExist("ORSA8X_DEC24", "", out existed));
            // As App's ObtainPriceListManager and 041's InitializePriceListViewModelAsync.
            ControlCenterSingleton.Instance.GetPriceListManager += _manager = () => new Ixrerio.UI.PriceListManager(state, null);
            PriceListPagedSlViewModel tab = null;
            state.GetPriceListProfilesAsync(false, profiles => tab = new PriceListPagedSlViewModel(state, new List<string>(profiles)));

            XDocument page = EstimateWriterPagesTests.Page("002_IxrerioUIGlobal", "PriceListPagedSlView.xaml");
            Dictionary<string, ICommand> commands = EstimateWriterPagesTests.BoundCommands(page, tab);
            Assert.Equal(new[] { "AddCommand", "CompareMergeCommand", "DeleteCommand", "DuplicateCommand", "FactorComponentPricesCommand",
                "FactorUnitPricesCommand", "FrequentlyUsedItemsCommand", "OpenCommand", "PriceListAuditCommand", "PriceListProtectionCommand",
                "PrintPriceListCommand" }, commands.Keys.OrderBy(k => k, StringComparer.Ordinal));

            // The list asks its DataHandler for a page, as PagedSmartList's GetData does.
            XAttribute bound = page.Descendants().Single(e => e.Name.LocalName == "PagedSmartList").Attribute("DataHandler");
            var handler = (IPagedSmartListDataHandler)tab.GetType().GetProperty(EstimateWriterPagesTests.BoundMember(bound)).GetValue(tab);
            List<PriceListPagedSlRow> rows = null;
            handler.GetPagedDataCompleted += (s, e) => rows = e.ReturnRows.Cast<PriceListPagedSlRow>().ToList();
            Func<List<PriceListPagedSlRow>> load = () =>
            {
                PagedQueryParams query = handler.GetPagedQueryParams();
                query.FirstRow = 1;
                query.MaxRows = tab.MaxRowsPerPage;
                handler.GetPagedData(query);
                return rows;
            };
            Assert.Equal(new[] { "ORSA8X_DEC24", "WAMO8X_DEC24" }, load().Select(r => r.Name));

            // The Delete item, with a row selected in the list and the question answered yes, deletes its price list.
            tab.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow> { rows[0] };
            tab.YesNoQuestion += (question, answer) => answer(true);
            commands["DeleteCommand"].Execute(null);
            Assert.Equal(new[] { "WAMO8X_DEC24" }, load().Select(r => r.Name));
        }

        [Fact]
        public void ADeleteRefusedForAnEmptySelectionDoesNotBlockTheNextDelete()
        {
            string reason;
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            Xm8State state = ProductDatabase.State(_dataPath, "pricelisttab");
            bool existed;
            Assert.True(((Xm8Tables)state.Xm8Tables).PriceListTable.AddIfNotExist("WAMO8X_DEC24", "", out existed));
            ControlCenterSingleton.Instance.GetPriceListManager += _manager = () => new Ixrerio.UI.PriceListManager(state, null);
            var tab = new PriceListPagedSlViewModel(state, new List<string>());
            tab.YesNoQuestion += (question, answer) => answer(true);
            string warned = null;
            tab.Warning += (message, onClosed) => warned = message;

            // Delete with no row selected is refused with a warning.
            tab.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow>();
            tab.DeleteCommand.Execute(null);
            Assert.Equal(RS.PL_UI_EXT_NO_PL_SELECTED, warned);

            // The user then selects the price list and deletes it.
            Assert.True(state.Xm8Tables.PriceList.Exists(null, "WAMO8X_DEC24"));
            tab.SelectedItems = new System.Collections.ObjectModel.ObservableCollection<IPagedSmartListRow> { new PriceListPagedSlRow { Name = "WAMO8X_DEC24", Type = "" } };
            tab.DeleteCommand.Execute(null);
            Assert.False(state.Xm8Tables.PriceList.Exists(null, "WAMO8X_DEC24"));
        }
    }
}
