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
    /// SketchRailingWallOptsCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchRailingWallOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<SketchRailingWallOptsCtrlPresenter, SketchRailingWallOptsCtrlModel>, Core.Sys.IViewControl<SketchRailingWallOptsCtrlPresenter, SketchRailingWallOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private SketchRailingWallOptsCtrlPresenter _railingWallPresenter;
        
        #region XAML
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _railConstrGbx;
        
        internal System.Windows.Controls.RadioButton _noneRbtn;
        
        internal System.Windows.Controls.RadioButton _frameRbtn;
        
        internal Telerik.Windows.Controls.GroupBox _railPropertiesGbx;
        
        internal Telerik.Windows.Controls.Label _balusterLbl;
        
        internal Telerik.Windows.Controls.Label _railCapLbl;
        
        internal Telerik.Windows.Controls.Label _railShoeLbl;
        
        internal Telerik.Windows.Controls.Label _railHandrailLbl;
        
        internal Core.UI.Xm8RadComboBox _balusterCbx;
        
        internal Core.UI.Xm8RadComboBox _railCapCbx;
        
        internal Core.UI.Xm8RadComboBox _railShoeCbx;
        
        internal Core.UI.Xm8RadComboBox _railHandrailCbx;
        
        private bool _contentLoaded;
        #endregion
        
        public SketchRailingWallOptsCtrl() : 
                base() {
            this.InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
        
        public void Initialize(SketchRailingWallOptsCtrlPresenter presenter) {
            _railingWallPresenter = presenter;
            this.DataContext = presenter;
        }
        
        public IHandRailOpts GetOpts() {
            return _railingWallPresenter.GetOpts();
        }
        
        public void SetFields(IHandRailOpts opts) {
            _railingWallPresenter.SetFields(opts);
        }
        
        public override bool GetAll(Dictionary<string, object> opts) {
            var local = _railingWallPresenter.Opts;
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
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchrailingwalloptsctrl.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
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
                this._railConstrGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this._noneRbtn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 4:
                this._frameRbtn = ((System.Windows.Controls.RadioButton)(target));
                return;
            case 5:
                this._railPropertiesGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 6:
                this._balusterLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 7:
                this._railCapLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 8:
                this._railShoeLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 9:
                this._railHandrailLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 10:
                this._balusterCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 11:
                this._railCapCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 12:
                this._railShoeCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 13:
                this._railHandrailCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
