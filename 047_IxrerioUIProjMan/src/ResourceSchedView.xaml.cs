/*
 * Shows resource scheduling as a smart list inside a control bound to a
 * ResourceSchedManagerPresenter. Initialize sets the manager as data context and asks it for a
 * separate SmartListPresenter, which drives the embedded list. It also subscribes to the manager's
 * ShowScheduleEditView event, which opens a ScheduleEditView dialog owned by this control.
 */
#pragma warning disable CS1591

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// ResourceSchedView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ResourceSchedView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.ProjMan.Presenter.ResourceSchedManagerPresenter, Ixrerio.MP.ProjMan.Model.ResourceSchedManagerModel>, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Holds the child smart-list presenter taken from the manager, not the manager itself.
        /// </summary>
        private Core.MP.Presenter.SmartListPresenter _presenter;

        #line hidden
        
        #line 12 "..\..\..\..\Xm8.UI/ProjMan/ResourceSchedView.xaml"
        internal System.Windows.Controls.Grid _main;
        
        #line default
        #line hidden
        
        
        #line 17 "..\..\..\..\Xm8.UI/ProjMan/ResourceSchedView.xaml"
        internal Core.UI.Extended.SmartListView ResourceSmartList;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        public ResourceSchedView() {
            
            this.InitializeComponent();
        }

        #region IViewControl implementation
        public void  Initialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ResourceSchedManagerPresenter presenter) {
            DataContext = presenter;
            
            // The list gets this child presenter while the control's bindings see the manager, so
            // the list and the control bind to different objects.
            _presenter = presenter.CreateResourceSchedulingSLPresenter();

            // Joined with +=, so each Initialize call adds another subscription.
            presenter.ShowScheduleEditView += PresenterShowScheduleEditView;
            // ResourceSmartList is set by Connect while the constructor loads the markup, so this
            // call works only after construction.
            ResourceSmartList.Initialize(_presenter);
        }

        private void PresenterShowScheduleEditView([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.ScheduleEditPresenter presenter) {
            var view = new ScheduleEditView();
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/resourceschedview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Xm8.UI/ProjMan/ResourceSchedView.xaml"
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
            this._main = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.ResourceSmartList = ((Core.UI.Extended.SmartListView)(target));
            return;
            }
            // Reached only for an id that no case matches.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
