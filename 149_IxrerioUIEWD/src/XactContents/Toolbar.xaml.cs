/*
 * Code-behind for a toolbar that binds to a contents view model and rebuilds its status drop-down
 * each time it opens. Initialize must run before the drop-down first opens, because the open
 * handler reads the view model's IsReadOnly flag. Opening builds a fresh context menu from
 * GetStatusIndicatorMenu, with a click handler that closes the drop-down. Closing detaches that
 * handler and drops the menu, and CleanUpControl unhooks the open and close events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.XactContents
{
    /// <summary>
    /// Interaction logic for Toolbar.xaml
    /// </summary>
    public partial class Toolbar
    {
        #region Private Member Vars
        private Ixrerio.MP.EWD.ViewModel.XactContents.XactContentsViewModel _viewModel;
        /// <summary>
        /// Kept so the close handler can detach the same delegate the open handler attached; it is
        /// null between a close and the next open.
        /// </summary>
        private RadRoutedEventHandler _statusMenuItemClickHandler;
        #endregion

        #region Public Properties
        public Func<List<RadMenuItem>> GetStatusIndicatorMenu { get; set; }
        #endregion

        #region Constructor
        public Toolbar()
        {
            InitializeComponent();
        }

        public void Initialize(Ixrerio.MP.EWD.ViewModel.XactContents.XactContentsViewModel viewModel)
        {
            DataContext = _viewModel = viewModel;
            _groupingControl.Initialize(viewModel.GroupingControlPresenter);
        }

        public override void CleanUpControl()
        {
            if (_statusTBB != null)
            {
                _statusTBB.DropDownOpened -= _statusTBB_DropDownOpened;
                _statusTBB.DropDownClosed -= _statusTBB_DropDownClosed;
            }
        }
        #endregion

        #region UI Events
        void _statusTBB_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // A new menu is built on every open, so its items reflect the current menu source, and
            // it is disabled while the view model reports IsReadOnly.
            var statusMenu = new RadContextMenu
                             {
                                 ItemsSource = SysFunc.RunFunc(GetStatusIndicatorMenu, null),

                             };
            _statusMenuItemClickHandler = ((o, args) => { _statusTBB.IsOpen = false; });
            statusMenu.IsEnabled = !_viewModel.IsReadOnly;
            statusMenu.ItemClick += _statusMenuItemClickHandler;
            _statusTBB.DropDownContent = statusMenu;
        }

        void _statusTBB_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // The handler is removed only if the content is still a context menu; the content and
            // the stored handler are cleared either way.
            var menu = _statusTBB.DropDownContent as RadContextMenu;
            if (menu != null && _statusMenuItemClickHandler != null)
            {
                menu.ItemClick -= _statusMenuItemClickHandler;
            }
            _statusTBB.DropDownContent = null;
            _statusMenuItemClickHandler = null;
        }

        protected override void OnInitialized(EventArgs e)
        {
            // TFS 25033 - our operating system's default keyboard to tool assignments were not functioning properly.
            _underlineTBB.Focusable = _boldTBB.Focusable = _skipPricingTBB.Focusable = false;
            base.OnInitialized(e);
        }
        #endregion
    }
}
