/*
 * Builds a window that shows several smart lists as tabs of one multi-list control. When the
 * presenter arrives, the view creates a child view for each sub-presenter that exists. It collects
 * each child's SmartListView and the sub-presenter's Name, in the same order, and hands both lists
 * to the multi-list control. PLCat, Sel and Cmp lists appear only when IsXactContentsOnline is
 * false, while the MIL list appears whenever its presenter exists. Closing the window asks the
 * multi-list control to clean up.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Core.Sys;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.Proj;
using Core.UI;

namespace Ixrerio.UI.EWD.CategorySmartList
{
    public partial class CategorySLView : CategorySLViewWrapper
    {
        #region Private Member Variables
        /// <summary>
        /// Filled by CreateSmartLists together with the tab-name list, so entry i here belongs to
        /// tab name i given to the multi-list control.
        /// </summary>
        private List<SmartListView> _smartListViews = new List<SmartListView>();
        #endregion Private Member Variables

        #region Constructors
        public CategorySLView()
            : base()
        {
            InitializeComponent();

            // Only the window width follows its content.
            SizeToContent = SizeToContent.Width;
        }
        #endregion Constructors

        #region Protected Functions

        protected override void OnInitialize(CategorySLPresenter presenter)
        {
            // The tabs and the multi-list control are set up before the base initialization runs.
            Init();

            base.OnInitialize(presenter);
        }
        #endregion Protected Functions

        #region Public Functions
        public void OnParentClosed()
        {
            Close();
        }

        #endregion Public Functions

        #region Private Functions
        private void Init()
        {
            var tabNames = CreateSmartLists();
            // Without a multi-list control the child views are still created, but nothing receives
            // them.
            if (_multiSLView != null) _multiSLView.Initialize(_presenter.MultiSmartListPresenter,
                _smartListViews, tabNames);
        }
        private List<string> CreateSmartLists()
        {
            var tabNames = new List<string>();
            // Example: offline state with only SelPresenter and MILPresenter set gives the tabs
            // Sel then MIL, while an online state can give at most the MIL tab.
            if (!_presenter.State.IsXactContentsOnline)
            {
                if (_presenter.PLCatPresenter != null)
                {
                    var smartListView = new PLCatView();
                    smartListView.Initialize(_presenter.PLCatPresenter);
                    _smartListViews.Add(smartListView.SmartList);
                    tabNames.Add(_presenter.PLCatPresenter.Name);
                }

                if (_presenter.SelPresenter != null)
                {
                    var smartListView = new SelView();
                    smartListView.Initialize(_presenter.SelPresenter);
                    _smartListViews.Add(smartListView.SmartList);
                    tabNames.Add(_presenter.SelPresenter.Name);
                }

                if (_presenter.CmpPresenter != null)
                {
                    var smartListView = new CmpView();
                    smartListView.Initialize(_presenter.CmpPresenter);
                    _smartListViews.Add(smartListView.SmartList);
                    tabNames.Add(_presenter.CmpPresenter.Name);
                }
            }

            // Checked outside the online test, so this tab does not depend on IsXactContentsOnline
            // and is always last.
            if (_presenter.MILPresenter != null)
            {
                var smartListView = new MILView();
                smartListView.Initialize(_presenter.MILPresenter);
                _smartListViews.Add(smartListView.SmartList);
                tabNames.Add(_presenter.MILPresenter.Name);
            }

            return tabNames;
        }
        #endregion Private Functions

        #region Event Handlers
        private void CategorySLViewWrapper_Closed(object sender, EventArgs e)
        {
            // Skipped when no multi-list control exists, otherwise run once the window has closed.
            if (_multiSLView != null) _multiSLView.CleanUpControl();
        }
        #endregion Event Handlers
    }
}
