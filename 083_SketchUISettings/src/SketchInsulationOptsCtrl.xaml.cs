namespace Sketch.UI.Settings {
    using Sketch;
    using Sketch.Interface;
    using Sketch.MP;
    using Sketch.MP.Settings;
    using Sketch.MP.Settings.Model;
    using Sketch.MP.Settings.Presenter;
    using Sketch.UI.Settings;
    using Core.Sys;
    using Core.UI;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// SketchInsulationOptsCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchInsulationOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<SketchInsulationOptsCtrlPresenter, SketchInsulationOptsCtrlModel>, Core.Sys.IViewControl<SketchInsulationOptsCtrlPresenter, SketchInsulationOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private SketchInsulationOptsCtrlPresenter _insulationPresenter;
        
        #region XAML
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _insulationPrefsGbx;
        
        internal System.Windows.Controls.CheckBox _wallInsulChk;
        
        internal System.Windows.Controls.CheckBox _ceilingInsulChk;
        
        internal System.Windows.Controls.CheckBox _floorInsulChk;
        
        internal Telerik.Windows.Controls.GroupBox _wallGbx;
        
        internal Telerik.Windows.Controls.Label _intWallInsulLbl;
        
        internal Telerik.Windows.Controls.Label _extWallInsulLbl;
        
        internal Core.UI.Xm8RadComboBox _intWallInsulCbx;
        
        internal Core.UI.Xm8RadComboBox _extWallInsulCbx;
        
        internal System.Windows.Controls.CheckBox _intWallChk;
        
        internal System.Windows.Controls.CheckBox _extWallChk;
        
        internal Telerik.Windows.Controls.GroupBox _ceilingGbx;
        
        internal Telerik.Windows.Controls.Label _ceilingInsulLbl;
        
        internal Core.UI.Xm8RadComboBox _ceilingInsulCbx;
        
        internal Telerik.Windows.Controls.GroupBox _floorGbx;
        
        internal Telerik.Windows.Controls.Label _floorInsulLbl;
        
        internal Core.UI.Xm8RadComboBox _floorInsulCbx;
        
        private bool _contentLoaded;
        #endregion
        
        public SketchInsulationOptsCtrl() : 
                base() {
            this.InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
        
        public void Initialize(SketchInsulationOptsCtrlPresenter presenter) {
            _insulationPresenter = presenter;
            this.DataContext = presenter;
        }
        
        public IInsulationOpts GetOpts() {
            return _insulationPresenter.GetOpts();
        }
        
        public void SetFields(IInsulationOpts opts) {
            _insulationPresenter.SetFields(opts);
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
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchinsulationoptsctrl.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
                return;
            case 2:
                this._insulationPrefsGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this._wallInsulChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 4:
                this._ceilingInsulChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 5:
                this._floorInsulChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 6:
                this._wallGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 7:
                this._intWallInsulLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 8:
                this._extWallInsulLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 9:
                this._intWallInsulCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 10:
                this._extWallInsulCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 11:
                this._intWallChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 12:
                this._extWallChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 13:
                this._ceilingGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 14:
                this._ceilingInsulLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 15:
                this._ceilingInsulCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 16:
                this._floorGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 17:
                this._floorInsulLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 18:
                this._floorInsulCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
