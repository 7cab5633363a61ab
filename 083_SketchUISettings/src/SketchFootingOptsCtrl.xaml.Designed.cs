#pragma warning disable 1591

namespace Sketch.UI.Settings {
    
    
    /// <summary>
    /// SketchFootingOptsCtrl
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchFootingOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchFootingOptsCtrlModel>, Core.Sys.IViewControl<Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchFootingOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter _footingPresenter;

        internal System.Windows.Controls.StackPanel LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _footingContrDefaultGbx;
        
        internal System.Windows.Controls.RadioButton _noneRbtn;
        
        internal System.Windows.Controls.RadioButton _frameRbtn;
        
        internal Telerik.Windows.Controls.GroupBox _footingDefaultGbx;
        
        internal Telerik.Windows.Controls.Label _heightLbl;

        internal Telerik.Windows.Controls.Label _widthLbl;
        
        internal Telerik.Windows.Controls.Label _jBarTypeLbl;
        
        internal Telerik.Windows.Controls.Label _jBarSpacingLbl;
        
        internal Telerik.Windows.Controls.Label _rebarSizeLbl;
        
        internal Telerik.Windows.Controls.Label _runsofRebarLbl;
        
        internal Core.UI.Xm8RadComboBox _jBarTypeCbx;
        
        internal Core.UI.Xm8RadComboBox _rebarSizeCbx;
        
        internal Core.UI.Extended.XactUnitUpDown _heightSpn;
        
        internal Core.UI.Extended.XactUnitUpDown _widthSpn;
        
        internal Core.UI.Extended.XactUnitUpDown _jBarSpacingSpn;
        
        internal Telerik.Windows.Controls.RadNumericUpDown _runsofRebarSpn;

        private bool _contentLoaded;

        public SketchFootingOptsCtrl() {
            this.InitializeComponent();
            SetTabNavigation();
            Core.UI.LanguageReplacer.Replace(this);
        }

        private void SetTabNavigation() {
            var controls = new System.Collections.Generic.List<System.Windows.Controls.Control>
            {
                _footingDefaultGbx, _heightSpn, _widthSpn, _jBarTypeCbx, _jBarSpacingSpn,
                _rebarSizeCbx, _runsofRebarSpn
            };

            for (int i = 0; i < controls.Count; i++) {
                System.Windows.Input.KeyboardNavigation.SetTabNavigation(
                    controls[i], System.Windows.Input.KeyboardNavigationMode.Local);
                System.Windows.Input.KeyboardNavigation.SetControlTabNavigation(
                    controls[i], System.Windows.Input.KeyboardNavigationMode.Local);
                if (i != 0) {
                    controls[i].TabIndex = i;
                }
            }
        }

        public void Initialize(Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter presenter) {
            _footingPresenter = presenter;
            InitializeMetric();            
            DataContext = _footingPresenter;
        }

        private void InitializeMetric() {
            if (_footingPresenter.SpinnerSmallUnit == Core.Sys.SketchDimensionUnit.Centimeter ||
                _footingPresenter.SpinnerSmallUnit == Core.Sys.SketchDimensionUnit.Millimeters) {
                _heightSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _heightSpn.Increment = 50.0;
                _widthSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _widthSpn.Increment = 50.0;
                _jBarSpacingSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _jBarSpacingSpn.Increment = 50.0;
            }
        }

        public Sketch.CoreInterface.IFootingConstrOpts GetOpts() {
            return _footingPresenter.GetOpts();
        }

        public void SetFields(Sketch.CoreInterface.IFootingConstrOpts opts) {
            _footingPresenter.SetFields(opts);
        }

        public override bool GetAll(System.Collections.Generic.Dictionary<string, object> opts) {
            var l = _footingPresenter.Opts;
            if (CompareData(l) != 0) {
                l.GetAll(opts);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchfootingoptsctrl.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\sketchfootingoptsctrl.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this._footingContrDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this._noneRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 4:
            this._frameRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 5:
            this._footingDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 6:
            this._heightLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 7:
            this._widthLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 8:
            this._jBarTypeLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 9:
            this._jBarSpacingLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 10:
            this._rebarSizeLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 11:
            this._runsofRebarLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 12:
            this._jBarTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 13:
            this._rebarSizeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 14:
            this._heightSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 15:
            this._widthSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 16:
            this._jBarSpacingSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 17:
            this._runsofRebarSpn = ((Telerik.Windows.Controls.RadNumericUpDown)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
