using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using EldeRex.AndroidShared;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Shared.Data;
using Shared.Project;
using Shared.Project.ItemEntry;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The item-entry screens' presenter (275's EditItemViewModel, which EditItemFragment's add button drives) over the
    /// project the app makes (ModelManager.CurrentProjectModel: 145's ProjectModel with 260's item models) on a new
    /// SQLite product database. (A stored project cannot be opened here: the estimate table gave back no document for a
    /// saved one, as DataTransferTests finds after the compressed save stops at the licence check.)
    /// </summary>
    public class ItemEntryPresenterTests : IDisposable
    {
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ItemEntryPresenterTests-" + Guid.NewGuid().ToString("N"));
        readonly string _savedHostDir = ActivityHost.DataDirectory;
        readonly Ixrerio.Interface.ITables.IXm8State _savedState = GlobalXm8StateWrapper.Xm8State;
        readonly Core.Data.ApplicationEnum _savedApplication = Core.Data.ApplicationData.Application;
        readonly string _savedComputerName = Core.Data.ApplicationData.ComputerName;
        readonly Shared.Interfaces.IPreferenceFactory _savedPreferences = Shared.Managers.FactoryManager.PreferenceFactory;
        readonly Func<string, string, object> _savedModules = Sketch.Interface.Hook.GetModuleExtension;

        public void Dispose()
        {
            Shared.IoC.IoCContainer.Instance.RemoveRegisteredType<Shared.ItemSearch.SuperItems.ISuperItemRepository>();
            Shared.IoC.IoCContainer.Instance.RemoveRegisteredType<Shared.ItemSearch.SuperItems.Database.ISuperItemsDatabase>();
            ModelManager.RemoveCurrentProject();
            GlobalXm8StateWrapper.Xm8State = _savedState;
            ActivityHost.DataDirectory = _savedHostDir;
            Shared.Managers.FactoryManager.PreferenceFactory = _savedPreferences;
            Sketch.Interface.Hook.GetModuleExtension = _savedModules;
            string reason;
            Core.Data.ApplicationData.SetApplicationInfo(_savedApplication, _savedComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// A new project made as the app makes one (ModelManager.CurrentProjectModel.CreateEstimate), with its price list
        /// as the app has it downloaded, and a kitchen room selected as the inventory screen selects a room
        /// (ItemsEntryListModel.SetSelectedGroups). Gives the room's id.
        /// </summary>
        static int NewProjectWithKitchen(ProjectModel project)
        {
            Assert.True(project.CreateEstimate("00"));
            EstData est = project.EstimateData;
            // The estimate's price list (EDPL.PL, which CreateOrLoadPriceList sets from the price-list table; here one
            // item, 1/2" drywall).
            var plDoc = new Ixrerio.Data.PLDoc.PLDoc();
            plDoc.PLInfo.Name = "WAMO8X_DEC24";
            var drywall = new Ixrerio.Data.PLDoc.ItemDoc();
            drywall.SetRawCategory("DRY");
            drywall.SetRawSelector("1/2");
            drywall.Description = "Drywall";
            plDoc.ItemTree.Items.AddItemBefore(null, drywall);
            est.Prm.PriceList = plDoc.PLInfo.Name;
            project.EDPL.PL = new Ixrerio.Busi.PL.PriceList(plDoc);

            var kitchen = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, kitchen));
            project.ItemModelFactory.CreateItemsEntryListModel().SetSelectedGroups(new List<int> { kitchen.ID });
            return kitchen.ID;
        }

        static double GrandTotal(EstData est)
        {
            var amounts = new Ixrerio.Busi.ProjAccum.ProjAmounts(est, Ixrerio.Busi.ProjAccum.ProjAmountsIgnore.IgnoreNone);
            amounts.Accumulate();
            return amounts.ReportTots.GrandTotal;
        }

        /// <summary>Runs the UI queue (where LiveData's PostValue lands) until the add's result has been posted.</summary>
        static IAddItemResult AwaitAdded(EditItemViewModel presenter)
        {
            for (int i = 0; i < 400; i++)
            {
                ActivityHost.RunQueued();
                var result = ((EldeRex.AndroidShared.LiveData.MutableLiveData<IAddItemResult>)presenter.OnItemAdded).GetValue();
                if (result != null)
                    return result;
                Thread.Sleep(25);
            }
            throw new TimeoutException("no add result posted");
        }

        /// <summary>The app's current project over a new product database, as ModelManager makes it.</summary>
        ProjectModel NewProject()
        {
            ActivityHost.DataDirectory = Path.Combine(_dataPath, "android");
            string reason;
            // As the app's start-up (281's DatabaseInitializer) names the application.
            Core.Data.ApplicationData.SetApplicationInfo(Core.Data.ApplicationEnum.XactMobile, "IOS_DEVICE", out reason);
            GlobalXm8StateWrapper.Xm8State = ProductDatabase.State(_dataPath, "itementry");
            // As the app's InitializationService sets it.
            Shared.Managers.FactoryManager.PreferenceFactory = new PreferenceFactory();
            // The item attributes' store, as the InitializationService registers it (empty: nothing is downloaded).
            Shared.IoC.IoCContainer.Instance.RegisterAsSingleton<Shared.ItemSearch.SuperItems.ISuperItemRepository, Shared.ItemSearch.SuperItems.SuperItemRepository>(
                new Shared.ItemSearch.SuperItems.SuperItemRepository(EldeRex.AndroidShared.Preferences.Instance.SuperItemsDir, new Shared.ItemSearch.SuperItems.Network.SuperItemsService()));
            // The sketch engine itself (other tests hand the hook a blank module).
            Sketch.Interface.Hook.GetModuleExtension = null;
            ModelManager.RemoveCurrentProject();
            return ModelManager.CurrentProjectModel;
        }

        [Fact]
        public void ALineItemAddedThroughTheEditItemPresenterIsInTheProject()
        {
            ProjectModel project = NewProject();
            int kitchen = NewProjectWithKitchen(project);

            var presenter = new EditItemViewModel();
            presenter.LoadItemDetailModel(new List<TransferItemDoc> { EstimateLines.Drywall(0) }, true, false);
            Assert.True(presenter.IsAdding);
            presenter.AddItem();
            IAddItemResult added = AwaitAdded(presenter);

            Assert.True(added.AddSuccess);
            int itemId;
            Assert.True(project.EstimateData.GetLastItemInGrp(kitchen, out itemId));
            Assert.Equal(new[] { itemId }, added.AddedRefItemIds);
            Assert.Equal("DRY1/2", project.EstimateData.GetItemCodeFromItemID(itemId));
            Assert.Equal(100, added.AddedItems.Single().Qty);
            Assert.Equal(300.00, GrandTotal(project.EstimateData), 2);    // 100 SF at 1.00 material and 2.00 labor
        }

        [Fact]
        public void AnAddWithNoRoomSelectedIsRefusedAndAddsNothing()
        {
            ProjectModel project = NewProject();
            NewProjectWithKitchen(project);
            // The inventory screen clears its selection (as SubFoldersListViewInventoryFragment does).
            project.ItemModelFactory.CreateItemsEntryListModel().SetSelectedGroups(new List<int>(), true);

            var presenter = new EditItemViewModel();
            presenter.LoadItemDetailModel(new List<TransferItemDoc> { EstimateLines.Drywall(0) }, true, false);
            presenter.AddItem();
            IAddItemResult added = AwaitAdded(presenter);

            Assert.False(added.AddSuccess);
            Assert.Empty(added.AddedItems);
            Assert.Empty(added.AddedRefItemIds);
            Assert.Equal(0.00, GrandTotal(project.EstimateData), 2);
        }

        [Fact]
        public void ADeleteThatFailsIsReportedAsFailedSoTheEditorStaysOpen()
        {
            ProjectModel project = NewProject();
            NewProjectWithKitchen(project);

            // An item still being added has no line in the project, so deleting it fails.
            var presenter = new EditItemViewModel();
            presenter.LoadItemDetailModel(new List<TransferItemDoc> { EstimateLines.Drywall(0) }, true, false);
            presenter.DeleteItem();
            ActivityHost.RunQueued();
            var deleted = ((EldeRex.AndroidShared.LiveData.MutableLiveData<IDeleteItemResult>)presenter.OnItemDeleted).GetValue();

            Assert.False(deleted.DeleteSuccess);
            Assert.NotNull(deleted.ErrorMessage);
        }

        [Fact]
        public void TheOverviewListHasAsManyRowsAsItCountsWhenALevelIsCollapsed()
        {
            ProjectModel project = NewProject();
            NewProjectWithKitchen(project);

            // The overview's level and a room in it, as the inventory screen builds their sections; the level is
            // collapsed, so the room's header row is hidden.
            var level = new ItemsGroup(null, project.SketchOperations) { GroupId = 1, GroupName = "Level", IsRootOfWorkingTree = true };
            var room = new ItemsGroup(null, project.SketchOperations) { GroupId = 2, GroupName = "Kitchen", Depth = 1 };
            level.AddSubgroups(room);
            var sections = new[] { level, room }.Select(group => new EldeRex.Items.Inventory.InventorySection(
                new EldeRex.Items.Inventory.InventoryGroupHeader(group, true, false, false, false),
                new List<EldeRex.Items.TransferItemListItem>(), group.SubGroups, null, null)).ToList();
            var overview = new EldeRex.Items.Inventory.OverviewInventoryAdapterBehavior(null, null, sections, null);
            overview.UpdateSectionParents();
            sections[0].Header.Expanded = false;

            Assert.Equal(1, overview.NumberOfElements);
            Assert.Equal(overview.NumberOfElements, overview.Flatten().Count);
        }

        [Fact]
        public void RemovingNotesDropsTheirExpandedStateAndMovesTheOnesAfterThem()
        {
            // The notes at rows 3 and 6 are expanded; rows 2 to 4 are removed, so the note at row 6 moves to row 3.
            var expansion = new EldeRex.Items.ItemDetails.EditItemNotes.ExpansionModel();
            expansion.SetExpanded(3);
            expansion.SetExpanded(6);
            expansion.OnRemoved(2, 3);

            Assert.True(expansion.IsExpanded(3));
            // The removed note at row 3 leaves no expanded state behind on row 0.
            Assert.False(expansion.IsExpanded(0));
        }
    }
}
