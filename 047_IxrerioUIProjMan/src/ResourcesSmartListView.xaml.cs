/*
 * Shows resources in a smart list, with a busy indicator, bound to a
 * ResourcesSmartListManagerPresenter. Initialize stores the manager, makes it the data context and
 * hands it two callbacks. It then asks the manager for a SmartListPresenter and starts the
 * embedded list with it. The add/edit callback opens an AddEditResourceView dialog owned by this
 * control, and the refresh callback starts the list again with whatever SmartListPresenter it is
 * given.
 */
#pragma warning disable CS1591

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// ResourcesSmartListView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class ResourcesSmartListView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.ProjMan.Presenter.ResourcesSmartListManagerPresenter, Ixrerio.MP.ProjMan.Model.ResourcesSmartListManagerModel>, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Holds the child presenter created in Initialize; RefreshTemplateList leaves this field
        /// unchanged.
        /// </summary>
        private Core.MP.Presenter.SmartListPresenter _presenter;

        /// <summary>
        /// The manager presenter, the same object as DataContext after Initialize.
        /// </summary>
        private Ixrerio.MP.ProjMan.Presenter.ResourcesSmartListManagerPresenter _resourseSlPresenter;

        #line hidden
        
        #line 24 "..\..\..\..\Projects/UI/ProjMan/ResourcesSmartListView.xaml"
        internal Core.UI.Xm8RadBusyIndicator _busyIndicator;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\..\Projects/UI/ProjMan/ResourcesSmartListView.xaml"
        internal System.Windows.Controls.Grid _main;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\..\..\Projects/UI/ProjMan/ResourcesSmartListView.xaml"
        internal Core.UI.Extended.SmartListView ResourceSmartList;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        public ResourcesSmartListView() {
            
            this.InitializeComponent();
        }

        /// <summary>
        /// Binds the view to the presenter, takes its add/edit and refresh requests and shows the resource smart list
        /// the presenter creates (the project-management control center has already had the presenter load them).
        /// </summary>
        public void Initialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ResourcesSmartListManagerPresenter presenter) {
            DataContext = _resourseSlPresenter = presenter;
            _resourseSlPresenter.AddEditResource = OnAddEditResource;
            // Plain assignments, so a later Initialize replaces both callbacks rather than adding
            // more.
            _resourseSlPresenter.RefreshTemplateList = RefreshTemplateList;
            _presenter = _resourseSlPresenter.CreateResourcesSmartListPresenter();
            // ResourceSmartList comes from Connect during the constructor, so this works only
            // after construction.
            ResourceSmartList.Initialize(_presenter);
        }
        /// <summary>
        /// Creates a new dialog for each request, owned by this control and shown with the
        /// presenter it was given.
        /// </summary>
        private void OnAddEditResource([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.AddEditResourcePresenter presenter) {
            var view = new AddEditResourceView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        /// <summary>
        /// Public as well as handed to the presenter, so other code can call it too. Each call
        /// initializes the same SmartListView again with the given presenter.
        /// </summary>
        public void RefreshTemplateList([global::Core.Sys.NotNull] Core.MP.Presenter.SmartListPresenter presenter) {
            ResourceSmartList.Initialize(presenter);
        }


        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/resourcessmartlistview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Projects/UI/ProjMan/ResourcesSmartListView.xaml"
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
            this._busyIndicator = ((Core.UI.Xm8RadBusyIndicator)(target));
            return;
            case 2:
            this._main = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.ResourceSmartList = ((Core.UI.Extended.SmartListView)(target));
            return;
            }
            // Reached only for an id that no case matches.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
