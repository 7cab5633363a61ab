/*
 * Code-behind for a setup window that shows a tree of pages beside a host that displays the chosen
 * page. Initialize must run first, because the selection handler and SetPageContent use the
 * presenter it stores. A tree selection sets the presenter's CurrentPage to the node's
 * backslash-separated full path. A page change from the presenter comes back through the
 * CurrentPageChanged callback into UpdateTreeView, and _ignoreChanges keeps that round trip from
 * looping. The view also re-raises its OK and Cancel clicks as public events, and pressing Enter
 * in a combo box pushes its selection to the bound source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.MP.Presenter;
using Core.MP.Model;
using Core.Sys;
using Core.Win32;
using Telerik.Windows.Controls;

namespace Core.UI.Extended {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>Interaction logic for SetupShellView.xaml</summary>
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true)]
    public partial class SetupShellView : ControlBase, IViewControl<SetupShellPresenter<SetupShellModel>, SetupShellModel>
    {
        private SetupShellPresenter<SetupShellModel> _presenter;

        /// <summary>
        /// Set while UpdateTreeView selects a node, so the change it causes is not sent back to the
        /// presenter.
        /// </summary>
        private bool _ignoreChanges;

        public SetupShellView()
        {
            InitializeComponent();

            // Must match the separator passed to GetItemByPath, or paths written by the selection
            // handler would not be found again.
            _treeView.PathSeparator = @"\";
            _ignoreChanges = false;
        }

        public Thickness TreeViewMargin
        {
            get { return _treeView.Margin; }
            set { _treeView.Margin = value; }
        }

        void _treeView_SelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            // Skips selections made by UpdateTreeView itself.
            if (!_ignoreChanges)
            {
                var node = _treeView.SelectedItem as RadTreeViewItem;
                if (node != null)
                {
                    var path = node.FullPath;
                    // Empty or whitespace paths leave CurrentPage unchanged.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        _presenter.CurrentPage = path;
                    }
                }
            }
        }

        private void SetupShellLoaded(object sender, RoutedEventArgs e)
        {
            // Syncs the tree to the presenter's page once the view loads, provided Initialize has
            // run and there is at least one page.
            if (_presenter != null && _presenter.Pages.Count > 0)
            {
                UpdateTreeView(_presenter.CurrentPage);
            }
        }

        private void UpdateTreeView(string path)
        {
            _ignoreChanges = true;

            RadTreeViewItem node = _treeView.GetItemByPath(path, @"\");
            // An unknown path leaves the current selection as it is.
            if (node != null)
            {
                node.IsSelected = true;
            }

            _ignoreChanges = false;
        }

        public void SetPageContent(object content)
        {
            SetPageContent(content, true);
        }

        /// <summary>
        /// Only one host holds the content and the other is cleared. For example, false puts the
        /// content in _pageHostWithoutScrollViewer, sets _pageHost to null, and flips both
        /// visibility flags.
        /// </summary>
        public void SetPageContent(object content, bool useScrollViewer)
        {
            _pageHost.Content = useScrollViewer ? content : null;
            _presenter.PageHostIsVisible = useScrollViewer;

            _pageHostWithoutScrollViewer.Content = !useScrollViewer ? content : null;
            _presenter.PageHostWithoutScrollViewerIsVisible = !useScrollViewer;
        }

        public object GetPageContent()
        {
            // Reads only the scrolling host, so this returns null after content was set with
            // useScrollViewer false.
            return _pageHost.Content;
        }

        public void Initialize(SetupShellPresenter<SetupShellModel> presenter)
        {
            _presenter = presenter;
            // The environment combo and profile panel get their DataContext only when a preference
            // presenter exists.
            if (presenter.PreferenceApplicationSettingPresenter != null)
            {
                var preferenceApplicationSetting = _presenter.PreferenceApplicationSettingPresenter;
                var comboControl = _envComboBox;
                var stackPanelControl = _profileAndUserPanel;

                comboControl.DataContext = stackPanelControl.DataContext = preferenceApplicationSetting;
            }

            // Assignment replaces any earlier callback rather than adding to it.
            _presenter.CurrentPageChanged = UpdateTreeView;
            _presenter.TakeFocus += TakeFocus;
            DataContext = _presenter;
            // Called after the callback and focus handler are attached, so any page change it
            // raises reaches UpdateTreeView.
            _presenter.Initialized();
        }

        /// <summary>
        /// The new modifier hides base members of the same names, so subscribers must go through
        /// this type to get these events.
        /// </summary>
        public new event RoutedEventHandler OkBtn_Click;
        public new event RoutedEventHandler CancelBtn_Click;

        void TakeFocus()
        {
            // Moves focus back to the tree only when focus is inside the scrolling page host.
            if (_pageHost.IsKeyboardFocusWithin)
            {
                _treeView.Focus();
            }
        }

        void OkBtn_Clicked(object sender, RoutedEventArgs e)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            var handler = OkBtn_Click;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        void CancelBtn_Clicked(object sender, RoutedEventArgs e)
        {
            var handler = CancelBtn_Click;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Enter commits the combo box's current selection right away instead of waiting for the
        /// binding's normal update.
        /// </summary>
        private void RadComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || Key.Return == e.Key)
            {
                UpdateComboBoxBinding(sender as Telerik.Windows.Controls.RadComboBox);
            }

        }

        /// <summary>
        /// Tries the SelectedItem binding first and falls back to SelectedValue. A combo box with
        /// neither binding, or a null sender, is left alone.
        /// </summary>
        private static void UpdateComboBoxBinding(Telerik.Windows.Controls.RadComboBox comboBox)
        {
            if (comboBox != null)
            {
                var be = comboBox.GetBindingExpression(Telerik.Windows.Controls.RadComboBox.SelectedItemProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
                else
                {
                    be = comboBox.GetBindingExpression(Telerik.Windows.Controls.RadComboBox.SelectedValueProperty);
                    if (be != null)
                    {
                        be.UpdateSource();
                    }
                }
            }
        }
    }
}
