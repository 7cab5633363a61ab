#pragma warning disable 1591

namespace Sketch.UI.Settings {
    
    
    /// <summary>
    /// SketchHVACOptsCtrl
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchHVACOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchHVACOptsCtrlModel>, Core.Sys.IViewControl<Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter, Sketch.MP.Settings.Model.SketchHVACOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter _hvaPpresenter;

        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _HVACPrefsGbx;
        
        internal System.Windows.Controls.TextBlock _itemLbl;
        
        internal System.Windows.Controls.TextBlock _roomTypeLbl;
        
        internal System.Windows.Controls.TextBlock _added2AllLbl;
        
        internal System.Windows.Controls.CheckBox _heatChk;
        
        internal System.Windows.Controls.CheckBox _coolChk;
        
        internal System.Windows.Controls.CheckBox _ductChk;
        
        internal System.Windows.Controls.CheckBox _thermChk;
        
        internal System.Windows.Controls.CheckBox _dryerChk;
        
        internal System.Windows.Controls.CheckBox _additItemChk;
        
        internal Core.UI.Xm8RadComboBox _heatCbx;
        
        internal Core.UI.Xm8RadComboBox _coolCbx;
        
        internal Core.UI.Xm8RadComboBox _ductCbx;
        
        internal Core.UI.Xm8RadComboBox _thermCbx;
        
        internal Core.UI.Xm8RadComboBox _dryerCbx;
        
        internal Core.UI.Xm8RadComboBox _additItemCbx;
        
        internal Core.UI.Xm8RadComboBox _heatRoomTypeCbx;
        
        internal Core.UI.Xm8RadComboBox _coolRoomTypeCbx;
        
        internal Core.UI.Xm8RadComboBox _thermRoomTypeCbx;
        
        internal Core.UI.Xm8RadComboBox _dryerRoomTypeCbx;
        
        internal Core.UI.Xm8RadComboBox _additItemRoomTypeCbx;
        
        private bool _contentLoaded;

        public SketchHVACOptsCtrl() {
            this.InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }

        public void Initialize(Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter presenter) {
            _hvaPpresenter = presenter;
            _hvaPpresenter.SetDefaultRoomSelection();
            DataContext = _hvaPpresenter;
        }

        public Sketch.CoreInterface.IHVACOpts GetOpts() {
            return _hvaPpresenter.GetOpts();
        }

        public void SetFields(Sketch.CoreInterface.IHVACOpts opts) {
            _hvaPpresenter.SetFields(opts);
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
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchhvacoptsctrl.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\sketchhvacoptsctrl.xaml"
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
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this._HVACPrefsGbx = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 3:
            this._itemLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this._roomTypeLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this._added2AllLbl = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this._heatChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 7:
            this._coolChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 8:
            this._ductChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 9:
            this._thermChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 10:
            this._dryerChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 11:
            this._additItemChk = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 12:
            this._heatCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 13:
            this._coolCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 14:
            this._ductCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 15:
            this._thermCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 16:
            this._dryerCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 17:
            this._additItemCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 18:
            this._heatRoomTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 19:
            this._coolRoomTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 20:
            this._thermRoomTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 21:
            this._dryerRoomTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 22:
            this._additItemRoomTypeCbx = ((Core.UI.Xm8RadComboBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
