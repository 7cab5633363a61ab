#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer {
    using Core.Rpt.Data;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using Core.UI.XactNet;
    using Core.UI.VelmeRo;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Telerik.Windows.Controls;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.DataTransfer.Presenter;
    using Ixrerio.MP.Global;
    
    
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class XfrProfileViewWrapper : Core.UI.WindowBase<XfrProfilePresenter, XfrProfileModel> {
        
        public XfrProfileViewWrapper() {
        }
    }
    
    /// <summary>
    /// XfrProfileView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class XfrProfileView : Ixrerio.UI.DataTransfer.XfrProfileViewWrapper, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.TextBlock _instructionsLabel;
        
        internal System.Windows.Controls.TextBlock _currentLabel;
        
        internal System.Windows.Controls.TextBlock _currentTextBox;
        
        internal System.Windows.Controls.TextBlock _availableProfilesLabel;
        
        internal System.Windows.Controls.ListBox _profileList;
        
        internal System.Windows.Controls.RadioButton _applyItemOnlyRB;
        
        internal System.Windows.Controls.RadioButton _applyItemsOfSameProfileRB;
        
        internal System.Windows.Controls.RadioButton _applyAllItemsRB;
        
        internal Core.UI.ButtonListView _buttons;
        
        private bool _contentLoaded;
        
        public XfrProfileView() {
            this.InitializeComponent();
        }
        
        protected override void OnInitialize([NotNull] XfrProfilePresenter presenter) {
            base.OnInitialize(presenter);
            _presenter.Initialized();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrprofileview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrProfileView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this._instructionsLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this._currentLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this._currentTextBox = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this._availableProfilesLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this._profileList = ((System.Windows.Controls.ListBox)(target));
            return;
            case 6:
            this._applyItemOnlyRB = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 7:
            this._applyItemsOfSameProfileRB = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 8:
            this._applyAllItemsRB = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 9:
            this._buttons = ((Core.UI.ButtonListView)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
