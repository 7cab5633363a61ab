#pragma warning disable 1591

namespace Ixrerio.UI.DataTransfer {
    using Core.Busi.SmartObjects;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.MP.Presenter;
    using Core.MP.XactNet;
    using Core.MP.VelmeRo;
    using Core.MP.XactNet.Model;
    using Core.MP.VelmeRo.Model;
    using Core.MP.XactNet.Presenter;
    using Core.MP.VelmeRo.Presenter;
    using Core.Rpt.Data;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Core.UI.WPF;
    using Core.UI.XactNet;
    using Core.UI.VelmeRo;
    using Core.Win32;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Xaml;
    using Telerik.Windows.Controls;
    using Ixrerio.Busi;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.MP.DataTransfer.Model;
    using Ixrerio.MP.DataTransfer.Presenter;
    using Ixrerio.MP.Global;
    using Ixrerio.UI.Global;
    
    
    /// <summary>
    /// XfrPLRequestView
    /// </summary>
    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class XfrPLRequestView : Core.UI.ControlBase, Core.Sys.IViewControl<XfrPLRequestPresenter, XfrPLRequestModel>, System.Windows.Markup.IComponentConnector {
        
        internal Core.UI.Xm8RadBusyIndicator _busyIndicator;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal Telerik.Windows.Controls.GroupBox _selectPlGroup;
        
        internal Core.UI.Xm8RadComboBox _downloadTypeCombo;
        
        internal System.Windows.Controls.TextBlock _tbDate;
        
        internal Core.UI.XWDatePicker _dpDate;
        
        internal Core.UI.WPF.LabeledControl _countryLabel;
        
        internal System.Windows.Controls.RadioButton _cityRadioBtn;
        
        internal Core.UI.WPF.LabeledControl _stateProvLabeledControl;
        
        internal Core.UI.WPF.LabeledControl _cityLabeledControl;
        
        internal System.Windows.Controls.RadioButton _codeRadioBtn;
        
        internal Core.UI.XactMaskedTextBox _zipCodeTextBox;
        
        internal System.Windows.Controls.TextBox DownloadNameText;
        
        internal Core.UI.WPF.LabeledControl _profileLbledControl;
        
        internal Telerik.Windows.Controls.RadButton _downloadButton;
        
        internal Telerik.Windows.Controls.RadButton _cancelButton;
        
        private bool _contentLoaded;

        private XfrPLRequestPresenter _presenter;

#region allow Resize
        public System.Action ResizeFrame;
#endregion


        public XfrPLRequestView()
            : 
                base()
        {
            this.InitializeComponent();
        }

        public void Cleanup()
        {
            if (this._presenter != null)
            {
                if (_presenter.ShowPLCatalogView != null)
                {
                    _presenter.ShowPLCatalogView -= MakePLCatalogView;
                }
                _presenter.MakeXAConnectView = null;
                if (_presenter.ShowDownloadedSuccessWindow != null)
                {
                    _presenter.ShowDownloadedSuccessWindow -= ShowSuccessWindow;
                }
                ResizeFrame = null;
                _presenter.ResizeFrame = null;
                _presenter.Warning -= base.SendWarning;
                _codeRadioBtn.Checked -= SetFocusToZipCodeTextBox;

            }
        }

        private static void MakePLCatalogView([NotNull] PLCatalogSLPresenter presenter)
        {
#if false // PLCatalogSLView is in no part of the tree.
            var view = new PLCatalogSLView();
            view.Initialize(presenter);
            view.ShowDialog();
#endif
        }

        private static void MakeXaConnectView([NotNull] XAConnectPresenter connectPresenter)
        {
        }

        private void ShowSuccessWindow(string successText)
        {
            MessageBoxNew.Info(this,successText,(result, model) => User32.SetForegroundWindow(Win32Window.Handle));
        }

        private void SetFocusToZipCodeTextBox(object sender, RoutedEventArgs routedEventArgs)
        {
            if (Dispatcher.CheckAccess())
            {
                _zipCodeTextBox.Focus();
            }
            else
            {

                var focusMethod = new Action(_zipCodeTextBox.Focus);
                Dispatcher.Invoke(focusMethod);
            }

        }

        public void Initialize(XfrPLRequestPresenter presenter)
        {
            _presenter = presenter;
            if (this._presenter != null)
            {
                _presenter.ShowPLCatalogView += MakePLCatalogView;
                _presenter.MakeXAConnectView = MakeXaConnectView;
                _presenter.ShowDownloadedSuccessWindow += ShowSuccessWindow;
                _presenter.ResizeFrame = ResizeFrame;
                _presenter.Warning += SendWarning;
                _codeRadioBtn.Checked += SetFocusToZipCodeTextBox;
            }

            this.DataContext = this._presenter;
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
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.DataTransfer;component/xfrplrequestview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\..\..\xm8src\TempApps\MRV_DataTransfer\XfrFields\XfrPhase2\Ui\XfrPLRequestView.xaml"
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
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this._selectPlGroup = ((Telerik.Windows.Controls.GroupBox)(target));
            return;
            case 4:
            this._downloadTypeCombo = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 5:
            this._tbDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this._dpDate = ((Core.UI.XWDatePicker)(target));
            return;
            case 7:
            this._countryLabel = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 8:
            this._cityRadioBtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 9:
            this._stateProvLabeledControl = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 10:
            this._cityLabeledControl = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 11:
            this._codeRadioBtn = ((System.Windows.Controls.RadioButton)(target));
            return;
            case 12:
            this._zipCodeTextBox = ((Core.UI.XactMaskedTextBox)(target));
            return;
            case 13:
            this.DownloadNameText = ((System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this._profileLbledControl = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 15:
            this._downloadButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            case 16:
            this._cancelButton = ((Telerik.Windows.Controls.RadButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
