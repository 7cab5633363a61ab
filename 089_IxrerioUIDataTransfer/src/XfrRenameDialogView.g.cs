#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer {
    using Core.Data;
    using Core.MP;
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
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.DataTransfer.Presenter;
    
    
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class XfrRenameDialogViewWrapper : Core.UI.WindowBase<XfrRenameDialogPresenter, XfrRenameDialogModel> {
        
        public XfrRenameDialogViewWrapper() {
        }
    }
    
    /// <summary>
    /// XfrRenameDialogView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class XfrRenameDialogView : Ixrerio.UI.DataTransfer.XfrRenameDialogViewWrapper, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.TextBlock _nameLabel;
        
        internal Core.UI.XactMaskedTextBox _nameBox;
        
        internal Core.UI.ButtonListView _buttonList;
        
        private bool _contentLoaded;
        
        public XfrRenameDialogView() {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.OnWindowLoaded);
        }
        
        private void OnWindowLoaded(object sender, RoutedEventArgs e) {
            this.Dispatcher.BeginInvoke(new Action(this.FocusOnNewName));
        }
        
        protected override void OnInitialize([NotNull] XfrRenameDialogPresenter presenter) {
            base.OnInitialize(presenter);
            this._presenter.FocusOnNewName = new Action(this.FocusOnNewName);
        }
        
        internal void FocusOnNewName() {
            this._nameBox.Focus();
            _nameBox.SelectAll();
        }
        
        protected override void OnClosedCleanUp() {
            base.OnClosedCleanUp();
            this.Loaded -= new RoutedEventHandler(this.OnWindowLoaded);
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrrenamedialogview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrRenameDialogView.xaml"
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
            this._nameLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this._nameBox = ((Core.UI.XactMaskedTextBox)(target));
            return;
            case 3:
            this._buttonList = ((Core.UI.ButtonListView)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
