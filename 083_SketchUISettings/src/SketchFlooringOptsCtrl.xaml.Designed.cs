#pragma warning disable 1591

namespace Sketch.UI.Settings {
    
    
    /// <summary>
    /// SketchFlooringOptsCtrl
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchFlooringOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchFlooringOptsCtrlModel>, Core.Sys.IViewControl<Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchFlooringOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter _floorPresenter;

        internal System.Windows.Controls.ScrollViewer _scrollViewer;
        
        internal System.Windows.Controls.StackPanel LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _floorContrDefaultGbx;
        
        internal System.Windows.Controls.RadioButton _noneRbtn;
        
        internal System.Windows.Controls.RadioButton _frameRbtn;
        
        internal System.Windows.Controls.RadioButton _concreteRbtn;
        
        internal System.Windows.Controls.RadioButton _beamBlockRbtn;
        
        internal Telerik.Windows.Controls.GroupBox _framingDefaultGbx;
        
        internal System.Windows.Controls.CheckBox _frameAroundHoleChk;
        
        internal System.Windows.Controls.TextBlock _joistsLbl;
        
        internal System.Windows.Controls.TextBlock _joistSpacingLbl;
        
        internal System.Windows.Controls.TextBlock _sheathingLbl;
        
        internal System.Windows.Controls.TextBlock _rimBoardLbl;
        
        internal System.Windows.Controls.TextBlock _frameAroundHoleLbl;
        
        internal Core.UI.Xm8RadComboBox _joistsCbx;
        
        internal Core.UI.Xm8RadComboBox _joistSpacingCbx;
        
        internal Core.UI.Xm8RadComboBox _sheathingCbx;
        
        internal Core.UI.Xm8RadComboBox _rimBoardCbx;
        
        internal Core.UI.Xm8RadComboBox _frameAroundHolesCbx;
        
        internal Telerik.Windows.Controls.GroupBox _slabDefaultGbx;
        
        internal System.Windows.Controls.CheckBox _isReinforcedChk;
        
        internal Telerik.Windows.Controls.Label _slabThicknessLbl;
        
        internal Telerik.Windows.Controls.Label _rebarSizeLbl;
        
        internal Telerik.Windows.Controls.Label _vertSpacingLbl;
        
        internal Telerik.Windows.Controls.Label _horizSpacingLbl;
        
        internal Core.UI.Xm8RadComboBox _rebarSizeCbx;
        
        internal Core.UI.Extended.XactUnitUpDown _slabthicknessSpn;
        
        internal Core.UI.Extended.XactUnitUpDown _vertSpacingSpn;
        
        internal Core.UI.Extended.XactUnitUpDown _horizSpacingSpn;
        
        internal Telerik.Windows.Controls.GroupBox _beamBlockGbx;
        
        internal Telerik.Windows.Controls.Label _beamBlockLbl;
        
        internal Telerik.Windows.Controls.Label _insulBoardLbl;
        
        internal Telerik.Windows.Controls.Label _slabLbl;
        
        internal Telerik.Windows.Controls.Label _slabReinforceLbl;
        
        internal Telerik.Windows.Controls.Label _slabReinforceWireMeshLbl;
        
        internal Telerik.Windows.Controls.Label _floorScreedLbl;
        
        internal Core.UI.Xm8RadComboBox _beamBlockCbx;
        
        internal Core.UI.Xm8RadComboBox _insulBoardCbx;
        
        internal Core.UI.Xm8RadComboBox _slabCbx;
        
        internal Core.UI.Xm8RadComboBox _slabReinforceCbx;
        
        internal Core.UI.Xm8RadComboBox _slabReinforceWireMeshCbx;
        
        internal Core.UI.Xm8RadComboBox _floorScreedCbx;
        
        private bool _contentLoaded;

