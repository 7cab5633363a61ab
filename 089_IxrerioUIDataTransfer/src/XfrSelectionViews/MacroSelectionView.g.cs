#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer.XfrSelectionViews {
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Rpt.Data;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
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
    
    
    /// <summary>
    /// MacroSelectionView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class MacroSelectionView : Core.UI.ControlBase, System.Windows.Markup.IComponentConnector {
        
        internal Xm8RadBusyIndicator _busyIndicator;
        
        internal GridSearchBar _searchBar;
        
        internal SelectionGridView _grid;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _codeColumn;
        
        internal Telerik.Windows.Controls.GridViewDataColumn _descriptionColumn;
        
        private bool _contentLoaded;
        
        public MacroSelectionView() {
            this.InitializeComponent();
        }
        
        public override void CleanUpControl() {
            base.CleanUpControl();

            _grid.CleanUp();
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrselectionviews/macroselectionview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\..\..\xm8src\TempApps\MRV_DataTransfer\XfrFields\Phase2\Ui\XfrSelectionViews\MacroSelectionView.xaml"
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
            this._busyIndicator = ((Core.UI.Xm8RadBusyIndicator)(target));
            return;
            case 2:
            this._searchBar = ((Core.UI.Extended.GridSearchBar)(target));
            return;
            case 3:
            this._grid = ((SelectionGridView)(target));
            return;
            case 4:
            this._codeColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            case 5:
            this._descriptionColumn = ((Telerik.Windows.Controls.GridViewDataColumn)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
