/*
 * Drives the sketch workspace's bottom toolbar: the structure (sketch document) picker, the view
 * options drop-down, the underlay level combo, the levels tab and the bottom-right view buttons.
 * Each button and menu item carries a MESSAGE_ID in its Tag, and a click turns that id into a
 * sketch message sent through the WorkspaceController, or a DaddyMessage sent through the
 * Workspace. After a message, the visual state is rebuilt by asking the controller which modes are
 * on and which messages are available and valid. Initialize must run before any handler fires,
 * because almost every member reads the _wksp and _wc fields it stores. CleanUp detaches the
 * handlers that Initialize and the list builders attached.
 */
namespace Sketch.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Core.Sys;
    using Core.UI;
    using Controls;
    using Interface;
    using Logic;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for BottomToolBar.xaml
    /// </summary>
    public partial class BottomToolBar
    {
        #region Members
        /// <summary>
        /// Workspace and controller stored by Initialize; every handler below dereferences them, so
        /// events arriving before Initialize would fail.
        /// </summary>
        private Workspace _wksp;
        private WorkspaceController _wc;
        private bool _inSplitMode;
        /// <summary>
        /// Split-screen indices stored by UpdateToolBarSplitScreen: the structure shown in this
        /// pane and the one shown in the other pane.
        /// </summary>
        private int _myIndex, _otherIndex;

        /// <summary>
        /// Set only while ResetSelectedStructure changes the selected index in code, so
        /// StructureListSelectionChanged does not send a structure-change message for that change.
        /// </summary>
        private bool _noSendStructSelectionChangedMessage;

        /// <summary>
        /// Set by EnterOrExitSkyNet; while true, StructureContextMenu_Opened disables every item of
        /// the structure context menu.
        /// </summary>
        private bool _inAerialMode;

        /// <summary>
        /// The bottom-right view buttons that UpdateBottomRightButtons walks. Each one gets its
        /// message id Tag in AssignIDsToToolBarButtons.
        /// </summary>
        private List<RadButton> _brButtons;
        #endregion


        #region Contruction
        /// <summary>
        /// Default BottomToolBar Constructor
        /// </summary>
        public BottomToolBar()
        {
            // The XAML parts must exist before the list below is built, because the list holds
            // references to the named buttons.
            InitializeComponent();
            LanguageReplacer.Replace("BottomToolBar", this);

            // All 14 buttons listed here are given a Tag by AssignIDsToToolBarButtons. A button
            // added here without a Tag is skipped by the Tag check in UpdateBottomRightButtons.
            _brButtons = new List<RadButton>
            {
                _floorCutBtn, _outlineBtn, _SelectViewBtn, _walkThroughBtn, _studyBtn, _viewOtherSideBtn,
                _cameraBtn, _elevationBtn, _planBtn, _panBtn, _zoomInBtn, _ZoomOutBtn, _zoomExtentBtn,
                _zoomSelectionBtn
            };

            // Makes the toolbar's own properties (ViewIn3D, Structureslist and the others) the
            // binding source for the XAML.
            DataContext = this;
        }

        /// <summary>
        /// Empty context menu attached to the whole toolbar in Initialize. Its Opening handler
        /// marks the event handled.
        /// </summary>
        private RadContextMenu _ContextMenu;

        /// <summary>
        /// Order matters here. The images, view drop-down handlers and button Tags are set up
        /// before UpdateBottomRightButtons runs at the end, because that method reads the Tags.
        /// Calling Initialize a second time would attach the drop-down Click handlers and the
        /// underlay handler again.
        /// </summary>
        public void Initialize([NotNull] Workspace wksp, [NotNull] WorkspaceController wc)
        {
            _wksp = wksp;
            _wc = wc;

            SetBottomRightViewButtonImages();
            // Passing true stores the message ids in the menu items and attaches their Click
            // handlers. The call with false from ViewList_DropDownOpening only refreshes their
            // checked and enabled states.
            SetUpViewDropDown(true);
            SetUpViewDropDownIn3D();
            AssignIDsToToolBarButtons();
            // Reads the controller's view to get the current underlay id, so _wc must already be
            // set.
            InitializeUnderlayCombo();

            _ContextMenu = new RadContextMenu();
            _ContextMenu.Opening += ContextMenu_Opening;
            // Registers the empty menu as the toolbar's context menu so its Opening handler
            // receives the openings of this element.
            RadContextMenu.SetContextMenu(this, _ContextMenu);


            _levelsTabControl.ReadOnly = _wc.ReadOnly;
            _levelsTabControl.ViewIn3D = _wc.ViewIs3D;
            _levelsTabControl.LevelsTabLoadedCallBack += LevelsTabLoaded;

            ViewIn3D = _wc.ViewIs3D;
            _levelsTabControl.ViewInElevation = _wc.ViewIsElevation;
            SetStructureComboContextMenu();
            // Going through the setter re-enables every structure combo item.
            InSplitMode = false;
            // Passing false keeps the images that SetBottomRightViewButtonImages has just applied.
            UpdateBottomRightButtons(false);
        }

        /// <summary>
        /// Reverses the subscriptions made by Initialize, InitializeUnderlayCombo,
        /// ResetStructureComboList and the XAML. Call it once when the toolbar is discarded. The
        /// _ContextMenu null check makes a repeated call skip that part.
        /// </summary>
        public void CleanUp()
        {
            if (_ContextMenu != null)
            {
                _ContextMenu.Opening -= ContextMenu_Opening;
                _ContextMenu = null;
            }
            

            if (_levelsTabControl != null)
            {
                _levelsTabControl.LevelsTabLoadedCallBack -= LevelsTabLoaded;
            }

            _viewOptionsRCM.MouseEnter -= View3DMenu_MouseEnter;
            _viewOptionsRCM.MouseLeave -= View3DMenu_MouseLeave;

            UnderlaySelectionChanged -= ld_UnderlaySelectionChanged;
            _structureCombo.SelectionChanged -= StructureList_SelectionChanged;
            _structureCombo.DropDownOpened -= StructureList_DropDownOpened;

            _viewOptionsBtn.DropDownOpening -= ViewList_DropDownOpening;
            _viewOptionsBtn.DropDownClosed -= ViewList_DropDownClosed;

            _underlayCombo.SelectionChanged -= UnderlayCombo_SelectionChanged;

            _proposedRMI.Click -= ToggleProposedExisting;
            _existingRMI.Click -= ToggleProposedExisting;

            // Detaches the 3D view menu handlers only when the button's Content holds a
            // RadContextMenu.
            if (_SelectViewBtn.Content is RadContextMenu)
            {
                var cm = _SelectViewBtn.Content as RadContextMenu;
                foreach (var m in cm.Items)
                {
                    if (m is RadMenuItem)
                    {
                        ((RadMenuItem) m).Click -= View3DDropDownItemClicked;
                    }
                }
                cm.MouseEnter -= View3DMenu_MouseEnter;
                cm.MouseLeave -= View3DMenu_MouseLeave;
            }
            // Only RadRibbonButton entries had BottomRightViewBtn_Clicked attached, so only those
            // are detached.
            foreach (RadButton brb in _brButtons)
            {
                if (brb is RadRibbonButton)
                {
                    brb.Click -= BottomRightViewBtn_Clicked;
                }
            }
            // Each structure entry built by ResetStructureComboList carries rename and delete
            // subscriptions. They are removed here one item at a time.
            foreach (var m in _structureCombo.Items)
            {
                if (m is RadComboBoxItem)
                {
                    var sm = ((RadComboBoxItem) m).Content as SketchDocMenuItem;
                    if (sm != null)
                    {
                        sm.RenameEvent -= SketchDocRename;
                        sm.DeleteEvent -= SketchDocDelete;
                    }
                }
            }
            LevelsTabControl.CleanUp();
        }

        /// <summary>
        /// Callback from the levels tab once it has loaded. Display flag 2u is turned on when the
        /// current level differs from the underlay level and off when they match. Each null check
        /// guards against the callback arriving before Initialize or after CleanUp.
        /// </summary>
        private void LevelsTabLoaded()
        {
            if (_wc != null && _wc.GetView() != null && _levelsTabControl != null)
            {
                _wc.GetView().SetDisplayFlag(2u,
                                             (_levelsTabControl.CurrentLevelID != UnderlayID));
            }
        }

        /// <summary>
        /// This is so we can show context menus for all messages specified in the context menu tag, and still be able
        /// to tolerate other context menus
        /// </summary>
        private static void ContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            // Marking the event handled here leaves context menus attached to other elements
            // unaffected.
            e.Handled = true;
        }

        /// <summary>
        /// Shared click handler for the bottom-right view buttons. The message to send is read from
        /// the button's Tag, which AssignIDsToToolBarButtons filled in.
        /// </summary>
        private void BottomRightViewBtn_Clicked(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;
            var bottombutton1Btn = (RadRibbonButton) sender;
            var id = (MESSAGE_ID) bottombutton1Btn.Tag; // the sketch message id hidden in the button tag
            _wc.SendSketchMessage(id);
            // The plan, elevation and camera buttons switch the view, so the whole workspace
            // toolbar state is refreshed. The other buttons only need this toolbar's buttons
            // refreshed.
            if (sender == _planBtn || sender == _elevationBtn || sender == _cameraBtn)
                _wksp.UpdateToolBarState();
                // Im calling this because WPF isn't wotking with the IsChecked = 
                // property properly. This forces a button state update.
            else
                UpdateBottomRightButtons(false);
            // Focus goes back to the sketch pad so keyboard input reaches the drawing after the
            // click.
            _wksp.SetFocusToSketchPad();
        }

        /// <summary>
        /// Event handler for when user chooses a different underlay from the 
        /// </summary>
        public event SelectionChangedEventHandler UnderlaySelectionChanged;

        #endregion


        #region Structure / Sketch TabControl Event Handlers
        /// <summary>
        /// Forwards the underlay combo's change to the public event. InitializeUnderlayCombo
        /// subscribes ld_UnderlaySelectionChanged to that event, and it calls the workspace.
        /// </summary>
        private void UnderlayCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (UnderlaySelectionChanged != null)
                UnderlaySelectionChanged(sender, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Marks keys handled while the structure combo has focus but is closed, so they do not
            // reach the combo. The base class handler is not called.
            if (_structureCombo.IsFocused && !_structureCombo.IsDropDownOpen)
                e.Handled = true;
        }

        private void StructureList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StructureListSelectionChanged(sender);
        }

        /// <summary>
        /// Items.Count == 1 means the list holds only the "Add New Sketch" entry, and nothing is
        /// changed.
        /// </summary>
        private void StructureList_DropDownOpened(object sender, EventArgs e)
        {
            var cb = sender as RadComboBox;
            if (cb != null && cb.Items.Count == 1) return;
            if (cb != null)
            {
                // The last item is always the "Add New Sketch" entry that Structureslist appends.
                // It is enabled only when the sketch is writable and study mode is off.
                var rcbi = (RadComboBoxItem) (cb.Items.GetItemAt(cb.Items.Count - 1));
                if (rcbi != null)
                    rcbi.IsEnabled = !_wc.ReadOnly && !_wc.IsModeOn(MESSAGE_ID.MsgStudyStart);
            }
            else
            {
                if (InSplitMode)
                {
                    UpdateToolBarSplitScreen(_myIndex, _otherIndex);
                }
            }
        }

        /// <summary>
        /// Two paths, depending on what was picked. Picking the last entry ("Add New Sketch") asks
        /// the parent to add a document and then rebuilds the list. Picking any other valid entry
        /// reports its index as the new structure, unless the change came from
        /// ResetSelectedStructure.
        /// </summary>
        private void StructureListSelectionChanged(object sender)
        {
            var lb = sender as RadComboBox;
            // A single item means only the "Add New Sketch" entry exists, so there is nothing to
            // select.
            if (lb.Items.Count == 1) return;
            if (lb.SelectedIndex == lb.Items.Count - 1)
            {
                if (!_wc.ReadOnly)
                {
                    var data = new List<object> {};
                    if (InSplitMode)
                        data.Add(_wksp.Parent);
                    _wksp.SendDaddyMessage(DaddyMessage.AddNewSketch, data);
                    // Rebuilding the list after the add request refreshes the names, counts and
                    // delete-button states of the entries.
                    ResetStructureComboList();
                }
            }
            else if (lb.SelectedIndex != -1 && !_noSendStructSelectionChangedMessage)
            {
                // The first data element is the selected index. Because Structureslist lists
                // DocNames in order, this index is also the document's index in DocNames.
                var msgData = new List<object> {lb.SelectedIndex};
                if (InSplitMode)
                    msgData.Add(_wksp.Parent);
                _wksp.SendDaddyMessage(DaddyMessage.Workspace_StructureSelectionChanged, msgData);
            }
            SetLabelsOnStructureCombo();
        }

        /// <summary>
        /// Updates the two labels beside the combo. For example, with 3 documents the count label
        /// reads "[3]", and with a single document it is blank.
        /// </summary>
        private void SetLabelsOnStructureCombo()
        {
            if (_structureCombo.SelectedIndex != -1)
            {
                // The selected index is safe to use here because Structureslist has one entry per
                // combo item, including the final "Add New Sketch" entry.
                _selectedDocNameLbl.Content = Structureslist[_structureCombo.SelectedIndex];
            }
            _docCountLbl.Content = _wksp.DocNames.Count > 1 ? "[" + _wksp.DocNames.Count + "]" : "";
        }

        private void StructureContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var menu = sender as RadContextMenu;
            // The handler stays attached, so these enable rules run on every opening of the menu.
            foreach (var mi in menu.Items)
            {
                // Only items tagged with a MESSAGE_ID get these rules. Each one is re-enabled
                // first, so a state left over from an earlier opening does not persist.
                if (((RadMenuItem) mi).Tag != null && ((RadMenuItem) mi).Tag.GetType() == typeof (MESSAGE_ID))
                {
                    ((RadMenuItem) mi).IsEnabled = true;
                    var msgID = (MESSAGE_ID) ((RadMenuItem) mi).Tag;
                    if (_wksp.IsReadOnly())
                    {
                        // you can't rename or delete a structure, or export a level when the sketch is read only
                        if (msgID == MESSAGE_ID.MsgDeleteDocument ||
                            msgID == MESSAGE_ID.MsgExportLevel ||
                            msgID == MESSAGE_ID.MsgRenameDocument)
                        {
                            ((RadMenuItem) mi).IsEnabled = false;
                            continue;
                        }
                    }
                    // For example, with DocNames.Count of 1 the Delete item is disabled, and with
                    // 2 or more it is enabled.
                    if ((MESSAGE_ID) ((RadMenuItem) mi).Tag == MESSAGE_ID.MsgDeleteDocument)
                    {
                        // grey out the 'Delete Sketch' menu item if there is only one structure
                        ((RadMenuItem) mi).IsEnabled = (_wksp.DocNames.Count > 1);
                    }
                }
                // Aerial mode overrides everything above and disables every item, tagged or not.
                if (_inAerialMode)
                {
                    ((RadMenuItem) mi).IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Set the view dropdown Proposed/Existing to the correct state on the document
        /// currently being edited.
        /// </summary>
        private void ViewList_DropDownOpening(object sender, RoutedEventArgs e)
        {
            // Stays false when there is no document or no DocPrefs, which hides the
            // proposed/existing section.
            var isExistProp = false;
            if (_wc.GetDoc() != null && _wc.GetDoc().DocPrefs != null)
            {
                isExistProp = _wc.GetDoc().DocPrefs.ExistingProposed;
            }
            var docIsProposed = _wc.IsCurrentStructureProposed();
            var sepVisibility = isExistProp ? Visibility.Visible : Visibility.Collapsed;
            _seperator1.Visibility = sepVisibility;
            _proposedRMI.Visibility = sepVisibility;
            _existingRMI.Visibility = sepVisibility;
            _proposedRMI.IsChecked = docIsProposed;
            _existingRMI.IsChecked = !docIsProposed;

            // The proposed/existing switch can be used only in plan view, not in 3D or elevation.
            _proposedRMI.IsEnabled = !ViewIn3D && !ViewInElevation;
            _existingRMI.IsEnabled = !ViewIn3D && !ViewInElevation;

            // Split-screen options are offered only when there are at least two documents to show
            // side by side.
            var visSplitScreen = _wksp.DocNames.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            _splitHorizRMI.Visibility = _splitVertRMI.Visibility = visSplitScreen;

            _animationRMI.Visibility = Visibility.Collapsed;

            // Re-reads every mode and availability flag so the checks match the sketch's current
            // state at each opening.
            SetUpViewDropDown(false);
        }

        private void ViewList_DropDownClosed(object sender, RoutedEventArgs e)
        {
            _wksp.SetFocusToSketchPad();
        }

        private void StructureList_DropDownClosed(object sender, EventArgs e)
        {
            _wksp.SetFocusToSketchPad();
        }

        /// <summary>
        /// When the user opens the underlay combobox and closes it, make sure the focus
        /// goes back to the sketch pad.
        /// </summary>
        private void Underlay_DropDownClosed(object sender, RoutedEventArgs e)
        {
            _wksp.SetFocusToSketchPad();
        }

        /// <summary>
        /// When this proposed / existing menu item is clicked, find out which one and if its checked or not
        /// then send the sketch message to make it so.
        /// </summary>
        private void ToggleProposedExisting(object sender, RadRoutedEventArgs e)
        {
            // The result is "proposed" when the proposed item is clicked while unchecked, or the
            // existing item is clicked while checked, and "existing" otherwise. The two items are
            // then set to opposite states, so exactly one of them is checked.
            var wasClicked = (sender == _proposedRMI && !_proposedRMI.IsChecked) ||
                             (sender == _existingRMI && _existingRMI.IsChecked);
            var id = wasClicked
                         ? MESSAGE_ID.MsgMakeDocumentProposed
                         : MESSAGE_ID.MsgMakeDocumentExisting;
            _proposedRMI.IsChecked = wasClicked;
            _existingRMI.IsChecked = !wasClicked;
            _wc.SendSketchMessage(id);
            // Closes the view options drop-down after the message is sent.
            _viewOptionsBtn.IsOpen = false;
        }

        /// <summary>
        /// Handler for every item set up by SetUpViewDropDown. It flips the item's check and sends
        /// its Tag id, with one exception: the split-screen items are mapped to messages of their
        /// own.
        /// </summary>
        private void DropDownMenuItemClicked(object sender, RadRoutedEventArgs e)
        {
            var rmi = sender as RadMenuItem;
            var msgID = (MESSAGE_ID) (rmi.Tag);
            rmi.IsChecked = !rmi.IsChecked;
            List<object> items = null;
            // Example: with vertical split already on, choosing horizontal checks it, unchecks
            // vertical and sends MsgOneDocViewScreen with the horizontal id as data. Unchecking a
            // split item sends MsgOneDocViewScreen with no data.
            if (msgID == MESSAGE_ID.MsgTwoDocViewHorzSplit || msgID == MESSAGE_ID.MsgTwoDocViewVertSplit)
            {
                if (rmi.IsChecked)
                {
                    if (msgID == MESSAGE_ID.MsgTwoDocViewHorzSplit)
                        _splitVertRMI.IsChecked = false;
                    else
                        _splitHorizRMI.IsChecked = false;
                    if (InSplitMode)
                    {
                        items = new List<object> {msgID};
                        msgID = MESSAGE_ID.MsgOneDocViewScreen;
                    }

                }
                else
                    msgID = MESSAGE_ID.MsgOneDocViewScreen;
            }

            _wc.SendSketchMessage(msgID, items);
            // The workspace refreshes the toolbar state, so the check marks follow what the sketch
            // accepted.
            _wksp.UpdateToolBarState();
        }

        private void SelectedDoc_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The structure drop-down can be toggled from the label only in plan view, the same
            // condition under which UpdateAfterViewChange enables the combo.
            if (!ViewIn3D && !ViewInElevation)
            {
                _structureCombo.IsDropDownOpen = !_structureCombo.IsDropDownOpen;
            }
        }

        #endregion


        #region Private/Protected Functions
        // if 'initialize' is true, hook up clicked events, otherwise it just sets all the menu items
        private void SetUpViewDropDown(bool initialize)
        {
            // Ids and menu items are paired by position: item i gets idsForMenuItems[i]. Both
            // lists currently have 19 entries. Inserting into one list without the other shifts
            // every pairing after that point.
            var idsForMenuItems = new List<MESSAGE_ID>
            {
                MESSAGE_ID.MsgShowControlPoints, // 'Measurement Tools'
                MESSAGE_ID.SksMsgToggleShowLabels,
                MESSAGE_ID.SKE_SHOW_ANNOTATIONS, // 'Annotations'
                MESSAGE_ID.MsgShowRoofAnnotations, //'Roof Annotations'
                MESSAGE_ID.SKE_SHOW_UNDERLAY, // 'Imported underlay'
                MESSAGE_ID.SKE_SHOW_GRID,
                MESSAGE_ID.SKE_OUTLINE_ONLY, // 'Underlay Outline'
                MESSAGE_ID.MsgShowFooting, // 'Footing'
                MESSAGE_ID.SKE_SHOW_FRAMING,
                MESSAGE_ID.SKE_SHOW_FLOORING, // 'Flooring'
                MESSAGE_ID.MsgShowUnderlayRooms, //'Room Under'
                MESSAGE_ID.MsgShowBearingWall, // 'Bearing wall'
                MESSAGE_ID.SKE_SHOW_ROOF_MSUR_LOCKS,
                MESSAGE_ID.MsgShowTipBox,
                MESSAGE_ID.MsgShowRoofCeilingSurface, // 'Ceiling surface'
                MESSAGE_ID.MsgShowLegend, // 'Legend'
                MESSAGE_ID.MsgTwoDocViewHorzSplit, // 'Horizontal split screen'
                MESSAGE_ID.MsgTwoDocViewVertSplit, // 'Vertical split screen
                MESSAGE_ID.SKE_SHOW_FOOTINGS
            };


            // the next list {} must be in the same order as idsForMenuItems {} above

            var dropDownMenuItems = new List<RadMenuItem>
            {
                // the next list {} must be in the same order as idsForMenuItems {} above
                _measurementRMI, _labelRMI,
                _annotationRMI, _roofAnnotationRMI, _importedUnderlayRMI,
                _gridRMI, _outlineRMI, _footingRMI, _framingRMI, _flooringRMI, _roomUnderRMI, _bearingWallRMI,
                _roofLocksRMI, _tipBoxRMI,
                _ceilingSurfaceRMI, _legendRMI,
                _splitHorizRMI, _splitVertRMI,
                _animationRMI
            };

            // The loop counts menu items and indexes the ids with the same i, so the id list must
            // be at least as long as the menu list.
            for (var i = 0; i < dropDownMenuItems.Count; i++)
            {
                var gmi = dropDownMenuItems[i];
                // Tags and handlers are set only on the first call. A second call with true would
                // attach a second Click handler, and one click would then toggle the item twice.
                if (initialize)
                {
                    gmi.Tag = idsForMenuItems[i];
                    gmi.Click += DropDownMenuItemClicked;
                }

                gmi.IsChecked = _wc.IsModeOn(idsForMenuItems[i]);
                // An item is enabled only when its message is both available and valid in the
                // controller's current state.
                gmi.IsEnabled = _wc.IsMessageAvailable(idsForMenuItems[i]) && _wc.IsMessageValid(idsForMenuItems[i]);
            }
        }

        /// <summary>
        /// Builds the 3D view-direction menu from RibbonBarMenu.ViewIn3DItems. Each item's Msg is
        /// stored in its Tag and sent unchanged when the item is clicked.
        /// </summary>
        private void SetUpViewDropDownIn3D()
        {
            var cm = new RadContextMenu();

            foreach (var item in RibbonBarMenu.ViewIn3DItems)
            {
                var mi = new RadMenuItem {Header = item.MenuText, Tag = item.Msg};
                mi.Click += View3DDropDownItemClicked;
                cm.Items.Add(mi);
            }

            // While the pointer is over this menu, the workspace's 3D cursor is hidden, and it is
            // shown again when the pointer leaves.
            cm.MouseEnter += View3DMenu_MouseEnter;
            cm.MouseLeave += View3DMenu_MouseLeave;
            _SelectViewBtn.DropDownContent = cm;
        }

        private void View3DMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            if(_wksp != null)
                _wksp.Show3DCursor();
        }

        void View3DMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            if(_wksp!=null)
                _wksp.Hide3DCursor();
        }

        private void View3DDropDownItemClicked(object sender, RadRoutedEventArgs e)
        {
            var rmi = sender as RadMenuItem;
            // Items without a MESSAGE_ID Tag are ignored, so a click on one of them sends nothing.
            if (rmi != null && rmi.Tag is MESSAGE_ID)
            {
                var msgID = (MESSAGE_ID) (rmi.Tag);
                _wc.SendSketchMessage(msgID, null);
            }
        }

        /// <summary>
        /// Attaches the structure context menu to the selected-document border rather than to the
        /// combo. Its items come from MenuDataNew.NewTabContextMenuItems, converted by
        /// Daddy.GetMenuItem, and the workspace hooks their events.
        /// </summary>
        private void SetStructureComboContextMenu()
        {
            var menu = new RadContextMenu();
            menu.Opened += StructureContextMenu_Opened;
            menu.Items.Clear();

            List<IMenuItem> imenus = MenuDataNew.NewTabContextMenuItems;
            // The enable rules for these items are applied each time the menu opens, in
            // StructureContextMenu_Opened.
            List<RadMenuItem> rmis = Daddy.GetMenuItem(imenus, _wksp);
            foreach (var m in rmis)
            {
                menu.Items.Add(m);
            }

            RadContextMenu.SetContextMenu(_selectedDocBorder, menu);

            _wksp.HookContextMenuEvents(menu.Items, true);
        }

        /// <summary>
        /// Rebuilds the combo from Structureslist, giving one RadComboBoxItem per document plus the
        /// final "Add New Sketch" entry. Each entry's rename and delete events are routed to
        /// SketchDocRename and SketchDocDelete with the entry's index.
        /// </summary>
        public void ResetStructureComboList()
        {
            var menu = new RadContextMenu();
            menu.Opened += StructureContextMenu_Opened;
            menu.Items.Clear();
            var items = new List<RadComboBoxItem>();

            // The property builds a fresh list on each read, so it is read once before the loop.
            List<string> structureList = Structureslist;
            for (int i = 0; i < structureList.Count; i++)
            {
                var item = new RadComboBoxItem();
                var itemMenu = new SketchDocMenuItem {Text = structureList[i], SketchDocInx = i};
                itemMenu.RenameEvent += SketchDocRename;
                itemMenu.DeleteEvent += SketchDocDelete;
                // The last index is the "Add New Sketch" entry, which has no document to rename or
                // delete.
                if (i == structureList.Count - 1)
                    itemMenu.HideButtons();
                // don't show the renameBtn and deleteBtn on the last menu item 'Add New Sketch...'
                itemMenu.EnableDeleteBtn(structureList.Count > 2);
                // delete inactive if there is only 2 entries (the active one and 'Add New Sketch...')
                item.Content = itemMenu;
                items.Add(item);
            }
            // Replacing ItemsSource discards the earlier items. Their rename and delete
            // subscriptions are not removed here.
            _structureCombo.ItemsSource = items;
            SetLabelsOnStructureCombo();
        }

        private void SketchDocDelete(int index)
        {
            // SketchIndex is set before the message is sent, so the delete acts on the clicked
            // entry, which may not be the current structure.
            _wksp.SketchIndex = index;
            _wksp.SendSketchMessage(MESSAGE_ID.MsgDeleteDocument);
        }

        // Document Renaming is taking place, find out which Sketch Item was clicked on 
        // to do the rename and send the appropriate message
        private void SketchDocRename(int index)
        {
            // As with delete, SketchIndex names the entry being renamed. UpdateDocNames reads it
            // afterwards to find the name to replace.
            _wksp.SketchIndex = index;
            _wksp.SendSketchMessage(MESSAGE_ID.MsgRenameDocument);
        }

        /// <summary>
        /// Does nothing outside split mode. It stores both indices so StructureList_DropDownOpened
        /// can reapply them later. It enables every entry, then disables the entry at otherIndex
        /// when that index exists.
        /// </summary>
        public void UpdateToolBarSplitScreen(int myIndex, int otherIndex)
        {
            if (!InSplitMode) return;
            _myIndex = myIndex;
            _otherIndex = otherIndex;
            foreach (RadComboBoxItem rb in _structureCombo.Items)
            {
                rb.IsEnabled = true;
            }
            if (_structureCombo.Items.Count > otherIndex)
            {
                var rcbi = _structureCombo.Items.GetItemAt(otherIndex);
                if (rcbi is RadComboBoxItem) 
                    ((RadComboBoxItem) rcbi).IsEnabled = false;
            }
            // The label shows this pane's structure (myIndex), not the combo's selected index.
            _selectedDocNameLbl.Content = Structureslist[myIndex];
            _docCountLbl.Content = _wksp.DocNames.Count > 1 ? "[" + _wksp.DocNames.Count + "]" : "";
        }

        /// <summary>
        /// Its possible that the user is renaming the sketchview that is not the
        /// currently selected view.  So use the _sketchIndex to figure out which
        /// one we are renaming.
        /// </summary>
        /// <param name="newName"></param>
        public void UpdateDocNames(string newName)
        {
            // Falls back to the combo's selection when SketchIndex is -1. If both are -1, nothing
            // is renamed.
            int tabIndex = _wksp.SketchIndex == -1 ? _structureCombo.SelectedIndex : _wksp.SketchIndex;
            if (tabIndex == -1)
                return;
            _wksp.DocNames[tabIndex] = newName;
            _wksp.SendDaddyMessage(DaddyMessage.Workspace_RenambrimeRel);
            // The list is rebuilt first so the new name appears, then the selection is restored to
            // the current document.
            ResetStructureComboList();
            ResetSelectedStructure();
        }

        /// <summary>
        /// Selects the first combo entry whose text contains the current document's name. The flag
        /// around the assignment stops StructureListSelectionChanged from sending a
        /// structure-change message for this change.
        /// </summary>
        public void ResetSelectedStructure()
        {
            string deleteName = _wc.GetDoc().Name;
            for (int i = 0; i < _structureCombo.Items.Count; i++)
            {
                RadComboBoxItem rbi = (RadComboBoxItem) _structureCombo.Items.GetItemAt(i);
                var menuItem = rbi.Content as SketchDocMenuItem;
                if (menuItem != null && menuItem.Text.Contains(deleteName))
                {
                    _noSendStructSelectionChangedMessage = true;
                    _structureCombo.SelectedIndex = i;
                    _noSendStructSelectionChangedMessage = false;
                    // Stops at the first match. When nothing matches, the selection is left
                    // unchanged.
                    return;
                }
            }
        }

        /// <summary>
        /// The Workspace view needs to call this as soon as the associted WorkspaceController is 
        /// available. This bottom toolbar UI object needs the levels data and active level ID.
        /// </summary>
        public void InitializeUnderlayCombo()
        {
            // Builds the combo from the controller's level list. The underlay id passed in is -1
            // when the no-underlay mode is on, and otherwise the view's current underlay id.
            List<LevelPropData> levels = GetLevelPropsFromInfos(_wc);
            bool none = _wc.IsModeOn(MESSAGE_ID.MsgShowNoUnderlay);
            _underlayCombo.Initialize(levels, none ? -1 : (long)_wc.GetView().GetUnderlayID());
            // With one level or none there is nothing to choose, so the combo is disabled. A
            // disabled combo, or any combo in 3D, is also collapsed.
            _underlayCombo.IsEnabled = (levels.Count > 1);
            _underlayCombo.Visibility = _underlayCombo.IsEnabled && !ViewIn3D
                                            ? Visibility.Visible
                                            : Visibility.Collapsed;
            // Subscribes to the toolbar's own event. CleanUp removes this subscription, and each
            // further call adds another one.
            UnderlaySelectionChanged += ld_UnderlaySelectionChanged;
        }

        private void ld_UnderlaySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _wksp.UnderlayIndexChanged();
        }

        /// <summary>
        /// Refreshes the combo's levels after they change. With this test the combo is enabled
        /// whenever at least one level exists: for example, 1 level gives 2 &gt; 1. It stays hidden
        /// in 3D.
        /// </summary>
        public void UpdateUnderlayLevels(WorkspaceController wc)
        {
            List<LevelPropData> levels = GetLevelPropsFromInfos(wc);
            _underlayCombo.SetLevels(levels);
            var enableUnderlayCombo = (levels.Count + 1) > 1;
            _underlayCombo.IsEnabled = enableUnderlayCombo;
            _underlayCombo.Visibility = enableUnderlayCombo && !ViewIn3D ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converts the controller's flat level list into LevelPropData. The list holds three
        /// entries per level, in the order ID (long), group name (string) and exterior flag (bool).
        /// For example, 6 entries give 2 levels. A null controller gives an empty list.
        /// </summary>
        private static List<LevelPropData> GetLevelPropsFromInfos(WorkspaceController wc)
        {
            var rVal = new List<LevelPropData>();
            if (wc != null)
            {
                // Get the level data
                List<object> levelData = wc.GetLevelInfos();

                // Parse out the individual pieces of data
                for (int i = 0; i < levelData.Count; i += 3)
                {
                    // Name is the group name translated for display. The exterior-level checkbox
                    // is checked only for exterior levels with extended display flag 64u on, and
                    // visible only for exterior levels in 3D.
                    var lpr = new LevelPropData
                                  {
                                      Name = wc.IHost.TranslateGroupNameToDisplay((string) levelData[i + 1]),
                                      ID = (long) levelData[i],
                                      Code = "",
                                      Elevation = 0,
                                      Editable = false,
                                      UseMetric = wc.IsMetric,
                                      IsExteriorLevel = ((bool) levelData[(i + 2)]),
                                      ExtLvlChecked =  // is the extLvl checkbox checked
                                          (((bool) (levelData[(i + 2)])) &&
                                           (wc.GetView().IsExtDisplayFlagOn(64u))),
                                      ExtLvlChkVisible =  // make checkbox visible if this is an ext lvl and the view is 3d
                                          (((bool) (levelData[(i + 2)])) && wc.ViewIs3D)
                                  };
                    LevelPropData levelPropData = lpr;
                    rVal.Add(levelPropData);
                }
                return rVal;
            }
            return rVal;
        }

        /// <summary>
        /// These Tags are read back by BottomRightViewBtn_Clicked to choose the message to send,
        /// and by UpdateBottomRightButtons to work out each button's visibility, enabled state and
        /// highlight.
        /// </summary>
        private void AssignIDsToToolBarButtons()
        {
            _floorCutBtn.Tag = MESSAGE_ID.MsgShowCarpetWindow;
            _outlineBtn.Tag = MESSAGE_ID.SKE_OUTLINE_ONLY;
            _SelectViewBtn.Tag = MESSAGE_ID.MsgShowDirectionsInView;
            _walkThroughBtn.Tag = MESSAGE_ID.SKE_WALK;
            _studyBtn.Tag = MESSAGE_ID.SKE_STUDY;
            _viewOtherSideBtn.Tag = MESSAGE_ID.MsgStudyAerialView;
            _panBtn.Tag = MESSAGE_ID.SKE_HAND;
            _ZoomOutBtn.Tag = MESSAGE_ID.SKE_ZOOM_OUT;
            _zoomInBtn.Tag = MESSAGE_ID.SKE_ZOOM_IN;
            _zoomExtentBtn.Tag = MESSAGE_ID.MsgZoomAll;
            _zoomSelectionBtn.Tag = MESSAGE_ID.MsgZoomSelection;
            _planBtn.Tag = MESSAGE_ID.MsgView2D;
            _elevationBtn.Tag = MESSAGE_ID.MsgView2DElevation;
            _cameraBtn.Tag = MESSAGE_ID.MsgView3D;
        }

        /// <summary>
        /// Loads each button's small icon from the embedded image resources.
        /// UpdateBottomRightButtons calls this again when it is asked to reset images.
        /// </summary>
        private void SetBottomRightViewButtonImages()
        {
            _floorCutBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewToolBar.sm_show_carpet_window.png");
            _outlineBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewToolBar.outline_sm.png");
            _SelectViewBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.directionview_sm.png");
            _walkThroughBtn.SmallImage =  SktRC.GetImageResource("ToolBars.ViewRightToolBar.walk_sm.png");
            _studyBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.study_sm.png");
            _viewOtherSideBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.esurf_sm.png");
            _cameraBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.3dview_sm.png");
            _elevationBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.elevationview_sm.png");
            _planBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.planview_sm.png");
            _panBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.hand_sm.png");
            _zoomInBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.zoomin_sm.png");
            _ZoomOutBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.zoomout_sm.png");
            _zoomExtentBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.zoomext_sm.png");
            _zoomSelectionBtn.SmallImage = SktRC.GetImageResource("ToolBars.ViewRightToolBar.zoomsel_sm.png");
        }

        // Called when the View is switched in the Workspace
        public void UpdateAfterViewChange()
        {
            // The flags are copied from the controller first, because every check below and in
            // UpdateBottomRightButtons reads them.
            ViewIn3D = _wc.ViewIs3D;
            ViewInElevation = _wc.ViewIsElevation;
            _levelsTabControl.ReadOnly = _wc.ReadOnly;
            _levelsTabControl.ViewIn3D = ViewIn3D;
            _levelsTabControl.ViewInElevation = ViewInElevation;
            // Structure switching and the underlay combo apply only in plan view. 3D and elevation
            // disable the one and hide the other.
            if (ViewIn3D || ViewInElevation)
            {
                _structureCombo.IsEnabled = false;
                _underlayCombo.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Back in plan view, the levels tab is moved to the controller's current level.
                _levelsTabControl.SetSelectedTab((long)_wc.GetCurrentLevel().ID);
                _structureCombo.IsEnabled = true;
                List<LevelPropData> levels = GetLevelPropsFromInfos(_wc);
                _underlayCombo.Visibility = levels.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
            // True reapplies the button images along with the state refresh.
            UpdateBottomRightButtons(true);
            if (_structureCombo.Items != null)
            {
                // Each structure entry's rename button follows the controller's read-only state.
                foreach (var item in _structureCombo.Items)
                {
                    if (item is RadComboBoxItem)
                    {
                        var menuItem = ((RadComboBoxItem) item).Content as SketchDocMenuItem;
                        if (menuItem != null)
                            menuItem.EnableRenameButton(!_wc.ReadOnly);
                    }
                }
            }
        }

        /// <summary>
        /// So the bottom right view buttons always reflect the state of the sketch
        /// </summary>
        public void UpdateBottomRightButtons(bool resetImage)
        {
            // Walk through the list of right-hand side buttons in the view toolbar and see if they
            // should be enabled or not, depending on what mode we are in 
            foreach (RadButton radButton in _brButtons)
            {
                if (_wc != null && radButton.Tag is MESSAGE_ID)
                {
                    var msgID = (MESSAGE_ID) radButton.Tag;
                    if (msgID == MESSAGE_ID.MsgShowCarpetWindow)
                    {
                        // The carpet-window button uses its own rule: it is shown only when its
                        // message is valid and the view is plan, and its enabled state is not
                        // touched here.
                        var valid = _wc.IsMessageValid(msgID) && !ViewIn3D && !ViewInElevation;
                        radButton.Visibility = valid ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        radButton.Visibility = _wc.IsMessageAvailable(msgID) ? Visibility.Visible : Visibility.Collapsed;
                        // Enabled state is updated only for visible buttons. A collapsed button
                        // keeps whatever state it had before.
                        if (radButton.Visibility == Visibility.Visible)
                            radButton.IsEnabled = _wc.IsMessageValid(msgID);
                    }

                    if(radButton!=_planBtn && _wc.IsModeOn(msgID))
                    {
                        radButton.Background = new SolidColorBrush(Colors.Orange);
                        radButton.BorderBrush = new SolidColorBrush(Colors.Black);
                    }
                    else
                    {
                        radButton.Background = new SolidColorBrush(Colors.Transparent);
                        radButton.BorderBrush = new SolidColorBrush(Colors.Transparent);                        
                    }
                }
            }
            if (resetImage)
                SetBottomRightViewButtonImages();
            // Runs after the loop so each toolbar's visibility reflects the button visibilities
            // just computed.
            HideToolBar(_viewButtonsToolBar2);
            HideToolBar(_viewButtonsToolBar3);
        }

        /// <summary>
        /// Collapses a toolbar when none of its RadRibbonButton items are visible, and shows it as
        /// soon as one is. Items of other types do not count.
        /// </summary>
        private void HideToolBar(RadToolBar toolbar)
        {
            var hideMe = true;
            foreach (var item in toolbar.Items)
            {
                if (item is RadRibbonButton && ((RadRibbonButton) item).Visibility == Visibility.Visible)
                {
                    hideMe = false;
                    toolbar.Visibility = Visibility.Visible;
                    break;
                }
            }
            if (hideMe)
            {
                toolbar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A hack until WorkspaceController can get setup and be able to call workspace traversal functions.
        /// </summary>
        public void EnterOrExitSkyNet(bool enter)
        {
            // The flag is read when the structure context menu opens, and the levels tab gets the
            // same mode change.
            _inAerialMode = enter;
            _levelsTabControl.EnterOrExitSkyNet(enter);
        }

        /// <summary>
        /// The WIP alert mode comes in here and sets this to true so the structurelist will be active
        /// within one Workspace, when another is currently in Split mode
        /// </summary>
        public bool InSplitMode {
            get { return _inSplitMode;}
            // Leaving split mode re-enables every structure entry, undoing the entry that
            // UpdateToolBarSplitScreen disabled. Entering split mode changes no items here.
            set { _inSplitMode = value;
            if(!_inSplitMode)
            {
                foreach (var structure in _structureCombo.Items)
                {
                    ((RadComboBoxItem) structure).IsEnabled = true;
                }
            }
            }
        }

        /// <summary>
        /// Plain flag set from the controller in Initialize and UpdateAfterViewChange. It drives
        /// which controls are visible and enabled across the toolbar.
        /// </summary>
        public bool ViewIn3D {
            get;
            set;
        }

        public bool ViewInElevation {
            get;
            set;
        }

        /// <summary>
        /// Passes straight through to the underlay combo. LevelsTabLoaded compares it with the
        /// current level.
        /// </summary>
        public long UnderlayID {
            get { return _underlayCombo.UnderlayID; }
            set { _underlayCombo.UnderlayID = value; }
        }
        /// <summary>
        /// Gets a generic list of the docnames from the workspace document container. That same list type is returned
        /// </summary>
        public List<string> Structureslist {
            // Builds a new list on each read: a copy of the workspace's document names followed by
            // the localized "Add New Sketch" entry. Index i below DocNames.Count is document i,
            // and the last index is always the add entry.
            get
            {
                var rVal = new List<string>();
                foreach (string docName in _wksp.DocNames)
                {
                    rVal.Add(docName);
                }
                rVal.Add(Sketch.Data.Res.RC.GetStr("MORE_EDIT_ADD_NEW_SKETCH"));
                return rVal;
            }
        }

    /// <summary>
    /// Exposes the levels tab. CleanUp calls its CleanUp through this property.
    /// </summary>
    public LevelsTab LevelsTabControl
    {
        get
        {
            return _levelsTabControl;
        }
    }

    public RadComboBox GetStructureListComboBox()
    {
        return _structureCombo;
    }

    public RadRibbonButton GetPlanButton()
    {
        return _planBtn;
    }
        #endregion

        /// <summary>
        /// Releasing the left button over the document border toggles the structure drop-down in
        /// the same way as the label does.
        /// </summary>
        private void SelectedDocBorderMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelectedDoc_MouseLeftButtonDown(sender, e);
        }

        private void SelectedDocBorderMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }

}
