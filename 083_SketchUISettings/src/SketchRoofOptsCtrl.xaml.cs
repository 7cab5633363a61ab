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
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// SketchRoofOptsCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchRoofOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<SketchRoofOptsCtrlPresenter, SketchRoofOptsCtrlModel>, Core.Sys.IViewControl<SketchRoofOptsCtrlPresenter, SketchRoofOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private SketchRoofOptsCtrlPresenter _roofPresenter;
        
        #region XAML
        internal System.Windows.Controls.StackPanel LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _roofContrDefaultGbx;
        
        internal System.Windows.Controls.RadioButton _noneRbtn;
        
        internal System.Windows.Controls.RadioButton _frameRbtn;
        
        internal System.Windows.Controls.RadioButton _trussRbtn;
        
        internal Telerik.Windows.Controls.GroupBox _framingGbx;
        
        internal Telerik.Windows.Controls.Label _rafterCenterLbl;
        
        internal Telerik.Windows.Controls.Label _roofSheathingLbl;
        
        internal Core.UI.Xm8RadComboBox _rafterStickCentersCbx;
        
        internal Core.UI.Xm8RadComboBox _rafterCentersCbx;
        
        internal Core.UI.Xm8RadComboBox _roofSheathingCbx;
        
        internal Telerik.Windows.Controls.GroupBox _stickGbx;
        
        internal System.Windows.Controls.TextBlock _commonRaftersLbl;
        
        internal System.Windows.Controls.TextBlock _ridgLbl;
        
        internal System.Windows.Controls.TextBlock _hipRafterLbl;
        
        internal System.Windows.Controls.TextBlock _collarTiesLbl;
        
        internal System.Windows.Controls.TextBlock _fasciaLbl;
        
        internal Core.UI.Xm8RadComboBox _commonRaftersCbx;
        
        internal Core.UI.Xm8RadComboBox _ridgeCbx;
        
        internal Core.UI.Xm8RadComboBox _hipRaftersCbx;
        
        internal Core.UI.Xm8RadComboBox _collarTieCbx;
        
        internal Core.UI.Xm8RadComboBox _roughFasciaCbx;
        
        internal Core.UI.Xm8RadComboBox _ridgeCountCbx;
        
        internal Core.UI.Xm8RadComboBox _hipCountCbx;
        
        internal Core.UI.Xm8RadComboBox _collarPosCbx;
        
        internal System.Windows.Controls.TextBlock _textBlock1;
        
        internal System.Windows.Controls.TextBlock _textBlock2;
        
        private bool _contentLoaded;
        #endregion
        
        public SketchRoofOptsCtrl() : 
                base() {
            this.InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
        
        public void Initialize(SketchRoofOptsCtrlPresenter presenter) {
            _roofPresenter = presenter;
            this.DataContext = presenter;
        }
        
        public IRoofConstrOpts GetOpts() {
            return _roofPresenter.GetOpts();
        }
        
        public void SetFields(IRoofConstrOpts opts) {
            _roofPresenter.SetFields(opts);
        }
        
        public override bool GetAll(Dictionary<string, object> opts) {
            var local = _roofPresenter.Opts;
            if ((CompareData(local) != 0)) {
                local.GetAll(opts);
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
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchroofoptsctrl.xaml", System.UriKind.Relative);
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
                this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 2:
                this._roofContrDefaultGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this._noneRbtn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 4:
                this._frameRbtn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 5:
                this._trussRbtn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 6:
                this._framingGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 7:
                this._rafterCenterLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 8:
                this._roofSheathingLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 9:
                this._rafterStickCentersCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 10:
                this._rafterCentersCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 11:
                this._roofSheathingCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 12:
                this._stickGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 13:
                this._commonRaftersLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 14:
                this._ridgLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 15:
                this._hipRafterLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 16:
                this._collarTiesLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 17:
                this._fasciaLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 18:
                this._commonRaftersCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 19:
                this._ridgeCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 20:
                this._hipRaftersCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 21:
                this._collarTieCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 22:
                this._roughFasciaCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 23:
                this._ridgeCountCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 24:
                this._hipCountCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 25:
                this._collarPosCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 26:
                this._textBlock1 = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 27:
                this._textBlock2 = ((System.Windows.Controls.TextBlock)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
