#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer {
    using Core.Data;
    using Core.Sys;
    using Core.UI;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Telerik.Windows.Controls;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.DataTransfer.Presenter;
    
    
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class XfrSysConfirmDialogViewWrapper : Core.UI.WindowBase<XfrSysConfirmDialogPresenter, XfrSysConfirmDialogModel> {
        
        public XfrSysConfirmDialogViewWrapper() {
        }
    }
    
    /// <summary>
    /// XfrSysConfirmDialogView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class XfrSysConfirmDialogView : Ixrerio.UI.DataTransfer.XfrSysConfirmDialogViewWrapper, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.TextBlock _message;
        
        internal System.Windows.Controls.Grid _grid;
        
        internal Telerik.Windows.Controls.RadButton _skipButton;
        
        internal Telerik.Windows.Controls.RadButton _mergeButton;
        
        internal Telerik.Windows.Controls.RadButton _overwriteButton;
        
        private bool _contentLoaded;
        
        public XfrSysConfirmDialogView() {
            this.InitializeComponent();
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }
        
        protected override void OnInitialize([NotNull] XfrSysConfirmDialogPresenter presenter) {
            base.OnInitialize(presenter);
            _presenter.Initialized();
        }
        
        private void ButtonClick([NotNull] object sender, [NotNull] RoutedEventArgs e) {
            object buttonTag = ((Button) sender).Tag;
            if (buttonTag != null && (buttonTag is string)) {
                _presenter.ButtonClick((string) buttonTag);
            }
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrsysconfirmdialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrSysConfirmDialogView.xaml"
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
            this._message = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this._grid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this._skipButton = ((Telerik.Windows.Controls.RadButton)(target));
            
            #line 208 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrSysConfirmDialogView.xaml"
            this._skipButton.Click += new System.Windows.RoutedEventHandler(this.ButtonClick);
            
            #line default
            #line hidden
            return;
            case 4:
            this._mergeButton = ((Telerik.Windows.Controls.RadButton)(target));
            
            #line 214 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrSysConfirmDialogView.xaml"
            this._mergeButton.Click += new System.Windows.RoutedEventHandler(this.ButtonClick);
            
            #line default
            #line hidden
            return;
            case 5:
            this._overwriteButton = ((Telerik.Windows.Controls.RadButton)(target));
            
            #line 215 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrSysConfirmDialogView.xaml"
            this._overwriteButton.Click += new System.Windows.RoutedEventHandler(this.ButtonClick);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
