namespace Ixrerio.UI.Setup
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Core.UI;
    using Telerik.Windows.Controls;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj.Presenter.Preferences.System;

    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class SystemConfigurationView : Core.UI.ControlBase, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Preferences.System.SystemConfigurationDefaultsPresenter, Ixrerio.MP.Proj.Model.Preferences.System.SystemConfigurationDefaultsModel>, System.Windows.Markup.IComponentConnector {
		
		internal System.Windows.Controls.TextBlock _suitePathDataLbl;
		
		internal System.Windows.Controls.TextBlock _altHelpPathDataLbl;
		
		internal Telerik.Windows.Controls.GroupBox _pathsGB;
		
		internal System.Windows.Controls.TextBlock _nameLbl;
		
		internal Core.UI.Xm8RadComboBox _profileComboBox;
		
		internal System.Windows.Controls.TextBlock _expDateLbl;
		
		internal System.Windows.Controls.StackPanel _expirationDatePanel;
		
		internal System.Windows.Controls.TextBox _expDateVal;
		
		internal Core.UI.LinkLabelView _extendSubscriptionLink;
		
		internal System.Windows.Controls.TextBlock _applicationLbl;
		
		internal Telerik.Windows.Controls.RadDockPanel _applicationPanel;
		
		internal System.Windows.Controls.TextBox _profileAppTxtBlk;
		
		internal System.Windows.Controls.TextBox _profileCodeTxtBlk;
		
		internal System.Windows.Controls.TextBlock _profileCodeLbl;
		
		internal System.Windows.Controls.TextBlock _profileFeaturesLbl;
		
		internal Telerik.Windows.Controls.RadButton _editRB;
		
		internal Telerik.Windows.Controls.RadButton _restoreRB;
		
		internal Telerik.Windows.Controls.GroupBox _sysConfigGB;
		
		internal Telerik.Windows.Controls.GroupBox _profilesGB;
		
		internal System.Windows.Controls.ListBox _profileFeatureList;
		
		internal Telerik.Windows.Controls.GroupBox _appFeaturesGB;
		
		internal System.Windows.Controls.TextBlock _featuresLbl;
		
		internal System.Windows.Controls.ListBox _appFeatures;
		
		internal Telerik.Windows.Controls.GroupBox _projRecBinGB;
		
		internal System.Windows.Controls.TextBlock _numDaysLbl;
		
		internal System.Windows.Controls.TextBlock _locationLbl;
		
		private bool _contentLoaded;
		
		private Ixrerio.MP.Proj.Presenter.Preferences.System.SystemConfigurationDefaultsPresenter _presenter;
		
		public SystemConfigurationView() {
			this.InitializeComponent();
		}
		
		public void Initialize(Ixrerio.MP.Proj.Presenter.Preferences.System.SystemConfigurationDefaultsPresenter presenter) {
			this._presenter = presenter;
			this._presenter.OpenURL += new System.Action<string>(OpenURL);
            this._presenter.ShowEditFeatures += new System.Action<IXm8State, System.Action<bool, FeaturesDoc>>(this.ShowEditFeatures);
            _presenter.ShowMessage += new System.Action<string, bool>(ShowMessage);
			this.DataContext = presenter;
			presenter.Initialized();
		} // void Initialize

		private static void OpenURL(string url)
		{
			string msg;
			Core.Sys.App.LaunchAppForFile(url, out msg);
		}
		private void ShowMessage(string message, bool isWarning)
		{
            if (isWarning)
                Core.UI.MessageBoxNew.Warning(this, message);
            else
                Core.UI.MessageBoxNew.Info(this, message);
		}

        private void ShowEditFeatures(IXm8State _xm8State, [NotNull] System.Action<bool, FeaturesDoc> OnEditComplete)
        {
            using (FeatureFlagsEdit controlEdit = new FeatureFlagsEdit())
            {
                controlEdit.Initialize(_xm8State);
                controlEdit.CheckedFeatures = _presenter.SelectedProfile.Record.Profile.ProfileDoc.Features;
                bool results = controlEdit.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                OnEditComplete(results, controlEdit.CheckedFeatures);
            } // using

        }

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			if (this._contentLoaded) {
				return;
			}
			this._contentLoaded = true;
			System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Setup;component/systemconfigurationview.xaml", System.UriKind.Relative);
			
			#line 1 "..\..\..\Xm8.UI.Setup\v44\Preferences\System\SystemConfigurationView.xaml"
			System.Windows.Application.LoadComponent(this, resourceLocater);
			
			#line default
			#line hidden
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId)
			{
			case 1:
				this._sysConfigGB = ((Telerik.Windows.Controls.GroupBox)(target));
				return;
			case 2:
				this._pathsGB = ((Telerik.Windows.Controls.GroupBox)(target));
				return;
			case 3:
				this._suitePathDataLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 4:
				this._altHelpPathDataLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 5:
				this._profilesGB = ((Telerik.Windows.Controls.GroupBox)(target));
				return;
			case 6:
				this._nameLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 7:
				this._profileComboBox = ((Core.UI.Xm8RadComboBox)(target));
				return;
			case 8:
				this._expDateLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 9:
				this._expirationDatePanel = ((System.Windows.Controls.StackPanel)(target));
				return;
			case 10:
				this._expDateVal = ((System.Windows.Controls.TextBox)(target));
				return;
			case 11:
				this._extendSubscriptionLink = ((Core.UI.LinkLabelView)(target));
				return;
			case 12:
				this._applicationLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 13:
				this._applicationPanel = ((Telerik.Windows.Controls.RadDockPanel)(target));
				return;
			case 14:
				this._profileAppTxtBlk = ((System.Windows.Controls.TextBox)(target));
				return;
			case 15:
				this._profileCodeTxtBlk = ((System.Windows.Controls.TextBox)(target));
				return;
			case 16:
				this._profileCodeLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 17:
				this._profileFeaturesLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 18:
				this._editRB = ((Telerik.Windows.Controls.RadButton)(target));
				return;
			case 19:
				this._restoreRB = ((Telerik.Windows.Controls.RadButton)(target));
				return;
			case 20:
				this._profileFeatureList = ((System.Windows.Controls.ListBox)(target));
				return;
			case 21:
				this._appFeaturesGB = ((Telerik.Windows.Controls.GroupBox)(target));
				return;
			case 22:
				this._featuresLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 23:
				this._appFeatures = ((System.Windows.Controls.ListBox)(target));
				return;
			case 24:
				this._projRecBinGB = ((Telerik.Windows.Controls.GroupBox)(target));
				return;
			case 25:
				this._numDaysLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			case 26:
				this._locationLbl = ((System.Windows.Controls.TextBlock)(target));
				return;
			}
			this._contentLoaded = true;
		}
	}
}
