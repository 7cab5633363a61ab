/*
 * Builds the control center's backstage menu as a tree of TabStripBackstageItem objects, then
 * keeps selected items in step with the panes they control. GetBackstage clears the caller's
 * collection and fills it in a fixed order: an optional new-project item, the Options page, the
 * Tools group, the Help page, and Exit, with each Init method appending its own subtree. Items
 * that change after building (the view toggles, the preview groups, the language group and the
 * training-center item) are stored in fields. SetMenusState, the Update and On-changed methods,
 * the Show handlers and UncheckOtherLanguages all work through those fields, so they depend on
 * GetBackstage having run first. Menu commands go to the control center presenter, and
 * availability checks go to the state object.
 */
namespace Ixrerio.MP.Proj.Presenter.App {
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Sys;
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    public partial class ControlCenterBackstagePresenter
    {
        /// <summary>
        /// Assigned only when IsXactNetAvailable is true during InitViewMenu, so it can stay null.
        /// SetMenusState and OnLordeVexVisibilityChanged both test for null before using it.
        /// </summary>
        private TabStripBackstageItem _xactNetVisibilityMenu;
        /// <summary>
        /// Dashboard preview group. SetMenusState sets its visibility from
        /// IsProjectPreviewAvailable.
        /// </summary>
        private TabStripBackstageItem _dashProjectPreviewMenu;
        /// <summary>
        /// Show toggle of the dashboard preview. Its IsChecked decides whether the sketch and note
        /// items under it are enabled.
        /// </summary>
        private TabStripBackstageItem _showDashProjectPreviewMenu;
        /// <summary>
        /// The dashboard sketch and note items are a pair. After
        /// OnDashboardProjectPreviewTypeChanged runs, exactly one of them is checked. All eight
        /// preview fields are assigned together, and only when IsProjectPreviewAvailable is true in
        /// InitViewMenu.
        /// </summary>
        private TabStripBackstageItem _showDashProjectPreviewSketchMenu;
        private TabStripBackstageItem _showDashProjectPreviewNoteMenu;
        /// <summary>
        /// Project-list counterparts of the four dashboard preview fields above. They have the same
        /// structure, but their commands route to the non-dashboard handlers.
        /// </summary>
        private TabStripBackstageItem _projectPreviewMenu;
        private TabStripBackstageItem _showProjectPreviewMenu;
        private TabStripBackstageItem _showProjectPreviewSketchMenu;
        private TabStripBackstageItem _showProjectPreviewNoteMenu;
        /// <summary>
        /// Assigned on every GetBackstage call, so it is non-null once the menu has been built at
        /// least once.
        /// </summary>
        private TabStripBackstageItem _languageMenu;
        /// <summary>
        /// Kept so that OnlineTrainingCenter can show a loading text on this exact item and restore
        /// it later from the control center's callback.
        /// </summary>
        private TabStripBackstageItem _onlineTrainingCenterBackstageItem;

        /// <summary>
        /// Only stores the two dependencies. No item exists until GetBackstage is called, so every
        /// item field is null up to that point.
        /// </summary>
        public ControlCenterBackstagePresenter([NotNull] IControlCenterPresenter presenter, [NotNull] IXm8State state)
        {
            this.ControlCenter = presenter;
            this.Xm8State = state;
        }

        /// <summary>
        /// Supplies availability flags, company type, user record, languages and core tables. Every
        /// conditional item in the menu consults it when the menu is built.
        /// </summary>
        [NotNull]
        private IXm8State Xm8State { get; set; }

        /// <summary>
        /// Receives every menu command. Its flags and pane-visibility properties are also read
        /// while building, to set each item's initial visible and checked state.
        /// </summary>
        [NotNull]
        private IControlCenterPresenter ControlCenter { get; set; }

        /// <summary>
        /// Rebuilds the menu in place, then calls onComplete synchronously with this presenter as
        /// sender. Each call creates new item objects. Fields assigned only under a condition keep
        /// the item from an earlier call when that condition is false this time, and that older
        /// item is no longer in the collection.
        /// </summary>
        public void GetBackstage([NotNull] ObservableCollection<TabStripBackstageItem> backstageItems, [NotNull] EventHandler onComplete)
        {
            // Clearing first means a second call replaces the menu instead of appending a second
            // copy.
            backstageItems.Clear();


            if (!this.Xm8State.IsAvailable(AvailableEnum.OPEN_NEW_PROJECT))
            {
                backstageItems.Add(new TabStripBackstageItem(null)
                                       {
                                           Text = RS.MENU_ITEM_NEW_PROJ,
                                           Command = new RelayCommand(this.ControlCenter.OnNewProject)
                                       });
            }
            // The order of these calls is the order in which the pages appear. Each call appends
            // one top-level entry, and Exit comes last.
            this.InitOptionsPage(backstageItems);
            this.InitToolsPage(backstageItems);
            this.InitHelpPage(backstageItems);
            backstageItems.Add(new TabStripBackstageItem(null) { Text = RS.CC_EXIT_MENU, Command = new RelayCommand(this.ControlCenter.OnExit) });
            // Fires after all items are added. Some visibilities (report editor, activity
            // calendar) are set by callbacks passed to GetProfilesWithAvailableAsync, so they may
            // still change after this notification.
            onComplete(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reapplies state to the tracked items. Group visibility follows the control center's
        /// current flags, and each sketch/note pair is enabled only while its show toggle is
        /// checked. Any block whose items were never created is skipped, so this does nothing for
        /// features that were unavailable when the menu was built.
        /// </summary>
        public void SetMenusState()
        {
            if (this._xactNetVisibilityMenu != null)
            {
                this._xactNetVisibilityMenu.IsVisible = this.ControlCenter.IsXactNetAvailable;
            }

            if (this._dashProjectPreviewMenu != null)
            {
                this._dashProjectPreviewMenu.IsVisible = this.ControlCenter.IsProjectPreviewAvailable;
            }

            if (this._projectPreviewMenu != null)
            {
                this._projectPreviewMenu.IsVisible = this.ControlCenter.IsProjectPreviewAvailable;
            }

            // Only the sketch and note items are null-checked. The show toggle is assigned in the
            // same InitViewMenu block, so it exists whenever these two do. Example: show toggle
            // unchecked gives both sketch and note IsEnabled = false.
            if ((this._showDashProjectPreviewSketchMenu != null) && (this._showDashProjectPreviewNoteMenu != null))
            {
                this._showDashProjectPreviewSketchMenu.IsEnabled = this._showDashProjectPreviewNoteMenu.IsEnabled = this._showDashProjectPreviewMenu.IsChecked;
            }

            // Same rule for the project-list preview: with the show toggle checked, both sketch
            // and note become enabled.
            if ((this._showProjectPreviewSketchMenu != null) && (this._showProjectPreviewNoteMenu != null))
            {
                this._showProjectPreviewSketchMenu.IsEnabled = this._showProjectPreviewNoteMenu.IsEnabled = this._showProjectPreviewMenu.IsChecked;
            }
        }

        /// <summary>
        /// Maps the note item's current check to a preview type: checked gives Note, unchecked
        /// gives Sketch. The menu checks are not changed here; keeping them exclusive is
        /// OnProjectPreviewTypeChanged's job. Requires that the project preview items were built,
        /// that is, IsProjectPreviewAvailable was true in InitViewMenu.
        /// </summary>
        public void ShowNoteProjectPreview()
        {
            this.ChangeProjectPreview(this._showProjectPreviewNoteMenu.IsChecked ? ProjectPreviewType.Note : ProjectPreviewType.Sketch);
        }

        /// <summary>
        /// Mirror of the note handler. Sketch checked sends Sketch, and unchecked sends Note, so
        /// unchecking either item always selects the other type.
        /// </summary>
        public void ShowSketchProjectPreview()
        {
            this.ChangeProjectPreview(this._showProjectPreviewSketchMenu.IsChecked ? ProjectPreviewType.Sketch : ProjectPreviewType.Note);
        }

        /// <summary>
        /// The same mapping for the dashboard note item. The result goes to
        /// ChangeDashProjectPreviewTypeChanged, which passes true as the dashboard flag.
        /// </summary>
        public void ShowNoteDashProjectPreview()
        {
            this.ChangeDashProjectPreviewTypeChanged(this._showDashProjectPreviewNoteMenu.IsChecked ? ProjectPreviewType.Note : ProjectPreviewType.Sketch);
        }

        /// <summary>
        /// The same mapping for the dashboard sketch item: checked sends Sketch, unchecked sends
        /// Note.
        /// </summary>
        public void ShowSketchDashProjectPreview()
        {
            this.ChangeDashProjectPreviewTypeChanged(this._showDashProjectPreviewSketchMenu.IsChecked ? ProjectPreviewType.Sketch : ProjectPreviewType.Note);
        }

        /// <summary>
        /// The type change reaches only a JalterelControlPresenter. Any other
        /// IControlCenterPresenter ignores the request silently, and the menu checks stay as the
        /// user left them.
        /// </summary>
        private void ChangeProjectPreview(ProjectPreviewType type)
        {
            var ctrl = this.ControlCenter as JalterelControlPresenter;
            if (ctrl != null)
            {
                ctrl.ChangePreviewType(false, type);
            }
        }

        /// <summary>
        /// Dashboard counterpart of ChangeProjectPreview. The first ChangePreviewType argument is
        /// true for the dashboard preview and false for the project list, the same meaning
        /// GetPreviewType has in InitViewMenu. Control centers of other types ignore the request in
        /// the same way.
        /// </summary>
        private void ChangeDashProjectPreviewTypeChanged(ProjectPreviewType type)
        {
            var ctrl = this.ControlCenter as JalterelControlPresenter;
            if (ctrl != null)
            {
                ctrl.ChangePreviewType(true, type);
            }
        }

        /// <summary>
        /// Sets the show toggle from the hidden flag and enables the pair to match. Example: hidden
        /// = true gives an unchecked toggle, with sketch and note both disabled. Unlike
        /// OnDashboardProjectPreviewVisibilityChanged, this writes unconditionally and requires the
        /// dashboard preview items to exist.
        /// </summary>
        public void UpdateDashProjectPreview(bool hidden)
        {
            this._showDashProjectPreviewMenu.IsChecked = !hidden;
            this._showDashProjectPreviewSketchMenu.IsEnabled = this._showDashProjectPreviewMenu.IsChecked;
            this._showDashProjectPreviewNoteMenu.IsEnabled = this._showDashProjectPreviewMenu.IsChecked;
        }

        /// <summary>
        /// Project-list counterpart of UpdateDashProjectPreview, with the same requirement that the
        /// items were built.
        /// </summary>
        public void UpdateProjectPreview(bool hidden)
        {
            this._showProjectPreviewMenu.IsChecked = !hidden;
            this._showProjectPreviewSketchMenu.IsEnabled = this._showProjectPreviewMenu.IsChecked;
            this._showProjectPreviewNoteMenu.IsEnabled = this._showProjectPreviewMenu.IsChecked;
        }

        /// <summary>
        /// Makes the project-list sketch/note pair exclusive for the given type; any value other
        /// than Sketch checks Note. Returns false without changing anything when the items are
        /// absent, and true otherwise, so the caller learns whether the menu now reflects the type.
        /// </summary>
        public bool OnProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            if ((this._showProjectPreviewSketchMenu != null) && (this._showProjectPreviewNoteMenu != null))
            {
                if (projectPreviewType == ProjectPreviewType.Sketch)
                {
                    this._showProjectPreviewNoteMenu.IsChecked = false;
                    this._showProjectPreviewSketchMenu.IsChecked = true;
                }
                else
                {
                    this._showProjectPreviewNoteMenu.IsChecked = true;
                    this._showProjectPreviewSketchMenu.IsChecked = false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Dashboard counterpart of OnProjectPreviewTypeChanged, with the same exclusive checks and
        /// the same return rule.
        /// </summary>
        public bool OnDashboardProjectPreviewTypeChanged(ProjectPreviewType projectPreviewType)
        {
            if ((this._showDashProjectPreviewSketchMenu != null) && (this._showDashProjectPreviewNoteMenu != null))
            {
                if (projectPreviewType == ProjectPreviewType.Sketch)
                {
                    this._showDashProjectPreviewNoteMenu.IsChecked = false;
                    this._showDashProjectPreviewSketchMenu.IsChecked = true;
                }
                else
                {
                    this._showDashProjectPreviewNoteMenu.IsChecked = true;
                    this._showDashProjectPreviewSketchMenu.IsChecked = false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only changes the show toggle. The sketch/note enable state is left for SetMenusState or
        /// UpdateDashProjectPreview to bring in line.
        /// </summary>
        public void OnDashboardProjectPreviewVisibilityChanged(bool isHidden)
        {
            HandleIsHidden(this._showDashProjectPreviewMenu, isHidden);
        }

        /// <summary>
        /// Project-list counterpart. It likewise leaves the sketch and note items' IsEnabled as
        /// they are.
        /// </summary>
        public void OnProjectPreviewVisibilityChanged(bool isHidden)
        {
            HandleIsHidden(this._showProjectPreviewMenu, isHidden);
        }

        /// <summary>
        /// Requires GetBackstage to have run, since _languageMenu is assigned only there. The
        /// string.Compare overload used here is culture-sensitive and case-sensitive, unlike the
        /// ordinal, case-insensitive comparison InitLanguageMenu uses to set the initial check.
        /// </summary>
        public void UncheckOtherLanguages([NotNull] string langCode)
        {
            foreach (var childItem in from TabStripBackstageItem childItem in this._languageMenu.Children where string.Compare(childItem.Text, langCode) == 0 select childItem)
            {
                childItem.IsChecked = false;
            }
        }

        /// <summary>
        /// Writes IsChecked only when it disagrees with !isHidden, so an item that is already
        /// consistent is left untouched. Example: isHidden = true with the item checked sets it
        /// unchecked, while isHidden = true with the item unchecked does nothing. The null test
        /// covers fields that were never assigned because their feature was unavailable.
        /// </summary>
        private static void HandleIsHidden([NotNull] TabStripBackstageItem item, bool isHidden)
        {
            if (item != null && (isHidden == item.IsChecked))
            {
                item.IsChecked = !isHidden;
            }
        }

        /// <summary>
        /// Here the check means "not hidden", which matches the initial value !IsLordeVexHidden
        /// given to this item in InitViewMenu.
        /// </summary>
        public void OnLordeVexVisibilityChanged(bool isHidden)
        {
            HandleIsHidden(this._xactNetVisibilityMenu, isHidden);
        }

        /// <summary>
        /// The Options page is a plain item, not a NewGroup. Besides the language and view groups,
        /// InitViewMenu also adds the two preview groups directly to this page.
        /// </summary>
        private void InitOptionsPage([NotNull] ObservableCollection<TabStripBackstageItem> backstageItems)
        {
            var options = new TabStripBackstageItem(null) { Text = RS.OPTIONS };
            backstageItems.Add(options);

            this.InitLanguageMenu(options);
            this.InitViewMenu(options);
        }

        /// <summary>
        /// The Tools group's children appear in call order: the Xnet submenu, services, modules,
        /// and the debug group. The debug group is added only under DebugMode.GCCollect.
        /// </summary>
        private void InitToolsPage([NotNull] ObservableCollection<TabStripBackstageItem> backstageItems)
        {
            var tools = TabStripBackstageItem.NewGroup(RS.MENU_TOOLS, null);
            backstageItems.Add(tools);

            this.InitXnetMenu(tools);
            this.InitServiceMenu(tools);
            this.InitModuleMenu(tools);
            this.InitDebugMenu(tools);
        }

        /// <summary>
        /// InitHelpMenu may also add links and debug groups to this same group, beside the help
        /// menu itself.
        /// </summary>
        private void InitHelpPage([NotNull] ObservableCollection<TabStripBackstageItem> backstageItems)
        {
            var help = TabStripBackstageItem.NewGroup(RS.HELP_MENU, null);
            backstageItems.Add(help);

            this.InitHelpMenu(help);
        }

        /// <summary>
        /// The view toggles are radio-typed items whose checks start from the control center's
        /// current state, so the menu opens in agreement with the visible panes.
        /// </summary>
        /// <summary>
        /// One check item per language the installation offers, named by its culture code (the
        /// text UncheckOtherLanguages matches); the current culture's item starts checked.
        /// </summary>
        private void InitLanguageMenu([NotNull] TabStripBackstageItem parent)
        {
            this._languageMenu = TabStripBackstageItem.NewGroup(RS.MENU_LANGUAGE, null);
            parent.Children.Add(this._languageMenu);

            foreach (LanguageRecord language in this.Xm8State.LanguageMethods.GetAvailableLanguages(false))
            {
                // Each command comes from GetLangCommand, so clicking passes that item's own code
                // to OnLanguageMenuClicked. The item text is the code itself, and a code that
                // differs from Cultures.Current only in letter case still starts checked.
                this._languageMenu.Children.Add(new TabStripBackstageItem(null)
                                {
                                    Text = language.Code,
                                    Command = new RelayCommand(this.GetLangCommand(language.Code)),
                                    Type = TabStripBackstageItemType.CheckBox,
                                    IsChecked = string.Compare(language.Code, Cultures.Current, StringComparison.OrdinalIgnoreCase) == 0
                                });
            }
        }

        /// <summary>
        /// The status-bar toggle is always added, and the other view items depend on flags. All
        /// initial checks reflect the control center at build time; later changes arrive through
        /// the On-changed and Update methods.
        /// </summary>
        private void InitViewMenu([NotNull] TabStripBackstageItem parent)
        {
            var viewMenu = TabStripBackstageItem.NewGroup(RS.VIEW_MENU, null);
            parent.Children.Add(viewMenu);
            var menus = viewMenu.Children;

            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.MENU_ITEM_STATUS_BAR,
                                Command = new RelayCommand(this.ControlCenter.ToggleStatusBar),
                                Type = TabStripBackstageItemType.CheckBox,
                                IsChecked = this.ControlCenter.IsStatusBarVisible
                            });

            if (this.ControlCenter.IsXactNetAvailable)
            {
                // Built only when available. Its check is the inverse of IsLordeVexHidden, the
                // same relation HandleIsHidden keeps afterwards.
                this._xactNetVisibilityMenu = new TabStripBackstageItem(null)
                                                    {
                                                        Text = RS.XM_UI_CC_XACTNET,
                                                        Command = new RelayCommand(this.ControlCenter.ToggleXactNet),
                                                        Type = TabStripBackstageItemType.CheckBox,
                                                        IsChecked = !this.ControlCenter.IsLordeVexHidden
                                                    };
                menus.Add(this._xactNetVisibilityMenu);
            }

            // The two reset items are plain commands with no check state. They are always present
            // regardless of flags.
            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.MENU_ITEM_RESET_DASHBOARD_VIEWS,
                                Command = new RelayCommand(this.ControlCenter.LoadDashboardDockingDefaults)
                            });

            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.MENU_ITEM_RESET_PROJECTS_VIEWS,
                                Command = new RelayCommand(this.ControlCenter.LoadProjectsDockingDefaults)
                            });


            // Both preview groups go into parent, the Options page, rather than into viewMenu, so
            // they sit beside the view group instead of inside it.
            if (this.ControlCenter.IsProjectPreviewAvailable)
            {
                var ctrl = this.ControlCenter as JalterelControlPresenter;
                // Sketch is the default type for both previews when the control center cannot
                // report one, that is, when it is not a JalterelControlPresenter.
                bool isProjectSketch = true;
                bool isDashSketch = true;

                // GetPreviewType(true) reads the dashboard preview type and false reads the
                // project list, the same flag meaning ChangePreviewType uses.
                if (ctrl != null)
                {
                    isDashSketch = ctrl.GetPreviewType(true) == ProjectPreviewType.Sketch;
                    isProjectSketch = ctrl.GetPreviewType(false) == ProjectPreviewType.Sketch;
                }

                this._dashProjectPreviewMenu = TabStripBackstageItem.NewGroup(RS.PROJECT_PREVIEW_DASHBOARD, null);
                parent.Children.Add(this._dashProjectPreviewMenu);

                // The show toggle's check is the inverse of IsDashboardProjectPreviewHidden. The
                // sketch and note items below read this check to set their initial IsEnabled.
                this._showDashProjectPreviewMenu = new TabStripBackstageItem(null)
                                                       {
                                                           Text = RS.SHOW_PROJECT_PREVIEW,
                                                           Command = new RelayCommand(this.ControlCenter.ToggleDashProjectPreview),
                                                           Type = TabStripBackstageItemType.CheckBox,
                                                           IsChecked = !this.ControlCenter.IsDashboardProjectPreviewHidden
                                                       };
                this._dashProjectPreviewMenu.Children.Add(this._showDashProjectPreviewMenu);

                // The sketch and note items start enabled only if the show toggle is checked. With
                // isDashSketch true, sketch starts checked and note unchecked, so exactly one of
                // the pair is checked at build time.
                this._showDashProjectPreviewSketchMenu = new TabStripBackstageItem(null)
                                                             {
                                                                 Text = RS.PRINT_UI_SKETCH,
                                                                 Command = new RelayCommand(this.ShowSketchDashProjectPreview),
                                                                 IsEnabled = this._showDashProjectPreviewMenu.IsChecked,
                                                                 Type = TabStripBackstageItemType.CheckBox,
                                                                 IsChecked = isDashSketch,
                                                                 Indent = true,
                                                             };
                this._dashProjectPreviewMenu.Children.Add(this._showDashProjectPreviewSketchMenu);

                // The note item's check is the complement of the sketch item's, which completes
                // the exclusive pair.
                this._showDashProjectPreviewNoteMenu = new TabStripBackstageItem(null)
                                                           {
                                                               Text = RS.EDPL_NOTE,
                                                               Command = new RelayCommand(this.ShowNoteDashProjectPreview),
                                                               Type = TabStripBackstageItemType.CheckBox,
                                                               IsEnabled = this._showDashProjectPreviewMenu.IsChecked,
                                                               IsChecked = !isDashSketch,
                                                               Indent = true
                                                           };
                this._dashProjectPreviewMenu.Children.Add(this._showDashProjectPreviewNoteMenu);

                // The same four-item structure for the project-list preview: a group, a show
                // toggle bound to IsProjectPreviewHidden, and a sketch/note pair driven by
                // isProjectSketch.
                this._projectPreviewMenu = TabStripBackstageItem.NewGroup(RS.PROJECT_PREVIEW_PROJ_SL, null);
                parent.Children.Add(this._projectPreviewMenu);

                this._showProjectPreviewMenu = new TabStripBackstageItem(null)
                                                   {
                                                       Text = RS.SHOW_PROJECT_PREVIEW,
                                                       Command = new RelayCommand(this.ControlCenter.ToggleProjectPreview),
                                                       Type = TabStripBackstageItemType.CheckBox,
                                                       IsChecked = !this.ControlCenter.IsProjectPreviewHidden
                                                   };
                this._projectPreviewMenu.Children.Add(this._showProjectPreviewMenu);

                // Enabled only while the project-list show toggle is checked. Starts checked when
                // isProjectSketch is true.
                this._showProjectPreviewSketchMenu = new TabStripBackstageItem(null)
                                                         {
                                                             Text = RS.PRINT_UI_SKETCH,
                                                             Command = new RelayCommand(this.ShowSketchProjectPreview),
                                                             IsEnabled = this._showProjectPreviewMenu.IsChecked,
                                                             Type = TabStripBackstageItemType.CheckBox,
                                                             IsChecked = isProjectSketch,
                                                             Indent = true,
                                                         };
                this._projectPreviewMenu.Children.Add(this._showProjectPreviewSketchMenu);
                // The complement of the sketch item: checked exactly when isProjectSketch is
                // false.
                this._showProjectPreviewNoteMenu = new TabStripBackstageItem(null)
                                                       {
                                                           Text = RS.EDPL_NOTE,
                                                           Command = new RelayCommand(this.ShowNoteProjectPreview),
                                                           Type = TabStripBackstageItemType.CheckBox,
                                                           IsEnabled = this._showProjectPreviewMenu.IsChecked,
                                                           IsChecked = !isProjectSketch,
                                                           Indent = true
                                                       };
                this._projectPreviewMenu.Children.Add(this._showProjectPreviewNoteMenu);
            }
        }

        /// <summary>
        /// The Xnet submenu is a plain item in the Tools group. Each entry is gated by control
        /// center flags, availability, company type, workstation status or a command-line switch.
        /// </summary>
        private void InitXnetMenu([NotNull] TabStripBackstageItem parent)
        {
            // Read once, then used for the connect, updates and configuration decisions below.
            var contentsOnline = this.Xm8State.IsXactContentsOnline;
            var xnetMenu = new TabStripBackstageItem(null) { Text = RS.XACTNET_MENU };
            parent.Children.Add(xnetMenu);
            var menus = xnetMenu.Children;

            if (this.ControlCenter.IsActivateDemoAvailable)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.XACTNET_ACTIVATE_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnXactNetActivateClicked)
                                });
            }

            // Registration is offered only to companies of a type other than Xm that also have
            // UsersOption available.
            if (this.Xm8State.CompanyType != CompanyTypeEnum.Xm && this.Xm8State.IsAvailable(AvailableEnum.UsersOption))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.MENU_ITEM_XACTNET_REGISTER,
                                    Command = new RelayCommand(this.ControlCenter.OnXactNetRegisterClicked)
                                });
            }

            // Either condition is enough: ConnectXT availability or online contents.
            if (this.Xm8State.IsAvailable(AvailableEnum.ConnectXT) || contentsOnline)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.XACTNET_CONNECT_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnXactNetConnectClicked)
                                });
            }
            
            if (this.Xm8State.IsAvailable(AvailableEnum.RequestDataFromXNet))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.XACTNET_REQUEST_DATA_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnXactNetRequestDataClicked)
                                });
                // The separator is added only together with the request-data item, so it always
                // follows that item.
                menus.Add(TabStripBackstageItem.NewSeparator());
            }

            // With contents online, both updates and configuration are omitted. Otherwise
            // configuration is always added, and updates unless the command line carries
            // NoAutoUpdate.
            if (!contentsOnline)
            {
                if (!XwCommandLine.Contains(ParameterID.NoAutoUpdate))
                {
                    menus.Add(new TabStripBackstageItem(null)
                                    {
                                        Text = RS.XACTNET_UPDATES_MENU,
                                        Command = new RelayCommand(this.ControlCenter.OnXactNetUpdatesClicked)
                                    });
                }

                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.XACTNET_CONFIGURATION_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnXactNetConfigurationClicked)
                                }); 
            }

            // Server scheduler needs all three: company type Xm, a workstation installation, and
            // RunServerScheduler availability. Its separator comes with it.
            if ((this.Xm8State.CompanyType == CompanyTypeEnum.Xm) && ApplicationData.IsWorkStation && this.Xm8State.IsAvailable(AvailableEnum.RunServerScheduler))
            {

                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.MENU_ITEM_SERVER_SCHEDULER,
                    Command = new RelayCommand(this.ControlCenter.OnServerSchedulerClicked)
                });
                menus.Add(TabStripBackstageItem.NewSeparator());
            }

            // Add and return licenses appear as a pair under one availability flag.
            if (this.Xm8State.IsAvailable(AvailableEnum.XNetLicenseManagement))
            {
                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.MENU_ITEM_ADD_LICENSES,
                    Command = new RelayCommand(this.ControlCenter.OnXactNetAddLicensesClicked)
                });

                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.MENU_ITEM_RETURN_LICENSES,
                    Command = new RelayCommand(this.ControlCenter.OnXactNetReturnLicensesClicked)
                });
            }
        }

        /// <summary>
        /// Present only when DebugMode.GCCollect is set. Its texts are literal strings rather than
        /// resources.
        /// </summary>
        private void InitDebugMenu([NotNull] TabStripBackstageItem parent)
        {
            if (DebugMode.GCCollect)
            {
                var debugMenu = TabStripBackstageItem.NewGroup("Debug", null);
                parent.Children.Add(debugMenu);
                var menus = debugMenu.Children;
                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = "Invoke Garbage Collection",
                    Command = new RelayCommand(Collect)
                });
            }
        }

        /// <summary>
        /// Collect, wait for finalizers, then collect again. The second pass can reclaim objects
        /// whose finalizers ran after the first pass queued them.
        /// </summary>
        private static void Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Module entries are added in a fixed order. The report editor and activity calendar items
        /// are always in the collection, and only their visibility varies.
        /// </summary>
        private void InitModuleMenu([NotNull] TabStripBackstageItem parent)
        {
            var moduleMenu = TabStripBackstageItem.NewGroup(RS.MODULES_MENU, null);
            parent.Children.Add(moduleMenu);
            var menus = moduleMenu.Children;

            // Compares only the two-letter ISO language name, so any culture whose language is
            // "en" passes, whatever its region.
            var enUS = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en";
            var reportEditorMenu = new TabStripBackstageItem(null) { Text = RS.REPORT_EDITOR_MENU, Command = new RelayCommand(this.ControlCenter.OnReportEditorClicked) };
            if (enUS)
            {
                // The item is added to the menu regardless of the outcome. The lambda captures
                // this item, so when the callback runs it sets visibility on the item already
                // shown: visible if any profile has the feature, hidden if the list is empty.
                this.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.ReportEditor, profiles => reportEditorMenu.IsVisible = profiles.Count != 0);
            }
            else
            {
                reportEditorMenu.IsVisible = false;
            }

            menus.Add(reportEditorMenu);
            // This separator is added unconditionally, even when the report editor ends up hidden.
            menus.Add(TabStripBackstageItem.NewSeparator());

            if (this.Xm8State.IsAvailable(AvailableEnum.TokenMgmt))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.TOKENS,
                                    Command = new RelayCommand(this.ControlCenter.OnTokensClicked)
                                });
            }

            var activityCalendarMenu = new TabStripBackstageItem(null) { Text = RS.MENU_ITEM_ACT_CALENDAR, Command = new RelayCommand(this.ControlCenter.ShowActivityCalendar) };
            // Unlike the report editor, the calendar's visibility does not depend on culture, only
            // on whether any profile has Calendar available.
            this.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.Calendar, profiles => activityCalendarMenu.IsVisible = profiles.Count != 0);
            menus.Add(activityCalendarMenu);

            if (this.Xm8State.IsAvailable(AvailableEnum.ActivityDaycard))
            {
                menus.Add(new TabStripBackstageItem(null) { Text = RS.ACTIVITY_DAYCARD, Command = new RelayCommand(this.ControlCenter.ShowActivityDaycard) });
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.CommunicateChartModule))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.PCA_MENU,
                                    Command = new RelayCommand(this.ControlCenter.EBRCB)
                                });
                // This separator comes only with the chart-module item.
                menus.Add(TabStripBackstageItem.NewSeparator());
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.AssignmentImport))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.XML_ASG_IMPORT_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnAssignmentImport)
                                });
            }
        }

        /// <summary>
        /// The services menu is a sequence of gated items broken up by separators. The config,
        /// request and reset-windows entries are always present.
        /// </summary>
        private void InitServiceMenu([NotNull] TabStripBackstageItem parent)
        {
            var serviceMenu = TabStripBackstageItem.NewGroup(RS.SERVICES_MENU, null);
            parent.Children.Add(serviceMenu);
            var menus = serviceMenu.Children;

            if (this.Xm8State.IsAvailable(AvailableEnum.ProfileAdd))
            {
                menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.ADD_PROFILES_MENU_ITEM,
                                Command = new RelayCommand(this.ControlCenter.AddProfiles)
                            });
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.ProfileDowngradeUpgrade))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.MANAGE_PROFILE_VERSIONS_MENU,
                                    Command = new RelayCommand(this.ControlCenter.ManageProfileVersions)
                                });
            }

            // Debug-only entry with literal text, shown when DebugMode.EditFeatureFlags is set.
            if (DebugMode.EditFeatureFlags)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = "Add Profile",
                                    Command = new RelayCommand(this.ControlCenter.AddProfile)
                                });
            }

            
            menus.Add(TabStripBackstageItem.NewSeparator());

            if (this.Xm8State.IsAvailable(AvailableEnum.FeedbackOption))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.FEEDBACK_MENU_ITEM,
                                    Command = new RelayCommand(this.ControlCenter.OnFeedback)
                                });
            }

            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.CONFIG_RECS_MENU,
                                Command = new RelayCommand(this.ControlCenter.OnConfigRecs)
                            });

            menus.Add(TabStripBackstageItem.NewSeparator());
            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.REQUEST_PL_MENU,
                                Command = new RelayCommand(this.ControlCenter.RequestPL)
                            });

            // This entry is gated by a control center property rather than by the state object's
            // availability flags.
            if (this.ControlCenter.IsDataTransferAvailable)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.DATA_TRANS_DATA_TRANSFER, 
                                    Command = new RelayCommand(this.ControlCenter.OnDataTransfer)
                                });
            }
            
            // Backup and restore come as a pair under DataTransferBackupRestore.
            if (this.Xm8State.IsAvailable(AvailableEnum.DataTransferBackupRestore))
            {
                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.DATA_TRANSFER_BACKUP_MENU,
                    Command = new RelayCommand(this.ControlCenter.OnDataTransferBackup)
                });
                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.MENU_ITEM_BACKUP_RESTORE,
                    Command = new RelayCommand(this.ControlCenter.OnBackupRestore)
                });
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.Scheduler))
            {
                menus.Add(new TabStripBackstageItem(null)
                {
                    Text = RS.MENU_ITEM_SCHEDULER,
                    Command = new RelayCommand(this.ControlCenter.OnSchedulerClicked)
                });
            }
            menus.Add(TabStripBackstageItem.NewSeparator());

            if (this.Xm8State.IsAvailable(AvailableEnum.TagsModify))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.MODIFY_LI_TAGS_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnModifyLITags)
                                });
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.ChangePassword))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.CHANGE_PASSWORD_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnChangePassword)
                                });
            }

            if (this.Xm8State.IsAvailable(AvailableEnum.ModifyCtInfo))
            {
                menus.Add(
                        new TabStripBackstageItem(null)
                            {
                                Text = RS.MODIFY_SIGNATURE,
                                Command = new RelayCommand(this.ControlCenter.OnModifySignature)
                            });
            }
            
            // Manage user licenses needs all three: contents not online, a workstation
            // installation, and License availability.
            if (this.Xm8State.IsXactContentsOnline == false && ApplicationData.IsWorkStation && this.Xm8State.IsAvailable(AvailableEnum.License))
            {
                menus.Add(
                        new TabStripBackstageItem(null)
                            {
                                Text = RS.MANAGE_USER_LICENSES_MENU,
                                Command = new RelayCommand(this.ControlCenter.OnManageUserLicenses)
                            });
            }

            menus.Add(TabStripBackstageItem.NewSeparator());
            // Admin login is offered only when the current user is not an admin and the company
            // type is not Xm. Its text comes from the Core.Data resource class rather than the
            // local RS.
            if (this.Xm8State.UserRecord.IsAdmin == false && this.Xm8State.CompanyType != CompanyTypeEnum.Xm)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = Core.Data.Res.RS.ADMIN_LOGIN_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnAdminLogin)
                                });
            }

            
            menus.Add(TabStripBackstageItem.NewSeparator());

            menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.RESET_WINDOWS_MENU,
                                    Command = new RelayCommand(this.ControlCenter.OnResetWindowPositions)
                                });

            menus.Add(TabStripBackstageItem.NewSeparator());

            if (this.Xm8State.IsAvailable(AvailableEnum.AutomaticEstimateUpload))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.UPLOAD_PROJ_MENU,
                                    Command =
                                        new RelayCommand(this.ControlCenter.OnUploadEstimates)
                                });
            }

            // Debug-only entry with literal text, shown when DebugMode.DumpReports is set.
            if (DebugMode.DumpReports)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = "Dump Reports",
                                    Command = new RelayCommand(this.ControlCenter.DumpReports)
                                });
            }

            menus.Add(TabStripBackstageItem.NewSeparator());
        }

        [NotNull]
        private Action GetLangCommand([NotNull] string lang)
        {
            return () => this.ControlCenter.OnLanguageMenuClicked(lang);
        }

        /// <summary>
        /// Builds the help group. Depending on flags, it may also add links and debug groups to
        /// parent beside it.
        /// </summary>
        private void InitHelpMenu([NotNull] TabStripBackstageItem parent)
        {
            var helpMenu = TabStripBackstageItem.NewGroup(RS.HELP_MENU, null);
            parent.Children.Add(helpMenu);
            var menus = helpMenu.Children;

            // isLocal is true when ActiveNet is not available. It decides whether online support
            // and the home-page and info links are added.
            var isLocal = !this.Xm8State.IsAvailable(AvailableEnum.ActiveNet);
            // The text comes from the "APPLICATION_HELP" string together with the product build
            // name for this instance's product and type.
            menus.Add(new TabStripBackstageItem(null)
                        {
                            Text = string.Format(RC.GetStr("APPLICATION_HELP", ApplicationData.GetProductBuildName(this.Xm8State.InstanceProduct, this.Xm8State.InstanceType))),
                            Command = new RelayCommand(this.ControlCenter.ShowHelp)
                        });

            if (isLocal)
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.MENU_ITEM_ONLINE_SUPPORT,
                                    Command = new RelayCommand(this.ControlCenter.OnlineSupport)
                                });
            }


            // Stored in a field because OnlineTrainingCenter changes this item's text and state
            // while the control center is loading.
            this._onlineTrainingCenterBackstageItem = new TabStripBackstageItem(null)
                                                        {
                                                            Text = RS.ONLINE_TRAINING_CENTER,
                                                            Command = new RelayCommand(this.OnlineTrainingCenter)
                                                        };
            menus.Add(this._onlineTrainingCenterBackstageItem);

            string unused;
            XactDoc doc;
            // The new-features item is added only when GlobalData.Get returns true for
            // WhatsNewFeatures at the running EXE_VERSION. Only that return value is used here.
            if (this.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.WhatsNewFeatures, BuildNo.EXE_VERSION, out unused, out doc))
            {
                menus.Add(new TabStripBackstageItem(null)
                                {
                                    Text = RS.NEW_FEATURES,
                                    Command = new RelayCommand(this.ControlCenter.OnNewFeaturesClick)
                                });
            }
            menus.Add(new TabStripBackstageItem(null)
                            {
                                Text = RS.WR_ABOUT(ApplicationData.GetApplicationForDisplay()),
                                Command = new RelayCommand(this.ControlCenter.AboutJalterel)
                            });
            
            // The links group is added to parent only if at least one of its entries will exist.
            // Local installations get the home-page and info links, and company type Xm gets the
            // sketch gallery.
            if (isLocal || this.Xm8State.CompanyType == CompanyTypeEnum.Xm)
            {
                var linkMenu = TabStripBackstageItem.NewGroup(RS.LINKS, null);
                parent.Children.Add(linkMenu);
                var linkMenus = linkMenu.Children;

                if (isLocal)
                {
                    linkMenus.Add(new TabStripBackstageItem(null)
                                        {
                                            Text = RS.MENU_ITEM_HOME_PAGE,
                                            Command = new RelayCommand(this.ControlCenter.HomePage)
                                        });
                    linkMenus.Add(new TabStripBackstageItem(null)
                                        {
                                            Text = RS.MENU_ITEM_XACTINFO,
                                            Command = new RelayCommand(this.ControlCenter.XactNetWeb)
                                        });
                }


                if (this.Xm8State.CompanyType == CompanyTypeEnum.Xm)
                {
                    linkMenus.Add(new TabStripBackstageItem(null)
                                        {
                                            Text = RS.MENU_ITEM_SKETCH_TEMPLATE_GALLERY,
                                            Command = new RelayCommand(this.ControlCenter.SketchTemplateItemGalleryClick)
                                        });
                }


            }

            // Shown when SetAvail is on or either registry path exists. The two reset entries
            // appear whenever the group does, but "Set Available Flags..." only under SetAvail.
            if (DebugMode.SetAvail || Registry.DoesRegistryPathExist(@"Debugging") || Registry.DoesRegistryPathExist(@"AvailOverride"))
            {
                var debugMenu = TabStripBackstageItem.NewGroup("Debug", null);
                parent.Children.Add(debugMenu);
                var menus2 = debugMenu.Children;

                if (DebugMode.SetAvail)
                {
                    menus2.Add(new TabStripBackstageItem(null)
                                    {
                                        Text = "Set Available Flags...",
                                        Command = new RelayCommand(this.ControlCenter.SetAvailFlags)
                                    });
                }

                menus2.Add(new TabStripBackstageItem(null)
                                {
                                    Text = "Reset Overrides",
                                    Command = new RelayCommand(this.ControlCenter.ResetOverrides)
                                });

                menus2.Add(new TabStripBackstageItem(null)
                                {
                                    Text = "Reset Overrides and Reopen",
                                    Command = new RelayCommand(this.ControlCenter.ResetOverridesAndReopen)
                                });
            }
        }

        /// <summary>
        /// Switches the item to the loading text with false, then hands the control center a
        /// callback that restores the normal text with true. The item stays in the loading state
        /// until the control center invokes that callback.
        /// </summary>
        private void OnlineTrainingCenter()
        {
            this._onlineTrainingCenterBackstageItem.UpdateUI(RS.ONLINE_TRAINING_CENTER_LOADING, false);
            this.ControlCenter.OnlineTrainingCenter(() => this._onlineTrainingCenterBackstageItem.UpdateUI(RS.ONLINE_TRAINING_CENTER, true));
        }
    }
}
