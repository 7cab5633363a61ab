/*
 * Hosts a resource grid bound to a ResourceListPresenter, with qualified and all radio buttons, an
 * add-resource check box, and add and edit buttons. Initialize makes the presenter both the stored
 * field and the data context, so the markup's bindings resolve against it. It then wires three
 * presenter hooks: an add/edit callback that opens an AddEditResourceView dialog owned by this
 * control, and the YesNoQuestion and Warning events, which go to AskYesNoQuestion and SendWarning.
 * The constructor loads the markup, and during that load Connect stores each named element by
 * connection id, so Initialize must follow construction.
 */
#pragma warning disable CS1591

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// ResourceListView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ResourceListView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.ProjMan.Presenter.ResourceListPresenter, Ixrerio.MP.ProjMan.Model.ResourceListModel>, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Holds the same object as DataContext once Initialize has run; it is null before that.
        /// </summary>
        private Ixrerio.MP.ProjMan.Presenter.ResourceListPresenter _resourcePresenter;

        #line hidden
        
        #line 38 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        /// <summary>
        /// Connect only stores these radio buttons, the check box and the grid; no event handlers
        /// are attached to them in this class.
        /// </summary>
        internal System.Windows.Controls.RadioButton ShowQualifiedRadioButton;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal System.Windows.Controls.RadioButton ShowAllRadioButton;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal System.Windows.Controls.CheckBox AddResourceCheckBox;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.RadGridView ResourceListGrid;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        /// <summary>
        /// Seven column fields, given connection ids 5 through 11 in the order they are declared.
        /// </summary>
        internal Telerik.Windows.Controls.GridViewDataColumn ResourcesColumn;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn QualifiedColumn;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn NonWorkingColumn;
        
        #line default
        #line hidden
        
        
        #line 50 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn OnVacationColumn;
        
        #line default
        #line hidden
        
        
        #line 51 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn ScheduledColumn;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn TagTypeColumn;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.GridViewDataColumn TagNameColumn;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        /// <summary>
        /// The add and edit buttons get no click handler in this class; their connection ids are 12
        /// and 13.
        /// </summary>
        internal Telerik.Windows.Controls.RadButton ResourceListAddButton;
        
        #line default
        #line hidden
        
        
        #line 57 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
        internal Telerik.Windows.Controls.RadButton ResourceListEditButton;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Guards InitializeComponent so the markup is loaded only once per instance.
        /// </summary>
        private bool _contentLoaded;

        public ResourceListView() {
            
            this.InitializeComponent();
        }

        #region IViewControl implementation
        public void Initialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ResourceListPresenter presenter) {

            // Chained assignment: _resourcePresenter is set first and the same presenter then
            // becomes DataContext, so the lines below and the bindings use one object.
            DataContext = _resourcePresenter = presenter;

            // Assignment replaces any earlier handler; OnAddEditResource is what opens the dialog
            // for a given AddEditResourcePresenter.
            _resourcePresenter.AddEditResource = OnAddEditResource;

            // These two are events joined with +=, so each Initialize call adds one more
            // subscription and nothing here removes them. Calling Initialize twice would deliver
            // every question and warning twice.
            _resourcePresenter.YesNoQuestion += AskYesNoQuestion;
            _resourcePresenter.Warning += SendWarning;
        }

        /// <summary>
        /// Builds a new dialog for each request, so no view state carries over between add and
        /// edit. The owner is set before the dialog is shown with the given presenter.
        /// </summary>
        private void OnAddEditResource([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.AddEditResourcePresenter presenter) {
            var view = new AddEditResourceView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/resourcelistview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Xm8.Dev.UI/ProjMan/ResourceListView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ShowQualifiedRadioButton = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 2:
            this.ShowAllRadioButton = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 3:
            this.AddResourceCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 4:
            this.ResourceListGrid = ((Telerik.Windows.Controls.RadGridView)(target));
            return;
            case 5:
            this.ResourcesColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this.QualifiedColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this.NonWorkingColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this.OnVacationColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this.ScheduledColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 10:
            this.TagTypeColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this.TagNameColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 12:
            this.ResourceListAddButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 13:
            this.ResourceListEditButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            // Reached only for an id that no case matches, since every case returns first.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
