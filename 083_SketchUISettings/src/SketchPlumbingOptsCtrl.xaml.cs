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
    /// SketchPlumbingOptsCtrl.xaml에 대한 상호 작용 논리
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SketchPlumbingOptsCtrl : Sketch.UI.Settings.SketchOptionsCtrl, Sketch.MP.Settings.IPreferencePageView<SketchPlumbingOptsCtrlPresenter, SketchPlumbingOptsCtrlModel>, Core.Sys.IViewControl<SketchPlumbingOptsCtrlPresenter, SketchPlumbingOptsCtrlModel>, System.Windows.Markup.IComponentConnector {
        
        private SketchPlumbingOptsCtrlPresenter _plumbingPresenter;
        
        #region XAML
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _bathroomGbx;
        
        internal System.Windows.Controls.CheckBox _include2ndSinkChk;
        
        internal Telerik.Windows.Controls.Label _bathSinkLbl;
        
        internal Telerik.Windows.Controls.Label _bathTubLbl;
        
        internal Telerik.Windows.Controls.Label _bathShowerLbl;
        
        internal Telerik.Windows.Controls.Label _bathToiletLbl;
        
        internal Telerik.Windows.Controls.Label _sinkFaucetLbl;
        
        internal Telerik.Windows.Controls.Label _tubFaucetLbl;
        
        internal Telerik.Windows.Controls.Label _showerFaucetLbl;
        
        internal Telerik.Windows.Controls.Label _toiletSeatLbl;
        
        internal Core.UI.Xm8RadComboBox _bathSinkCbx;
        
        internal Core.UI.Xm8RadComboBox _bathTubCbx;
        
        internal Core.UI.Xm8RadComboBox _bathShowerCbx;
        
        internal Core.UI.Xm8RadComboBox _bathToiletCbx;
        
        internal Core.UI.Xm8RadComboBox _sinkFaucetCbx;
        
        internal Core.UI.Xm8RadComboBox _tubFaucetCbx;
        
        internal Core.UI.Xm8RadComboBox _showerFaucetCbx;
        
        internal Core.UI.Xm8RadComboBox _toiletSeatCbx;
        
        internal Telerik.Windows.Controls.GroupBox _bath112Gbx;
        
        internal Telerik.Windows.Controls.Label _bathTub112Lbl;
        
        internal Telerik.Windows.Controls.Label _bathShower112Lbl;
        
        internal Telerik.Windows.Controls.Label _tubFaucet112Lbl;
        
        internal Telerik.Windows.Controls.Label _showerFaucet112Lbl;
        
        internal Core.UI.Xm8RadComboBox _tub112Cbx;
        
        internal Core.UI.Xm8RadComboBox _shower112Cbx;
        
        internal Core.UI.Xm8RadComboBox _tubFaucet112Cbx;
        
        internal Core.UI.Xm8RadComboBox _showerFaucet112Cbx;
        
        internal Telerik.Windows.Controls.GroupBox _KitchenGbx;
        
        internal System.Windows.Controls.CheckBox _dishwasherHookUpChk;
        
        internal System.Windows.Controls.CheckBox _frigWaterLineChk;
        
        internal Telerik.Windows.Controls.Label _kitchenSinkLbl;
        
        internal Telerik.Windows.Controls.Label _kitchenFaucetLbl;
        
        internal Telerik.Windows.Controls.Label _kitchenDisposalLbl;
        
        internal Core.UI.Xm8RadComboBox _kitchenSinkCbx;
        
        internal Core.UI.Xm8RadComboBox _kitchenFaucetCbx;
        
        internal Core.UI.Xm8RadComboBox _kitchenDisposalCbx;
        
        internal Telerik.Windows.Controls.GroupBox _LaundryGbx;
        
        internal System.Windows.Controls.CheckBox _includeFloorDrainChk;
        
        internal Telerik.Windows.Controls.Label _laundrySinkLbl;
        
        internal Telerik.Windows.Controls.Label _laundryFaucetLbl;
        
        internal System.Windows.Controls.TextBlock _washingMachTbk;
        
        internal Core.UI.Xm8RadComboBox _washingMachCbx;
        
        internal Core.UI.Xm8RadComboBox _laundrySinkCbx;
        
        internal Core.UI.Xm8RadComboBox _laundryFaucetCbx;
        
        internal System.Windows.Controls.CheckBox _includeRoughInChk;
        
        private bool _contentLoaded;
        #endregion
        
        public SketchPlumbingOptsCtrl() : 
                base() {
            this.InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }
        
        public void Initialize(SketchPlumbingOptsCtrlPresenter presenter) {
            _plumbingPresenter = presenter;
            this.DataContext = presenter;
        }
        
        public IPlumbingOpts GetOpts() {
            return _plumbingPresenter.GetOpts();
        }
        
        public void SetFields(IPlumbingOpts opts) {
            _plumbingPresenter.SetFields(opts);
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
            System.Uri resourceLocater = new System.Uri("/Sketch.UI.Settings;component/sketchplumbingoptsctrl.xaml", System.UriKind.Relative);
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
                this._bathroomGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this._include2ndSinkChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 4:
                this._bathSinkLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 5:
                this._bathTubLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 6:
                this._bathShowerLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 7:
                this._bathToiletLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 8:
                this._sinkFaucetLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 9:
                this._tubFaucetLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 10:
                this._showerFaucetLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 11:
                this._toiletSeatLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 12:
                this._bathSinkCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 13:
                this._bathTubCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 14:
                this._bathShowerCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 15:
                this._bathToiletCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 16:
                this._sinkFaucetCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 17:
                this._tubFaucetCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 18:
                this._showerFaucetCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 19:
                this._toiletSeatCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 20:
                this._bath112Gbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 21:
                this._bathTub112Lbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 22:
                this._bathShower112Lbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 23:
                this._tubFaucet112Lbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 24:
                this._showerFaucet112Lbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 25:
                this._tub112Cbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 26:
                this._shower112Cbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 27:
                this._tubFaucet112Cbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 28:
                this._showerFaucet112Cbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 29:
                this._KitchenGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 30:
                this._dishwasherHookUpChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 31:
                this._frigWaterLineChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 32:
                this._kitchenSinkLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 33:
                this._kitchenFaucetLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 34:
                this._kitchenDisposalLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 35:
                this._kitchenSinkCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 36:
                this._kitchenFaucetCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 37:
                this._kitchenDisposalCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 38:
                this._LaundryGbx = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 39:
                this._includeFloorDrainChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            case 40:
                this._laundrySinkLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 41:
                this._laundryFaucetLbl = ((Telerik.Windows.Controls.Label)(target));
                return;
            case 42:
                this._washingMachTbk = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 43:
                this._washingMachCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 44:
                this._laundrySinkCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 45:
                this._laundryFaucetCbx = ((Core.UI.Xm8RadComboBox)(target));
                return;
            case 46:
                this._includeRoughInChk = ((System.Windows.Controls.CheckBox)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
