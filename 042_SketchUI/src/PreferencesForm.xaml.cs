/*
 * Builds and runs a preferences dialog that edits either user-level or document-level sketch
 * preferences. Assigning UserPrefs or DocumentPrefs picks the mode and calls LoadData. LoadData
 * builds a fixed list of pages, each a view wired to its own model and presenter, lays their
 * slash-separated labels out as a two-level tree, and has every page load values from the chosen
 * preferences object. Selecting a tree node swaps the matching page onto the canvas. OK has every
 * page write back into that same preferences object before the dialog closes with a true result.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows;
using Telerik.Windows.Controls;

using Core.Data;
using static Core.Data.PreferenceChanges;
using Core.Data.Res;

using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.MP;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Sketch.MP.Presenter;
using Sketch.UI.Settings;
using RC = Sketch.Data.Res.RC;

#endregion // Namespace Imports

namespace Sketch.UI {
    /// <summary>
    /// Interaction logic for PreferencesForm.xaml
    /// </summary>
    public partial class PreferencesForm : PreferencesFormWrapper {

        #region Private Types

        /// <summary>
        /// Pairs a tree label with the control shown for it. The label also serves as the key
        /// matched against tree item tags, so when two pages share a label the first one in the
        /// list wins.
        /// </summary>
        private struct Page {
            public string Label;
            public UserControl Control;

            public Page( string label, UserControl control) {
                Label = label;
                Control = control;
            }

            /// <summary>
            /// Builds a nested label. For example, path "General" and label "System" give
            /// "General/System", which LoadData splits back into a category and a child.
            /// </summary>
            public Page( string path, string label, UserControl control) {
                Label = CombinePaths( path, label);
                Control = control;
            }

            /// <summary>
            /// Joins the parts with a single slash. LoadData reads only the first two
            /// slash-separated parts of the result.
            /// </summary>
            public static string CombinePaths( string path1, string path2) {
                return path1 + '/' + path2;
            }
        }

        #endregion // Private Types

        #region Private Members

        /// <summary>
        /// Page control currently placed on _canvas. It stays null until LoadData shows a default
        /// page or the selection handler runs, and it is compared by reference to avoid re-adding
        /// the same page.
        /// </summary>
        private UserControl _currentPage;
        /// <summary>
        /// Pages built by the last LoadData call, in tree order. It is null until one of the
        /// preferences properties has been set.
        /// </summary>
        private Page[] _pages;

        private UserPreferences _userPrefs;
        private DocumentPreferences _docPrefs;
        private bool _isMetric;

        private bool _readOnly;

        private SketchSystemPreferencesView _systemPrefsView;
        private SketchDocumentPreferencesView _docView;
        private SketchViewPreferencesView _viewPrefsView;
        private SketchDoorAndWindowDefaultsView _doorWindowView;
        private SketchCustomStaircaseDefaultsView _staircaseView;
        private SketchFlooringPropertiesView _floorView;

        private IHost _host;

        /// <summary>
        /// True for user-level mode, false for document-level mode. Each preferences setter sets it
        /// before LoadData, so the right page list, title and preferences object are used.
        /// </summary>
        private bool _doUser = true;

        #endregion // Private Members

        #region Constructor
        ///<summary>Constructor with initialization settings.</summary>
        public PreferencesForm() {
            InitializeComponent();

            // Manual sizing keeps the window at its set size rather than tying it to the content
            // as pages are swapped in and out.
            SizeToContent = SizeToContent.Manual;
        }
        #endregion // Constructor

        #region Initialize
        ///<summary>Initializes this instance.</summary>
        ///<param name="host">The host.</param>
        ///<param name="presenter">The presenter.</param>
        ///<param name="isMetric">if set to <c>true</c> [is metric].</param>
        public void Initialize( IHost host, PreferencesFormPresenter presenter, bool isMetric) {
            _presenter = presenter;
            _host = host;
            _isMetric = isMetric;

            // Without a host, _userPrefs stays null until UserPrefs is assigned, and the
            // document-mode page models then receive null user preferences.
            if (_host != null) {
                _userPrefs = new UserPreferences();
                // Fills a fresh UserPreferences from the host's StateVars.UserPrefs through SetAll
                // before the dialog works with it.
                _userPrefs.SetAll( _host.StateVars.UserPrefs);
            }
        }
        #endregion // Initialize

        #region Properties
        ///<summary>Interfaces to allow the Preferences form to adapt to either Document level or User level.</summary>
        public UserPreferences UserPrefs {
            get {
                return _userPrefs;
            }
            // Switches to user mode and rebuilds the whole tree and every page. Setting it again
            // replaces the earlier page views with new ones.
            set {
                _doUser = true;
                _userPrefs = value;
                LoadData();
            }
        }

        public DocumentPreferences DocumentPrefs {
            get {
                return _docPrefs;
            }
            // Works like UserPrefs but for document mode, which shows four pages instead of six
            // and saves into this object on OK.
            set {
                _doUser = false;
                _docPrefs = value;
                LoadData();
            }
        }

        public bool ReadOnly {
            get {
                return _readOnly;
            }
            // Requires a prior UserPrefs or DocumentPrefs assignment because it walks _pages. It
            // disables each page control but leaves the OK button alone, so SaveData still runs on
            // OK.
            set {
                _readOnly = value;
                foreach (Page p in _pages) {
                    p.Control.IsEnabled = !_readOnly;
                }
            }
        }
        #endregion // Properties

        #region Event Handlers
        ///<summary>Handles the Click event of the OK button. Saves the data and closes the window.</summary>
        ///<param name="sender">The source of the event.</param>
        ///<param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void _btnOK_Clicked( object sender, RoutedEventArgs e) {
            // Pages write back before DialogResult is set, so the preferences object already holds
            // the edited values when the result becomes true.
            SaveData();
            DialogResult = true;
            Close();
        }

        ///<summary>Handles the Click event of the Cancel button. Closes the window.</summary>
        ///<param name="sender">The source of the event.</param>
        ///<param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void _btnCancel_Clicked( object sender, RoutedEventArgs e) {
            // Nothing is saved here; values held in the page controls are dropped.
            DialogResult = false;
            Close();
        }
        #endregion // Event Handlers

        #region Private Methods
        //This function loads tree and stuff
        ///<summary>Sets up the dialog</summary>
        private void LoadData() {
            // The title and page list both follow the mode chosen by whichever preferences
            // property was set last.
            if (_doUser) { //User Level
                Title = RC.GetStr( "SKETCH_PREFERENCES_USER" );
                _pages = GetUserTree();
            }
            else { //Doc Level
                Title = RC.GetStr( "SKETCH_PREFERENCES_ESTIMATE" );
                _pages = GetDocTree();
            }

            // Clearing the tree first lets the property setters rebuild it repeatedly without
            // duplicating nodes.
            _pagesTreeView.Items.Clear();

            //Create tree
            foreach (Page page in _pages) {
                // For example, "General/Document" gives two levels and "Flooring" gives one; only
                // the first two parts are ever used.
                string[] levels = page.Label.Split( '/');

                //Root category, create
                if (levels.Length == 1) {
                    // A top-level page gets a Tag holding its label, so selecting it finds the
                    // page directly.
                    RadTreeViewItem root = new RadTreeViewItem();
                    root.Header = levels[0];
                    root.Tag = page.Label;
                    _pagesTreeView.Items.Add( root);
                }
                else {
                    //Check if category exists
                    bool exists = false;
                    // Looks for a category node created by an earlier page with the same first
                    // part. Headers are compared as exact strings.
                    foreach (RadTreeViewItem item in _pagesTreeView.Items) {
                        //root exists, create child
                        if (((string)item.Header).Equals( levels[0])) {
                            RadTreeViewItem child = new RadTreeViewItem();
                            child.Header = levels[1];
                            child.Tag = page.Label;
                            item.Items.Add( child);
                            exists = true;
                            break;
                        }
                    }
                    if (!exists) {
                        // The new category node gets no Tag, so selecting it makes
                        // _tvMain_Selected fall through to its first child.
                        RadTreeViewItem root = new RadTreeViewItem();
                        root.Header = levels[0];
                        _pagesTreeView.Items.Add( root);

                        RadTreeViewItem child = new RadTreeViewItem();
                        child.Header = levels[1];
                        child.Tag = page.Label;
                        root.Items.Add( child);

                        // The General/Document page is shown at open only when it is the page that
                        // creates the General category, as in document mode. In user mode the
                        // System page creates that category first, so the Document page is added
                        // through the branch above instead.
                        if (child.Tag.Equals( Page.CombinePaths( RC.GetStr( "GENERAL" ), RC.GetStr( "GENERAL_DOCUMENT" )))) {
                            _pagesTreeView.SelectedItem = (child);
                            _currentPage = page.Control;
                            _currentPage.Height = page.Control.Height;
                            _currentPage.Width = page.Control.Width;
                            _canvas.Children.Add(_currentPage);
                            _currentPage.Visibility = Visibility.Visible;
                            _currentPage.Focus();
                        }
                    }
                }

                // Each page loads from the object that matches the current mode. The cast assumes
                // every page control is a SketchOptionsCtrl.
                Sketch.CoreInterface.Preferences p = _doUser ? _userPrefs : _docPrefs;
                ((SketchOptionsCtrl)page.Control).LoadSkData( p);
            }
            // Expanding every category shows all child pages without the user opening each node.
            _pagesTreeView.ExpandAll();
        }

        /// <summary>
        /// Mirrors the loading loop: every page, including pages never viewed, writes its values
        /// into the current mode's preferences object.
        /// </summary>
        private void SaveData() {
            foreach (Page page in _pages) {
                Sketch.CoreInterface.Preferences p = _doUser ? _userPrefs : _docPrefs;
                ((SketchOptionsCtrl)page.Control).SaveSkData( p);
            }
        }

        /// <summary>
        /// Builds the six user-level pages. The system and view pages see only user preferences,
        /// while the other four models receive both preference objects.
        /// </summary>
        private Page[] GetUserTree() {
            //In case settings weren't properly set...
            if (!_doUser) {
                _userPrefs = null;
            }

            //Create models
            if (_doUser) {
                SketchSystemModel m = new SketchSystemModel( false, _userPrefs, null);
                SketchSystemPresenter p = new SketchSystemPresenter( m);
                _systemPrefsView = new SketchSystemPreferencesView();
                _systemPrefsView.Initialize( p);
            }

            // _docPrefs is passed as it stands, which is null if DocumentPrefs has never been set
            // on this form.
            SketchDocumentDefaultsModel dm = 
                new SketchDocumentDefaultsModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchDocumentDefaultsPresenter dp = new SketchDocumentDefaultsPresenter( dm);
            _docView = new SketchDocumentPreferencesView();
            _docView.Initialize(dp);

            SketchDoorAndWindowDefaultsModel dwm = 
                new SketchDoorAndWindowDefaultsModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchDoorAndWindowDefaultsPresenter dwp = new SketchDoorAndWindowDefaultsPresenter( dwm);
            _doorWindowView = new SketchDoorAndWindowDefaultsView();
            _doorWindowView.Initialize( dwp);

            SketchCustomStaircaseDefaultsModel stm =
                new SketchCustomStaircaseDefaultsModel( false, _userPrefs, _docPrefs, null, _isMetric);
            SketchCustomStaircaseDefaultsPresenter stp = new SketchCustomStaircaseDefaultsPresenter( stm);
            _staircaseView = new SketchCustomStaircaseDefaultsView();
            _staircaseView.Initialize( stp);


            // The view page exists only in user mode, like the system page above.
            if (_doUser) {
                SketchViewModel vm = new SketchViewModel( _userPrefs, null, _isMetric);
                SketchViewPresenter vp = new SketchViewPresenter( vm);
                _viewPrefsView = new SketchViewPreferencesView();
                _viewPrefsView.Initialize( vp);
            }

            SketchFlooringPropertiesModel fm =
                new SketchFlooringPropertiesModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchFlooringPropertiesPresenter fp = new SketchFlooringPropertiesPresenter( fm);
            _floorView = new SketchFlooringPropertiesView();
            _floorView.Initialize( fp);

            string General = RC.GetStr( "GENERAL" );
            string Placement = RC.GetStr( "PLACEMENT" );
            // Order matters: System comes first and creates the General category, and Document and
            // View are added under it. Flooring has no path, so it becomes a top-level page.
            return new Page[] {
                new Page( General, RC.GetStr( "GENERAL_SYSTEM" ), _systemPrefsView),
                new Page( General, RC.GetStr( "GENERAL_DOCUMENT" ), _docView),
                new Page( General, RC.GetStr( "GENERAL_VIEW" ), _viewPrefsView),
                new Page( Placement, RC.GetStr( "PLACEMENT_WINDOW_DOOR_DEFAULTS" ), _doorWindowView),
                new Page( Placement, RC.GetStr( "PLACEMENT_STAIR_DEFAULTS" ), _staircaseView),
                new Page( RC.GetStr( "FLOORING_PROPERTIES" ), _floorView),
            };
        }

        /// <summary>
        /// Document mode leaves out the system and view pages, so those views are not created and
        /// their fields keep whatever an earlier user-mode load left in them.
        /// </summary>
        private Page[] GetDocTree() {
            //Create Models
            SketchDocumentDefaultsModel dm =
                new SketchDocumentDefaultsModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchDocumentDefaultsPresenter dp = new SketchDocumentDefaultsPresenter( dm);
            _docView = new SketchDocumentPreferencesView();
            _docView.Initialize( dp);

            SketchDoorAndWindowDefaultsModel dwm =
                new SketchDoorAndWindowDefaultsModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchDoorAndWindowDefaultsPresenter dwp = new SketchDoorAndWindowDefaultsPresenter( dwm);
            _doorWindowView = new SketchDoorAndWindowDefaultsView();
            _doorWindowView.Initialize( dwp);

            SketchCustomStaircaseDefaultsModel stm =
                new SketchCustomStaircaseDefaultsModel( false, _userPrefs, _docPrefs, null, _isMetric);
            SketchCustomStaircaseDefaultsPresenter stp = new SketchCustomStaircaseDefaultsPresenter( stm);
            _staircaseView = new SketchCustomStaircaseDefaultsView();
            _staircaseView.Initialize( stp);

            SketchFlooringPropertiesModel fm =
                new SketchFlooringPropertiesModel( _userPrefs, _docPrefs, null, _isMetric);
            SketchFlooringPropertiesPresenter fp = new SketchFlooringPropertiesPresenter( fm);
            _floorView = new SketchFlooringPropertiesView();
            _floorView.Initialize( fp);

            string Placement = RC.GetStr( "PLACEMENT" );
            // General/Document comes first here, so it creates the General category and is
            // selected and shown when the dialog opens.
            return new Page[] {
                new Page( RC.GetStr( "GENERAL" ), RC.GetStr( "GENERAL_DOCUMENT" ), _docView),
                new Page( Placement, RC.GetStr( "PLACEMENT_WINDOW_DOOR_DEFAULTS" ), _doorWindowView),
                new Page( Placement, RC.GetStr( "PLACEMENT_STAIR_DEFAULTS" ), _staircaseView),
                new Page( RC.GetStr( "FLOORING_PROPERTIES" ), _floorView),
            };
        }
        #endregion // Private Methods

        /// <summary>
        /// Handles a tree selection by showing the matching page on the canvas and removing the
        /// previous one.
        /// </summary>
        private void _tvMain_Selected( object sender, RadRoutedEventArgs e) {
            RadTreeView tree = (RadTreeView)sender;
            RadTreeViewItem item = (RadTreeViewItem)tree.SelectedValue;
            // A category node has no Tag, so the walk follows each first child down until it
            // reaches a tagged node or a leaf. For example, selecting Placement lands on its
            // window and door defaults page.
            while (item.Tag == null && item.HasItems) {
                item = item.Items.Cast<RadTreeViewItem>().First();
            }

            if (item.Tag != null) {
                UserControl lastPage = _currentPage;
                // Matches the tag against page labels one by one. If nothing matches, _currentPage
                // still equals lastPage and the method returns below.
                foreach (Page page in _pages) {
                    if (page.Label.Equals( item.Tag.ToString())) {
                        _currentPage = page.Control;
                        _currentPage.Height = page.Control.Height;
                        _currentPage.Width = page.Control.Width;
                        break;
                    }
                }

                // Reselecting the page that is already visible would otherwise try to add the same
                // control to _canvas a second time.
                if (_currentPage == lastPage) return;

                if (lastPage != null) {
                    _canvas.Children.Remove(lastPage);
                    // The old page is both removed and collapsed, so only one page occupies the
                    // canvas at a time.
                    lastPage.Visibility = Visibility.Collapsed;
                }
                _canvas.Children.Add(_currentPage);
                _currentPage.Visibility = Visibility.Visible;
                _currentPage.Focus();
            }
        }
    }
}
