#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer.XfrSelectionViews {
    using Core.Busi;
    using Core.Data;
    using Core.MP;
    using Core.Sys;
    using Core.UI;
    using Core.UI.WPF;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Xaml;
    using Telerik.Windows.Controls;
    using Ixrerio.MP.Contact;
    
    
    /// <summary>
    /// CompanySelectionView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class CompanySelectionView : Core.UI.ControlBase, System.Windows.Markup.IComponentConnector {
        
        internal Core.UI.Xm8RadBusyIndicator _busyIndicator;
        
        internal Core.UI.WPF.PagedSmartList _smartList;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _code;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _name;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _xactNetAddress;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _phoneNum;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _Street;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _City;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _State;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _ZipPostal;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _Country;
        
        private bool _contentLoaded;
        
        public CompanySelectionView() {
            this.InitializeComponent();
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrselectionviews/companyselectionview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\Core\UI.DataTransfer\SelectionViews\CompanySelectionView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this._busyIndicator = ((Core.UI.Xm8RadBusyIndicator)(target));
            return;
            case 2:
            this._smartList = ((Core.UI.WPF.PagedSmartList)(target));
            return;
            case 3:
            this._code = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 4:
            this._name = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this._xactNetAddress = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 6:
            this._phoneNum = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 7:
            this._Street = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 8:
            this._City = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 9:
            this._State = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 10:
            this._ZipPostal = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 11:
            this._Country = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
