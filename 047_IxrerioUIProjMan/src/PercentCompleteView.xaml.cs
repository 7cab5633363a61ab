/*
 * Shows a percent-complete numeric field bound to a PercentCompletePresenter. Initialize keeps the
 * presenter, makes it the data context and gives it a NotifyInfo callback. A message sent through
 * that callback is shown with Info, and when that box closes, focus returns to the numeric field.
 * Connect fills the three control fields from the loaded markup by connection id.
 */
#pragma warning disable CS1591

namespace Ixrerio.UI.ProjMan {
    
    
    /// <summary>
    /// PercentCompleteView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class PercentCompleteView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.ProjMan.Presenter.PercentCompletePresenter, Ixrerio.MP.ProjMan.Model.PercentCompleteModel>, System.Windows.Markup.IComponentConnector {
        
        private Ixrerio.MP.ProjMan.Presenter.PercentCompletePresenter _presenter;

        #line hidden
        
        #line 31 "..\..\..\..\Xm8.Dev.UI/ProjMan/PercentCompleteView.xaml"
        internal System.Windows.Controls.Grid _grdMain;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\..\Xm8.Dev.UI/ProjMan/PercentCompleteView.xaml"
        internal Telerik.Windows.Controls.RadNumericUpDown _cudPercentComplete;
        
        #line default
        #line hidden
        
        
        #line 48 "..\..\..\..\Xm8.Dev.UI/ProjMan/PercentCompleteView.xaml"
        internal Telerik.Windows.Controls.Label PercentLabel;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Set by the first InitializeComponent call, so the markup loads at most once per
        /// instance.
        /// </summary>
        private bool _contentLoaded;

        public PercentCompleteView() {
            
            this.InitializeComponent();
        }

        #region IViewControl implementation
        /// <summary>
        /// Must run after construction, because the close callback later uses _cudPercentComplete,
        /// which Connect sets while the constructor loads the markup.
        /// </summary>
        public void Initialize([global::Core.Sys.NotNull] Ixrerio.MP.ProjMan.Presenter.PercentCompletePresenter presenter) {
            
            _presenter = presenter;
            DataContext = _presenter;

            // Plain assignment, so a later Initialize replaces this callback instead of adding a
            // second one.
            _presenter.NotifyInfo = NotifyInfo;
        }
        private void NotifyInfo(string message) {
            this.Info(message, ClosedEvent);
        }

        private void ClosedEvent(global::Core.MP.Model.Result result, global::Core.MP.Model.MessageBoxModel messageBoxModel) {
            // Runs whatever button closed the box; result and messageBoxModel are not read.
            _cudPercentComplete.Focus();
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ProjMan;component/percentcompleteview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Xm8.Dev.UI/ProjMan/PercentCompleteView.xaml"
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
            this._grdMain = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this._cudPercentComplete = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            case 3:
            this.PercentLabel = ((Telerik.Windows.Controls.Label)(target));
            return;
            }
            // Reached only for an id that no case matches, since every case returns first.
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore CS1591
