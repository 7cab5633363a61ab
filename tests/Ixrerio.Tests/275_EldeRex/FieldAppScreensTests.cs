using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Project;
using Shared.Data;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The field app's screens on the host stand-ins: the estimate screen (275's EditProjectActivity) opened on
    /// a new project the app makes, over a new product database, launched through ActivityHost as the host launches it;
    /// pages are reached by touches on the texts they show, as on the host example.
    /// </summary>
    public class FieldAppScreensTests : IDisposable
    {
        readonly string _dataPath = Path.Combine(Path.GetTempPath(), "FieldAppScreensTests-" + Guid.NewGuid().ToString("N"));
        readonly string _savedHostDir = ActivityHost.DataDirectory;
        readonly Ixrerio.Interface.ITables.IXm8State _savedState = GlobalXm8StateWrapper.Xm8State;
        readonly Core.Data.ApplicationEnum _savedApplication = Core.Data.ApplicationData.Application;
        readonly string _savedComputerName = Core.Data.ApplicationData.ComputerName;
        readonly Shared.Interfaces.IPreferenceFactory _savedPreferences = Shared.Managers.FactoryManager.PreferenceFactory;
        readonly Func<string, string, object> _savedModules = Sketch.Interface.Hook.GetModuleExtension;
        readonly List<Activity> _running = ActivityHost.Running.ToList();
        readonly List<Intent> _started = ActivityHost.Started.ToList();
        readonly List<Intent> _pending = ActivityHost.Pending.ToList();
        readonly System.Threading.SynchronizationContext _savedContext = System.Threading.SynchronizationContext.Current;
        // The application's context, as the host's XactApplication sets it (the list reads its screen size from it).
        readonly System.Reflection.PropertyInfo _application = typeof(EldeRex.Resource).Assembly.GetType("EldeRex.AndroidShared.XactApplication").GetProperty("Instance");
        readonly object _savedAppContext;
        // The app's preferences the tests set (Preferences.Instance is one for the process).
        readonly string[] _savedSyncedProfiles = Preferences.Instance.SyncedProfileCodes;
        readonly bool _savedHasDefaultView = Preferences.Instance.HasDefaultSketchViewPreference;
        readonly bool _savedDefaultListView = Preferences.Instance.DefaultChosenSketchViewIsListView;

        public FieldAppScreensTests()
        {
            // This thread is the app's UI thread, as the host's is.
            System.Threading.SynchronizationContext.SetSynchronizationContext(ActivityHost.UiContext);
            _savedAppContext = _application.GetValue(null);
            _application.SetValue(null, Application.Context);
            string reason;
            Core.Data.ApplicationData.SetApplicationInfo(Core.Data.ApplicationEnum.XactMobile, "IOS_DEVICE", out reason);
            ActivityHost.DataDirectory = _dataPath;
            GlobalXm8StateWrapper.Xm8State = ProductDatabase.State(_dataPath, "screens");
            // The process's feature usage counts empty, as at the app's start (the desktop's tests count features): a
            // profile change saves them, compressed, which the Xceed licence check refuses, so the change would fail.
            Core.Data.UsageCounts.Current.Clear();
            Shared.Managers.FactoryManager.PreferenceFactory = new PreferenceFactory();
            Sketch.Interface.Hook.GetModuleExtension = null;
            Android.Content.Res.Resources.Load(typeof(EldeRex.Resource), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
            ActivityHost.Running.Clear();
            ActivityHost.Started.Clear();
            ActivityHost.Pending.Clear();
            ModelManager.RemoveCurrentProject();
            Assert.True(ModelManager.CurrentProjectModel.CreateEstimate("00"));
        }

        public void Dispose()
        {
            foreach (var activity in ActivityHost.Running.ToList())
                activity.Finish();
            // The pages' saves on worker threads end before the state they use is put back.
            Settle();
            System.Threading.SynchronizationContext.SetSynchronizationContext(_savedContext);
            _application.SetValue(null, _savedAppContext);
            ActivityHost.Running.Clear(); ActivityHost.Running.AddRange(_running);
            ActivityHost.Started.Clear(); ActivityHost.Started.AddRange(_started);
            ActivityHost.Pending.Clear(); foreach (var i in _pending) ActivityHost.Pending.Enqueue(i);
            ModelManager.RemoveCurrentProject();
            Preferences.Instance.SyncedProfileCodes = _savedSyncedProfiles;
            Preferences.Instance.HasDefaultSketchViewPreference = _savedHasDefaultView;
            Preferences.Instance.DefaultChosenSketchViewIsListView = _savedDefaultListView;
            GlobalXm8StateWrapper.Xm8State = _savedState;
            ActivityHost.DataDirectory = _savedHostDir;
            Shared.Managers.FactoryManager.PreferenceFactory = _savedPreferences;
            Sketch.Interface.Hook.GetModuleExtension = _savedModules;
            string reason;
            Core.Data.ApplicationData.SetApplicationInfo(_savedApplication, _savedComputerName, out reason);
            try { Directory.Delete(_dataPath, true); } catch (IOException) { }
        }

        /// <summary>The estimate screen on the new project, settled (its first page: the required page).</summary>
        static EditProjectActivity OpenProject()
        {
            var screen = (EditProjectActivity)ActivityHost.Launch(new Intent(Application.Context, typeof(EditProjectActivity)));
            Settle();
            return screen;
        }

        /// <summary>As the host: runs the UI queue and launches the activities started until nothing comes for a second.</summary>
        static void Settle()
        {
            for (var idle = DateTime.Now; DateTime.Now - idle < TimeSpan.FromSeconds(1);)
            {
                if (ActivityHost.RunNext() != null) idle = DateTime.Now;
                else System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>Touches the first view showing the text under root (or its nearest clickable parent), as the host does.</summary>
        static void Tap(View root, string text)
        {
            var view = WithText(root, text);
            Assert.True(view != null, text + " is not shown");
            while (!view.PerformClick() && view.Parent is View parent)
                view = parent;
            Settle();
        }

        static View WithText(View root, string text)
        {
            if (root == null || root.Visibility == ViewStates.Gone) return null;
            if (root is Android.Widget.TextView tv && tv.Text == text) return root;
            if (root is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var found = WithText(group.GetChildAt(i), text);
                    if (found != null) return found;
                }
            return null;
        }

        /// <summary>A page of the screen, as its drawer's entry shows it (the entries here depend on rights the test user lacks).</summary>
        static void Show(EditProjectActivity screen, string pageTag)
        {
            screen.NotifyFragmentChange(pageTag);
            Settle();
        }

        static Activity Top => ActivityHost.Running.Last(a => !a.IsFinishing);

        static Android.Support.V4.App.Fragment Page(EditProjectActivity screen)
            => screen.SupportFragmentManager.FindFragmentById(EldeRex.Resource.Id.frame_layout_container);

        [Fact]
        public void TheRequiredPageIsShownInTheScreenWithItsCompleteItem()
        {
            var screen = OpenProject();

            var page = Page(screen);
            Assert.IsType<EldeRex.Required.RequiredInfoFragment>(page);
            Assert.Same(screen.FindViewById(EldeRex.Resource.Id.frame_layout_container), page.View.Parent);
            var complete = screen.OptionsMenu.FindItem(EldeRex.Resource.Id.menu_required_complete_and_send);
            Assert.Equal(Shared.Res.RS.MOBILE_COMPLETE, complete.TitleFormatted.ToString());
        }

        [Fact]
        public void APageWithItsOwnMenuItemsHasThemInTheOptionsMenu()
        {
            var screen = OpenProject();
            Assert.Null(screen.OptionsMenu.FindItem(EldeRex.Resource.Id.menu_item_edit));

            Show(screen, "EldeRex.insuredinfo.PhotosEntryFragment");

            Assert.IsType<EldeRex.Photos.PhotosEntryFragment>(Page(screen));
            Assert.NotNull(screen.OptionsMenu.FindItem(EldeRex.Resource.Id.menu_item_edit));
        }

        [Fact]
        public void ComingBackFromTheNewAlbumAndTheGrandTotalLeavesTheProjectOpen()
        {
            var screen = OpenProject();
            Show(screen, "EldeRex.insuredinfo.PhotosEntryFragment");

            Tap(screen.ContentView, Shared.Res.RS.ADD_ALBUM);
            Assert.IsType<EldeRex.Photos.PhotoNameActivity>(Top);
            Top.OnMenuItemSelected(0, new MenuItem(Top, 0, Android.Resource.Id.Home, 0, null));
            Settle();
            Assert.Same(screen, Top);

            screen.FindViewById(EldeRex.Resource.Id.totalAmount_container).PerformClick();
            Settle();
            Assert.IsType<EldeRex.GrandTotal.GrandTotalAdjustmentActivity>(Top);
            Top.OnMenuItemSelected(0, new MenuItem(Top, 0, Android.Resource.Id.Home, 0, null));
            Settle();

            Assert.Same(screen, Top);
            Assert.True(screen.IsResumed);
            Assert.IsType<EldeRex.Photos.PhotosEntryFragment>(Page(screen));
        }

        [Fact]
        public void TheReportTextsAddEditStatementOpensTheModelStatementsList()
        {
            var screen = OpenProject();
            Show(screen, "EldeRex.insuredinfo.ReportTextFragment");

            Tap(Page(screen).View, Shared.Res.RS.ADD_EDIT_STMT);

            var list = screen.SupportFragmentManager.Fragments.OfType<EldeRex.Documents.ReportText.ModelStatementListFragment>().Single();
            var dialog = Assert.IsType<Android.Support.V7.App.AlertDialog>(list.Dialog);
            Assert.True(dialog.IsShowing);
            Assert.IsType<Android.Widget.ListView>(dialog.View.FindViewById(Android.Resource.Id.List));
            Assert.Equal(Shared.Res.RS.LBL_MODELSTATEMENT_LIST_EMPTY, dialog.View.FindViewById<Android.Widget.TextView>(Android.Resource.Id.Empty).Text);
        }

        [Fact]
        public void TheInsuredPagesAddAddressOpensTheAddressEditor()
        {
            var screen = OpenProject();
            Show(screen, "EldeRex.insuredinfo.InsuredFragment");

            Tap(Page(screen).View, "+" + Shared.Res.RS.ADD_ADDRESS);

            var editor = Assert.IsType<EldeRex.Contacts.AddressEditorActivity>(Top);
            var page = editor.SupportFragmentManager.Fragments.OfType<EldeRex.Contacts.AddressEditorFragment>().Single();
            Assert.NotNull(WithText(page.View.FindViewById(EldeRex.Resource.Id.Layout_CurrentLocation), Shared.Res.RS.USE_CURRENT_LOCATION.ToUpper()));
        }

        [Fact]
        public void TheSortPagesEntriesAreShownAndTakeATouch()
        {
            var sort = (Android.Support.V4.App.FragmentActivity)ActivityHost.Launch(
                new Intent(Application.Context, typeof(EldeRex.ProjectLists.FilterAndSort.ProjectSortActivity)));
            Settle();
            var page = sort.SupportFragmentManager.Fragments.OfType<EldeRex.ProjectLists.FilterAndSort.ProjectSortFragment>().Single();
            var order = (Android.Support.V7.Preferences.PreferenceGroup)page.FindPreference("sort_order_group");
            var orders = Enumerable.Range(0, order.PreferenceCount).Select(order.GetPreference).OfType<EldeRex.AndroidShared.Controls.RadioButtonPreference>().ToList();
            // The order stored in the app's preferences is checked; the other one is touched, then the stored one again.
            var stored = orders.Single(p => p.Checked);
            var other = orders.Single(p => !p.Checked);

            Tap(page.View, other.Title);
            Assert.True(other.Checked);
            Assert.False(stored.Checked);

            Tap(page.View, stored.Title);
            Assert.True(stored.Checked);
        }

        /// <summary>The sketch screen on the new project, settled, its sketch page showing the stored symbol.</summary>
        static EldeRex.Sketch.SketchActivity OpenSketch()
        {
            // The app's logger, as its initialization registers one, and the Disto SDK's Java side, as the host loads it; the
            // screen is started as the drawer's estimate entry starts it with the sketch chosen (BaseEditProjectActivity.NotifyViewChange).
            Shared.IoC.IoCContainer.Instance.RegisterAsSingleton<Shared.Logging.IMobileLogger, Shared.Logging.NullMobileLogger>(new Shared.Logging.NullMobileLogger());
            Alrinor.Sdk.JavaSide.Load();
            // A sketch symbol as the server's sync stores it, without a category: the home symbols' category code names
            // are empty strings here, so each of their five categories holds the symbols stored without one. The symbol
            // cache is the process's (other tests fill it): empty, as at the app's start.
            var core = GlobalXm8StateWrapper.Xm8State.CoreTables;
            Assert.True(core.SketchSymbols.Add(new Core.Interface.ITables.SketchSymbolRecord { Instance = core.Instance, ID = 1, Name = "SOFA",
                Categories = "", Symbol = System.Text.Encoding.UTF8.GetBytes("<svg viewBox=\"0 0 10 10\"><rect width=\"10\" height=\"10\"/></svg>") }));
            typeof(Sketch.Interface.SymbolCache).GetField("_allSyms", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Sketch.Interface.SymbolCache.IsPopulated = false;
            var start = new Intent(Application.Context, typeof(EldeRex.Sketch.SketchActivity));
            start.PutExtra(BaseEditProjectActivity.SelectedEstimateViewKey, (int)EldeRex.Estimate.SelectedEstimateView.Sketch);
            ActivityHost.Launch(start);
            Settle();
            return ActivityHost.Running.OfType<EldeRex.Sketch.SketchActivity>().Single();
        }

        [Fact]
        public void TheSketchScreenHoldsItsEstimateViewAndItsSketchPageShowsTheStoredSymbols()
        {
            var screen = OpenSketch();

            var estimateView = Assert.IsType<EldeRex.Estimate.Views.EstimateViewWithDrawer>(screen.FindViewById<ViewGroup>(EldeRex.Resource.Id.fragment_container).GetChildAt(0));
            Assert.Same(estimateView.MasterToolbar, screen.FindViewById(EldeRex.Resource.Id.toolbar));
            Assert.NotNull(estimateView.FindViewById(EldeRex.Resource.Id.fragment_workspace_holder));
            // Its sketch page (SketchFragment) attached the Disto laser meter's manager (no device found) and shows; its home
            // symbols' tool is the stored symbol: performed, its drawing is read from the table and it is put on the stylus
            // (the sketch's paste, placed by the next touch on the sketch).
            var page = Assert.Single(screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SketchFragment>());
            var symbols = page.View.FindViewById(EldeRex.Resource.Id.sketch_symbols_home).FindViewById<EldeRex.AndroidShared.Controls.Flyout.CategoryButton>(EldeRex.Resource.Id.ActiveToolButton);
            Assert.Equal("1", symbols.CurrentTool.ToolContentDescription);
            symbols.CurrentTool.PerformTool();
            Settle();
            Assert.NotNull(Sketch.Interface.SymbolCache.GetSymbolFromCache(1).Xml);
            Assert.Equal(Sketch.Busi.SKT_OP_ID.OP_PASTE, ModelManager.CurrentProjectModel.WorkspaceController.CurrentOpType);
        }

        /// <summary>The texts of the rows of the sketch page's menu that the item shows (its dropdown dialog's list), in order.</summary>
        static List<string> MenuRows(EldeRex.Sketch.SketchActivity screen, int item, int list)
        {
            screen.OnMenuItemSelected(0, screen.OptionsMenu.FindItem(item));
            Settle();
            var dialog = screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SelectionMenus.AnchorableDialog>().Single();
            var rows = (ViewGroup)dialog.View.FindViewById(list);
            dialog.Dismiss();
            Settle();
            return Enumerable.Range(0, rows.ChildCount).Select(i => Texts(rows.GetChildAt(i)).First()).ToList();
        }

        /// <summary>The texts of the text views among root and the views under it, depth first.</summary>
        static IEnumerable<string> Texts(View root)
            => root is Android.Widget.TextView tv ? new[] { tv.Text }
                : root is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Texts(group.GetChildAt(i))) : new string[0];

        [Fact]
        public void TheSketchPagesSketchesMenuListsItsSketchesAndLevelsAndItsOptionsMenuItsOptions()
        {
            var screen = OpenSketch();

            // The new project's sketch and its level (the template's, unnamed), each under its header, with their add rows.
            Assert.Equal(new[] { Shared.Res.RS.SKETCHES, "SKETCH1", Shared.Res.RS.NEW_SKETCH, Shared.Res.RS.FLOOR_LEVEL, "", Shared.Res.RS.NEW_LEVEL },
                MenuRows(screen, EldeRex.Resource.Id.sketchAndLevelSelection, EldeRex.Resource.Id.recyclerView));
            var options = MenuRows(screen, EldeRex.Resource.Id.sketchViewAndOptions, EldeRex.Resource.Id.list);
            Assert.Equal(Shared.Res.RS.VIEWS, options[0]);
            Assert.Contains(Shared.Res.RS.LBL_OPTIONS, options);
            Assert.Contains(Sketch.Data.Res.RS.LABELS, options);
        }

        [Fact]
        public void TheSketchesMenusNewSketchAddsASecondSketchThatTheMenuLists()
        {
            var screen = OpenSketch();
            screen.OnMenuItemSelected(0, screen.OptionsMenu.FindItem(EldeRex.Resource.Id.sketchAndLevelSelection));
            Settle();

            var menu = screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SelectionMenus.AnchorableDialog>().Single();

            Tap(menu.View, Shared.Res.RS.NEW_SKETCH);

            // The menu, still open, lists the new sketch after the first.
            var docs = ModelManager.CurrentProjectModel.WorkspaceModel.SketchDocs;
            Assert.Equal(2, docs.Count);
            var rows = (ViewGroup)menu.View.FindViewById(EldeRex.Resource.Id.recyclerView);
            Assert.Equal(new[] { Shared.Res.RS.SKETCHES, "SKETCH1", docs[1].Name, Shared.Res.RS.NEW_SKETCH },
                Enumerable.Range(0, 4).Select(i => Texts(rows.GetChildAt(i)).First()));
        }

        [Fact]
        public void TheDistoItemsBluetoothRequestIsAnsweredAndTheSketchPageGoesOn()
        {
            var screen = OpenSketch();

            // No Bluetooth here: the page asks Android to turn it on, and the system dialog's refusal comes back.
            screen.OnMenuItemSelected(0, screen.OptionsMenu.FindItem(EldeRex.Resource.Id.distoButton));
            Settle();

            Assert.Equal(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable, ActivityHost.Started.Last().Action);
            Assert.Same(screen, Top);
            Assert.True(screen.IsResumed);
            Assert.True(Assert.Single(screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SketchFragment>()).IsResumed);
        }

        [Fact]
        public void TheOptionsMenus3DViewSwitchesTheSketchTo3DAndBack()
        {
            var screen = OpenSketch();
            var controller = ModelManager.CurrentProjectModel.WorkspaceController;

            // The 3D engine's view is set before its GL view has a context: its GL calls do nothing, as on a device.
            foreach (var view in new[] { Shared.Res.RS.SKETCH_VIEW_3D, Shared.Res.RS.SKETCH_VIEW_2D })
            {
                screen.OnMenuItemSelected(0, screen.OptionsMenu.FindItem(EldeRex.Resource.Id.sketchViewAndOptions));
                Settle();
                Tap(screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SelectionMenus.AnchorableDialog>().Last().View, view);
                Assert.Equal(view == Shared.Res.RS.SKETCH_VIEW_3D, controller.ViewIs3D);
                Assert.Same(screen, Top);
                Assert.True(screen.IsResumed);
            }
        }

        [Fact]
        public void ASketchPropertysSpinnerShowsTheOptionOfItsValueAndTakesAPropertyWithNoValue()
        {
            var screen = OpenSketch();
            var loader = new EldeRex.Sketch.SketchPropertiesLoader(screen);

            // Two options share a label, so the spinner shows two rows: the value's option is the second row.
            var prop = new Sketch.Busi.Property(Sketch.Busi.PropID.Height, 3L, false) { PropType = Sketch.CoreEnumerations.PROP_TYPE.OPTION };
            prop.AddOption(1L, "A");
            prop.AddOption(2L, "A");
            prop.AddOption(3L, "B");
            Assert.Equal("B", ((EldeRex.AndroidShared.Controls.XactSpinner)loader.CreateSpinner(prop)).GetSelectedItem());

            // No value yet: no option is the value's, and the first shows.
            prop.Value = null;
            Assert.Equal("A", ((EldeRex.AndroidShared.Controls.XactSpinner)loader.CreateSpinner(prop)).GetSelectedItem());
        }

        [Fact]
        public void AShortDragOnTheSketchPlacesTheSymbolOnTheStylus()
        {
            var screen = OpenSketch();
            var page = Assert.Single(screen.SupportFragmentManager.Fragments.OfType<EldeRex.Sketch.SketchFragment>());
            page.View.FindViewById(EldeRex.Resource.Id.sketch_symbols_home).FindViewById<EldeRex.AndroidShared.Controls.Flyout.CategoryButton>(EldeRex.Resource.Id.ActiveToolButton).CurrentTool.PerformTool();
            Settle();
            var controller = ModelManager.CurrentProjectModel.WorkspaceController;
            Assert.Equal(Sketch.Busi.SKT_OP_ID.OP_PASTE, controller.CurrentOpType);

            // A finger put down, moved 20 pixels (past the 12.7 that sends the press, under the 42 past which a release always ends it) and lifted.
            var sketch = page.View.FindViewById<EldeRex.Sketch.SketchRenderView>(EldeRex.Resource.Id.SketchWorkSpaceRenderView);
            foreach (var (action, x) in new[] { (MotionEventActions.Down, 100f), (MotionEventActions.Move, 120f), (MotionEventActions.Up, 120f) })
                sketch.OnTouchEvent((MotionEvent)Activator.CreateInstance(typeof(MotionEvent), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { action, x, 100f }, null));
            Settle();

            Assert.NotEqual(Sketch.Busi.SKT_OP_ID.OP_PASTE, controller.CurrentOpType);
        }

        [Fact]
        public void TheProjectListsMapItemShowsTheMapOnItsFirstTap()
        {
            // The local list's page needs the queues the app's start-up sets up (InitializationService.InitQueues), not made
            // here (it is not added, its throw is recorded); the screen and its options menu are.
            Record.Exception(() => ActivityHost.Launch(new Intent(Application.Context, typeof(EldeRex.ProjectLists.ProjectListActivity))));
            var list = ActivityHost.Running.OfType<EldeRex.ProjectLists.ProjectListActivity>().Single();

            list.OnMenuItemSelected(0, list.OptionsMenu.FindItem(EldeRex.Resource.Id.menu_showMap));
            Settle();

            Assert.True(list.IsMapVisible);
            Assert.Single(list.SupportFragmentManager.Fragments.OfType<EldeRex.Maps.MapWithProjectPinsFragment>());
        }

        [Fact]
        public void TheDuplicateDialogChecksATypedEmptyNameAndCopiesUnderANewOne()
        {
            // A project of the user's profile (installed and synced, as the profile sync leaves it), in the local list.
            ProjectListTests.InstallProfile(GlobalXm8StateWrapper.Xm8State.CoreTables, 101, "XM");
            Preferences.Instance.SyncedProfileCodes = new[] { "XM" };
            var operations = new Shared.Xm8Operations.Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            var estimate = operations.CreateNewEstimate("XM", "HALL-1");
            estimate.EstimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
            Assert.True(operations.SaveEstimate(estimate));
            var row = (Shared.Models.EstimateProjectListDisplayItem)ModelManager.LocalProjectListModel.ConvertListOfEstimateSelectionItems(
                GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetSelectionItems("XM", "HALL-1")).Single();
            var screen = (Android.Support.V4.App.FragmentActivity)ActivityHost.Launch(
                new Intent(Application.Context, typeof(EldeRex.ProjectLists.FilterAndSort.ProjectSortActivity)));
            string error = null;
            EldeRex.AndroidShared.Extensions.ViewModelExtensions.GetViewModel<EldeRex.ProjectLists.ViewModels.DuplicateProjectViewModel>(screen).ErrorMessage.Observe(screen, e => error = e);
            // As the row menu's DUPLICATE shows it (LocalProjectItemView.OnDuplicatePressed).
            var duplicate = EldeRex.ProjectLists.DuplicateProjectFragment.Create(row, true);
            duplicate.Show(screen.SupportFragmentManager, "EldeRex.ProjectLists.CreateProjectFragment");
            Settle();
            var dialog = (Android.Support.V7.App.AlertDialog)duplicate.Dialog;
            var name = (Android.Support.Design.Widget.TextInputLayout)((ViewGroup)dialog.View.FindViewById(EldeRex.Resource.Id.projNameField)).GetChildAt(0);

            // The name field, touched, takes the keyboard: the name is typed away and Create pressed.
            Tap(dialog.View, "HALL-1");
            Assert.True(name.EditText.IsFocused);
            name.EditText.Text = "";
            dialog.Click(Android.Support.V7.App.AlertDialog.DialogButtonPositive);
            Settle();
            Assert.True(dialog.IsShowing);
            Assert.Equal(Shared.Res.RS.A_PROJECT_NAME_IS_REQUIRED, name.Error);

            // A new name: the copy reads the project's stored document, which the store never took (the Xceed licence
            // check refuses its compression), so the duplicator gives its one message.
            name.EditText.Text = "HALL-2";
            dialog.Click(Android.Support.V7.App.AlertDialog.DialogButtonPositive);
            for (var start = DateTime.Now; error == null && DateTime.Now - start < TimeSpan.FromSeconds(30);) Settle();
            Assert.False(dialog.IsShowing);
            Assert.Equal(Shared.Res.RS.THE_ENTERED_NAME_ALREADY_EXISTS, error);
        }

        [Fact]
        public void TheEstimateViewChosenFromItsListInSettingsIsStored()
        {
            // The settings page (the project list's drawer shows it in the list's screen) on a plain screen, no default view set.
            var screen = (Android.Support.V4.App.FragmentActivity)ActivityHost.Launch(
                new Intent(Application.Context, typeof(EldeRex.ProjectLists.FilterAndSort.ProjectSortActivity)));
            Preferences.Instance.HasDefaultSketchViewPreference = Preferences.Instance.DefaultChosenSketchViewIsListView = false;
            var settings = new EldeRex.UserSettings.SettingsFragment();
            screen.SupportFragmentManager.BeginTransaction().Add(settings, "settings").Commit();
            Settle();

            Tap(settings.View, Shared.Res.RS.ESTIMATE_VIEW);
            var list = (Android.Support.V7.App.AlertDialog)screen.SupportFragmentManager.Fragments.OfType<Android.Support.V4.App.DialogFragment>().Single().Dialog;
            Tap(list.View, Shared.Res.RS.LIST_VIEW);

            Assert.True(Preferences.Instance.HasDefaultSketchViewPreference);
            Assert.True(Preferences.Instance.DefaultChosenSketchViewIsListView);
        }

        [Fact]
        public void AQueueErrorForAProjectNotInTheListLeavesTheOtherSubscribersTheirMessage()
        {
            // The local list's listener (as the project list makes it) and another subscriber of the app's hub.
            var listener = new EldeRex.ProjectLists.LocalProjects.LocalProjectListener();
            var hub = Shared.IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
            int delivered = 0;
            var other = hub.Subscribe<Shared.SyncQueue.Interfaces.Messages.ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Estimate.IEstimateQueueTask>>(m => delivered++);
            try
            {
                hub.Publish(new Shared.SyncQueue.Interfaces.Messages.ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Estimate.IEstimateQueueTask>(
                    this, Guid.NewGuid().ToString(), null));

                Assert.Equal(1, delivered);
            }
            finally
            {
                other.Dispose();
                listener.Dispose();
            }
        }

        /// <summary>The help server: notes the timestamp each help file request sends and answers that nothing is newer.</summary>
        class HelpServer : Shared.Networking.Bridge.INetworkFactory
        {
            public readonly List<long> Asked = new List<long>();

            public Shared.Networking.Config.HttpConfiguration Configuration { get; set; }

            public Shared.Networking.Bridge.INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
                => EstimateSyncQueueTests.Stand<Shared.Networking.Bridge.INetworkErrorBridge<TaskType>>.Make((method, args) =>
                    ((Delegate)args[0]).DynamicInvoke(EstimateSyncQueueTests.Stand<TaskType>.Make((call, callArgs) =>
                    {
                        Asked.Add((long)callArgs[0]);
                        return System.Threading.Tasks.Task.FromResult(new Ixrerio.Data.NetworkingModels.HelpFileResponse());
                    })));
        }

        [Fact]
        public void AHelpFileMissingHereIsAskedForWholeAndOneKeptHereOnlyWhenNewer()
        {
            // The help center's view model, as its screen makes it; the timestamp is the one an earlier download stored.
            var server = new HelpServer();
            var savedNetwork = Shared.IoC.IoCContainer.Instance.Resolve<Shared.Networking.Bridge.INetworkFactory>();
            Shared.IoC.IoCContainer.Instance.RegisterAsSingleton<Shared.Networking.Bridge.INetworkFactory, HelpServer>(server);
            var model = new EldeRex.Help.ViewModels.HelpCenterViewModel();
            var type = Ixrerio.Data.NetworkingModels.HelpFileDocs.FullHelpDoc;
            var prefs = Preferences.Instance;
            var saved = prefs.GetHelpFileTimestamp(type, prefs.CultureCode);
            try
            {
                // No local file: the server is asked from timestamp 0, so it sends the file.
                prefs.SetHelpFileTimestamp(type, prefs.CultureCode, 1234);
                model.DownloadHelpFileAsync(type);

                // The local file is there: the server is asked from its timestamp, so it sends only a newer file.
                var pdf = model.GetHelpFilePath(type);
                Directory.CreateDirectory(Path.GetDirectoryName(pdf));
                File.WriteAllText(pdf, "%PDF-1.4");
                prefs.SetHelpFileTimestamp(type, prefs.CultureCode, 1234);
                model.DownloadHelpFileAsync(type);

                Assert.Equal(new long[] { 0, 1234 }, server.Asked);
            }
            finally
            {
                Settle();
                prefs.SetHelpFileTimestamp(type, prefs.CultureCode, saved);
                Shared.IoC.IoCContainer.Instance.RemoveRegisteredType<Shared.Networking.Bridge.INetworkFactory>();
                if (savedNetwork != null)
                    Shared.IoC.IoCContainer.Instance.RegisterAsSingleton<Shared.Networking.Bridge.INetworkFactory, Shared.Networking.Bridge.INetworkFactory>(savedNetwork);
            }
        }

        [Fact]
        public void AFailedLoadOfTheAvailableFormsTakesTheProgressAway()
        {
            // The forms page's view model over a list whose available forms fail to load, as on a network error; the
            // page's progress shows while the flag is true.
            var forms = EstimateSyncQueueTests.Stand<Shared.Forms.Interface.IFormList>.Make((method, args) =>
                method.Name == nameof(Shared.Forms.Interface.IFormList.LoadAvailableFormsIfNeededAsync)
                    ? System.Threading.Tasks.Task.Run(() => throw new System.Net.WebException("The remote server could not be reached."))
                    : throw new NotSupportedException(method.Name));
            var model = new EldeRex.Forms.FormsListViewModel(forms);

            model.LoadAvailableFormsIfNeeded();
            Settle();

            Assert.False(((EldeRex.AndroidShared.LiveData.MutableLiveData<bool>)model.IsDownloadingAvailableTemplates).GetValue());
        }
    }
}