        public SketchFlooringOptsCtrl() {
            this.InitializeComponent();
            SetTabNavigation();
            _scrollViewer.CanContentScroll = false;
            Core.UI.LanguageReplacer.Replace(this);
        }

        private void SetTabNavigation() {
            var controls = new System.Collections.Generic.List<System.Windows.Controls.Control>
                {
                    _framingDefaultGbx, _slabDefaultGbx, _joistsCbx, _joistSpacingCbx, _sheathingCbx,
                    _rimBoardCbx, _frameAroundHoleChk, _frameAroundHolesCbx, _slabthicknessSpn, _isReinforcedChk,
                    _rebarSizeCbx, _vertSpacingSpn, _horizSpacingSpn
                };

            for (int i = 0; i < controls.Count; i++) {
                System.Windows.Input.KeyboardNavigation.SetTabNavigation(
                    controls[i], System.Windows.Input.KeyboardNavigationMode.Local);
                System.Windows.Input.KeyboardNavigation.SetControlTabNavigation(
                    controls[i], System.Windows.Input.KeyboardNavigationMode.Local);
                if (i > 1) {
                    controls[i].TabIndex = i;
                }
            }
        }
        
        public void Initialize(Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter presenter) {
            if (presenter.IsMetric) {
                _horizSpacingSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _horizSpacingSpn.Increment = 50.0;
                _vertSpacingSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _vertSpacingSpn.Increment = 50.0;
                _slabthicknessSpn.Unit = Core.Sys.SketchDimensionUnit.Millimeters;
                _slabthicknessSpn.Increment = 50.0;
            }
            _floorPresenter = presenter;
            DataContext = _floorPresenter;
            if (!presenter.IsMetric) {               
                _beamBlockRbtn.IsEnabled = _beamBlockGbx.IsEnabled = false;
                _beamBlockRbtn.Visibility =
                    _beamBlockGbx.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public Sketch.CoreInterface.IFloorConstrOpts GetOpts() {
            return _floorPresenter.GetOpts();
        }

        public void SetFields(Sketch.CoreInterface.IFloorConstrOpts opts) {
            _floorPresenter.SetFields(opts);
        }

        public override bool GetAll(System.Collections.Generic.Dictionary<string, object> opts) {
            var l = _floorPresenter.Opts;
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
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchflooringoptsctrl.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\sketchflooringoptsctrl.xaml"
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
            this._scrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 2:
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 3:
            this._floorContrDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 4:
            this._noneRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 5:
            this._frameRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 6:
            this._concreteRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 7:
            this._beamBlockRbtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 8:
            this._framingDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 9:
            this._frameAroundHoleChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 10:
            this._joistsLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this._joistSpacingLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 12:
            this._sheathingLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 13:
            this._rimBoardLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 14:
            this._frameAroundHoleLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 15:
            this._joistsCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 16:
            this._joistSpacingCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 17:
            this._sheathingCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 18:
            this._rimBoardCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 19:
            this._frameAroundHolesCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 20:
            this._slabDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 21:
            this._isReinforcedChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 22:
            this._slabThicknessLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 23:
            this._rebarSizeLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 24:
            this._vertSpacingLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 25:
            this._horizSpacingLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 26:
            this._rebarSizeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 27:
            this._slabthicknessSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 28:
            this._vertSpacingSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 29:
            this._horizSpacingSpn = ((Core.UI.Extended.XactUnitUpDown)(target));
            return;
            case 30:
            this._beamBlockGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 31:
            this._beamBlockLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 32:
            this._insulBoardLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 33:
            this._slabLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 34:
            this._slabReinforceLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 35:
            this._slabReinforceWireMeshLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 36:
            this._floorScreedLbl = ((Telerik.Windows.Controls.Label)(target));
            return;
            case 37:
            this._beamBlockCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 38:
            this._insulBoardCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 39:
            this._slabCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 40:
            this._slabReinforceCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 41:
            this._slabReinforceWireMeshCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 42:
            this._floorScreedCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
