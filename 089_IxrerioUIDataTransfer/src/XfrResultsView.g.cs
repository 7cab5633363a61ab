#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer {
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Rpt.Data;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using Telerik.Windows.Controls;
    using Ixrerio.Busi;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.DataTransfer.Presenter;
    using Ixrerio.MP.Global;
    using Ixrerio.UI;
    
    
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class XfrResultsViewWrapper : Core.UI.WindowBase<XfrResultsPresenter, XfrResultsModel> {
        
        public XfrResultsViewWrapper() {
        }
    }
    
    /// <summary>
    /// XfrResultsView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class XfrResultsView : Ixrerio.UI.DataTransfer.XfrResultsViewWrapper, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.ListBox _listBox;
        
        internal System.Windows.Controls.DataGrid _dataGrid;
        
        private bool _contentLoaded;
        
        public XfrResultsView() {
            this.InitializeComponent();
            this.SizeToContent = SizeToContent.Width;
        }
        
        protected override void OnInitialize([NotNull] XfrResultsPresenter presenter) {
            base.OnInitialize(presenter);
            this._presenter.ShowSaveDialog = ShowSaveDialog;
            if (this._presenter.ListBoxItems.Count >= 1)
            {
                this._listBox.SelectedItem = this._presenter.ListBoxItems[0];
                SelectedIndexChanged(null, null);
            }
        }

        private void ShowSaveDialog()
        {
            this._presenter.SaveFileDialog.ShowDialog(this);                
        }


        private void SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_listBox.SelectedItem != null)
            {
                this._presenter.SelectedIndexChanged(_listBox.SelectedItem);    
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrresultsview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrResultsView.xaml"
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
            this._listBox = ((System.Windows.Controls.ListBox)(target));

#line 29 "..\..\..\..\..\..\Core\UI.DataTransfer\XfrResultsView.xaml"
            this._listBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.SelectedIndexChanged);

#line default
#line hidden
            return;
            case 2:
            this._dataGrid = ((System.Windows.Controls.DataGrid)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
