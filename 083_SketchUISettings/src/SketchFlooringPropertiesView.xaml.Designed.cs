#pragma warning disable 1591

namespace Sketch.UI.Settings {
    
    
    /// <summary>
    /// SketchFlooringPropertiesView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchFlooringPropertiesView : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<Sketch.MP.Settings.Presenter.SketchFlooringPropertiesPresenter, Sketch.MP.Settings.Model.SketchFlooringPropertiesModel>, Core.Sys.IViewControl<Sketch.MP.Settings.Presenter.SketchFlooringPropertiesPresenter, Sketch.MP.Settings.Model.SketchFlooringPropertiesModel>, System.Windows.Markup.IComponentConnector {
        
        private Sketch.MP.Settings.Presenter.SketchFlooringPropertiesPresenter _presenter;

        internal Telerik.Windows.Controls.GroupBox LayoutRoot;
        
        internal Telerik.Windows.Controls.Label _label1;
        
        internal Telerik.Windows.Controls.Label _label2;
        
        internal Telerik.Windows.Controls.Label _label3;
        
        internal Telerik.Windows.Controls.Label _label4;
        
        internal Telerik.Windows.Controls.Label _label5;
        
        internal Telerik.Windows.Controls.Label _label6;
        
        internal Core.UI.Extended.XactUnitUpDown _unitEditor1;
        
        internal Core.UI.Extended.XactUnitUpDown _unitEditor2;
        
        internal Core.UI.Extended.XactUnitUpDown _unitEditor3;
        
        internal Core.UI.Extended.XactUnitUpDown _unitEditor4;
        
        internal Core.UI.Extended.XactUnitUpDown _unitEditor5;
        
        internal System.Windows.Controls.CheckBox _checkBox1;
        
        private bool _contentLoaded;

        public SketchFlooringPropertiesView() {
            this.InitializeComponent();
        }

        public void Initialize([Core.Sys.NotNull] Sketch.MP.Settings.Presenter.SketchFlooringPropertiesPresenter presenter) {
            _presenter = presenter;
            DataContext = presenter;
            presenter.Initialized();
        }

        public override void SaveSkData([Core.Sys.NotNull] Sketch.CoreInterface.Preferences prefs) {
            _presenter.SaveSkData(prefs);
        }

        public override void LoadSkData([Core.Sys.NotNull] Sketch.CoreInterface.Preferences prefs) {
            _presenter.LoadSkData(prefs);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchflooringpropertiesview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\sketchflooringpropertiesview.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LayoutRoot = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 2:
            this._label1 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 3:
            this._label2 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 4:
            this._label3 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 5:
            this._label4 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 6:
            this._label5 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 7:
            this._label6 = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 8:
            this._unitEditor1 = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 9:
            this._unitEditor2 = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 10:
            this._unitEditor3 = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 11:
            this._unitEditor4 = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 12:
            this._unitEditor5 = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 13:
            this._checkBox1 = ((System.Windows.Controls.CheckBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
