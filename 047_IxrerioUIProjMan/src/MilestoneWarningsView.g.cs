#pragma warning disable CS1591

using System;
using System.Collections.Generic;

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// MilestoneWarningsView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class MilestoneWarningsView : MilestoneWarningsViewWrapper, Core.Sys.IViewDialog<Ixrerio.MP.ProjMan.Presenter.MilestoneWarningsPresenter, Ixrerio.MP.ProjMan.Model.MilestoneWarningsModel>, System.Windows.Markup.IComponentConnector {
        
        #line hidden
        
        #line 20 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal System.Windows.Controls.Grid _grdMain;
        
        #line default
        #line hidden
        
        
        #line 21 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.Label _lblInstructions;
        
        #line default
        #line hidden
        
        
        #line 23 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.RadGridView _grdMilestoneWarnings;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn _gvdcTaskId;
        
        #line default
        #line hidden
        
        
        #line 26 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn _gvdcPhaseName;
        
        #line default
        #line hidden
        
        
        #line 27 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn _gvdcTaskName;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn _gvdcPredecessors;
        
        #line default
        #line hidden
        
        
        #line 29 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn _gvdcResources;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.RadButton CompleteButton;
        
        #line default
        #line hidden
        
        
        #line 34 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.RadButton IgnoreButton;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
        internal Telerik.Windows.Controls.RadButton CloseButton;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        /// <summary>
        /// Builds the milestone warnings dialog; the presenter is attached later through
        /// OnInitialize, so no presenter state is touched here.
        /// </summary>
        public MilestoneWarningsView() {
            
            this.InitializeComponent();
        }

        #region IViewDialog implementation
        /// <summary>
        /// Wires the view to its presenter. The base call runs first so the base class sees the
        /// presenter before this view replaces its callbacks.
        /// </summary>
        protected override void OnInitialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.MilestoneWarningsPresenter presenter) {
            base.OnInitialize(presenter);
            // Bindings in the XAML resolve against the presenter itself, not a separate model
            // object.
            base.DataContext = presenter;
            
            _presenter = presenter;

            // Assigned rather than added, so each presenter holds only one callback of each kind;
            // initializing a second view on the same presenter redirects these callbacks to that
            // view.
            _presenter.TaskListUpdated = OnTaskListUpdated;
            _presenter.SelectedRowsUpdated = OnSelectedRowsUpdated;
        }

        /// <summary>
        /// Gives the presenter a new SelectedTasks list holding the grid's current selection
        /// whenever rows are added to or removed from the selection.
        /// </summary>
        private void SelectionItemsChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e) {
            if (((e.AddedItems != null) && (e.AddedItems.Count > 0)) || ((e.RemovedItems != null) && (e.RemovedItems.Count > 0))) {
                // A new list, so a list the presenter is still walking (while it removes rows) is
                // left as it is.
                var list = new List<Ixrerio.MP.ProjMan.Model.ScheduleListRow>();
                foreach (var item in _grdMilestoneWarnings.SelectedItems) {
                    // Every grid item is assumed to be a ScheduleListRow; any other item type
                    // throws InvalidCastException here.
                    list.Add((Ixrerio.MP.ProjMan.Model.ScheduleListRow) item);
                }
                _presenter.SelectedTasks = list;
            }
        }
        /// <summary>
        /// Called by the presenter once a row has been handled, so the row disappears from the
        /// grid. A row not present in the grid is ignored rather than raising an error.
        /// </summary>
        private void OnTaskListUpdated(Ixrerio.MP.ProjMan.Model.ScheduleListRow scheduleListRow) {
            if (_grdMilestoneWarnings.Items.Contains(scheduleListRow)) {
                _grdMilestoneWarnings.Items.Remove(scheduleListRow);
            }
        }

        /// <summary>
        /// Adds the presenter's rows to the grid selection without clearing it first, so rows
        /// already selected stay selected. Adding a row also raises SelectionChanged, which
        /// rewrites the presenter's list.
        /// </summary>
        private void OnSelectedRowsUpdated(IList<Ixrerio.MP.ProjMan.Model.ScheduleListRow> selectedItems) {
            if (_grdMilestoneWarnings.SelectedItems != null) {
                foreach (var item in selectedItems) {
                    _grdMilestoneWarnings.SelectedItems.Add(item);
                }
            }
        }

        /// <summary>
        /// After the grid loads its data, ensures exactly one row is selected: the first remembered
        /// task if there is one, otherwise the first grid row. An empty grid with no remembered
        /// task ends with nothing selected.
        /// </summary>
        private void GridDataLoaded(object sender, EventArgs e) {
            if (_presenter.SelectedTasks.Count > 0) {
                var firstTask = _presenter.SelectedTasks[0];
                _grdMilestoneWarnings.SelectedItems.Clear();
                // Only the first remembered task is restored, so a multi-row selection shrinks to
                // one row after a reload.
                _grdMilestoneWarnings.SelectedItems.Add(firstTask);
            }
            else {
                _grdMilestoneWarnings.SelectedItems.Clear();
                if (_grdMilestoneWarnings.Items.Count > 0) {
                    _grdMilestoneWarnings.SelectedItems.Add(_grdMilestoneWarnings.Items[0]);
                }
            }
        }
        #endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/milestonewarningsview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            // Connection ids follow the order of named elements in the XAML; adding or reordering
            // elements there changes these numbers.
            switch (connectionId)
            {
            case 1:
            this._grdMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this._lblInstructions = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 3:
            this._grdMilestoneWarnings = ((Telerik.Windows.Controls.RadGridView)(target));
            
            #line 23 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
            // Both grid handlers are attached here. SelectionItemsChanged and GridDataLoaded read
            // _presenter, so they assume OnInitialize ran before the grid raises events.
            this._grdMilestoneWarnings.SelectionChanged += new System.EventHandler<Telerik.Windows.Controls.SelectionChangeEventArgs>(this.SelectionItemsChanged);
            
            #line default
            #line hidden
            
            #line 23 "..\..\..\..\..\Projects\UI\ProjMan\MilestoneWarningsView.xaml"
            this._grdMilestoneWarnings.DataLoaded += new System.EventHandler(this.GridDataLoaded);
            
            #line default
            #line hidden
            return;
            case 4:
            this._gvdcTaskId = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this._gvdcPhaseName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this._gvdcTaskName = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this._gvdcPredecessors = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this._gvdcResources = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.CompleteButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 10:
            this.IgnoreButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 11:
            this.CloseButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
