using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Core.UI;
using Ixrerio.MP.Proj;
using Telerik.Windows.Controls;
using System.Diagnostics;

namespace Ixrerio.UI.Setup
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Ixrerio.UI.DataTransfer;
    using Ixrerio.MP.Proj.Presenter;

    [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class StatementDefaultsView : Core.UI.ControlBase, Ixrerio.MP.Proj.IPreferencePageView<Ixrerio.MP.Proj.Presenter.Preferences.StatementsPresenter, Ixrerio.MP.Proj.Model.Preferences.StatementsModel>, Core.Sys.IViewControl<Ixrerio.MP.Proj.Presenter.Preferences.StatementsPresenter, Ixrerio.MP.Proj.Model.Preferences.StatementsModel>, System.Windows.Markup.IComponentConnector {

        /// _statementDefaults Name Field
        internal Ixrerio.UI.Setup.StatementDefaultsView _statementDefaults;


        /// _statementDefaultsGB Name Field
        internal Telerik.Windows.Controls.GroupBox _statementDefaultsGB;


        /// _rbProfileDefined Name Field
        internal System.Windows.Controls.RadioButton _rbProfileDefined;


        /// _specifyForAllTxtBlk Name Field
        internal System.Windows.Controls.TextBlock _specifyForAllTxtBlk;


        /// _rbUserDefined Name Field
        internal System.Windows.Controls.RadioButton _rbUserDefined;


        /// _usersSpecifyStatementsLbl Name Field
        internal System.Windows.Controls.TextBlock _usersSpecifyStatementsLbl;


        /// _profileDefinedStatementsSL Name Field
        internal ProfileDefinedStatementsSLView _profileDefinedStatementsSL;


        /// _profileDefinedStatementsGB Name Field
        internal Telerik.Windows.Controls.GroupBox _profileDefinedStatementsGB;


        /// _profileDefinedStatementsPanel Name Field
        internal System.Windows.Controls.Grid _profileDefinedStatementsPanel;


        /// _openStatementLbl Name Field
        internal System.Windows.Controls.TextBlock _openStatementLbl;


        /// _closeStatementLbl Name Field
        internal System.Windows.Controls.TextBlock _closeStatementLbl;


        /// _profOpeningStatementButton Name Field
        internal Core.UI.SmartButtonView _profOpeningStatementButton;


        /// _profClosingStatementButton Name Field
        internal Core.UI.SmartButtonView _profClosingStatementButton;


        /// _userDefinedStatementsPanel Name Field
        internal System.Windows.Controls.Grid _userDefinedStatementsPanel;


        /// _openStatement2Lbl Name Field
        internal System.Windows.Controls.TextBlock _openStatement2Lbl;


        /// _closeStatement2Lbl Name Field
        internal System.Windows.Controls.TextBlock _closeStatement2Lbl;


        /// _usrOpeningStatementButton Name Field
        internal Core.UI.SmartButtonView _usrOpeningStatementButton;


        /// _usrClosingStatementButton Name Field
        internal Core.UI.SmartButtonView _usrClosingStatementButton;

        private bool _contentLoaded;
        private ModelStatementSLDialogView _slDialogView;
        private Ixrerio.MP.Proj.Presenter.Preferences.StatementsPresenter _presenter;

        public StatementDefaultsView() {
            this.InitializeComponent();
        }
        
        public void Initialize(Ixrerio.MP.Proj.Presenter.Preferences.StatementsPresenter presenter) {
            this.DataContext = this._presenter = presenter;
            this._profileDefinedStatementsSL.Initialize(presenter.ProfileDefinedStatementsSmartListPresenter);
            presenter.StartLoadingStatementsSL = StartLoadingStatementsSL;
            presenter.ShowStatementSmartListDialog = ShowStatementSL;
            if (presenter.UseProfileDefinedStatements)
            {
                _rbProfileDefined.IsChecked = true;
                _rbUserDefined.IsChecked = false;
            }
            else
            {
                _rbProfileDefined.IsChecked = false;
                _rbUserDefined.IsChecked = true;
            }
            SetUseProfileDefined();
            presenter.Initialized();
        }

        private void SetUseProfileDefined()
        {
            _rbProfileDefined.IsChecked = _presenter.UseProfileDefinedStatements;
            _rbUserDefined.IsChecked = !_presenter.UseProfileDefinedStatements;
        }

        private void StartLoadingStatementsSL()
        {
            _slDialogView = new ModelStatementSLDialogView();
            _slDialogView.SetOwner(this);
        }

        private void ShowStatementSL(ModelStatementSLDialogPresenter slPresenter)
        {
            _slDialogView = new ModelStatementSLDialogView();
            _slDialogView.Initialize(slPresenter);
            _slDialogView.SetOwner(this);
            _slDialogView.ShowDialog();
        }

        private void _rbProfileDefined_Click(object sender, RoutedEventArgs e)
        {
            _presenter.UseProfileDefinedStatements = true;
        }

        private void _rbUserDefined_Click(object sender, RoutedEventArgs e)
        {
            _presenter.UseProfileDefinedStatements = false;
        }

        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                _presenter.StartLoadingStatementsSL = null;
                _presenter.ShowStatementSmartListDialog = null;
            }
            _slDialogView = null;
            base.CleanUpControl();
        }


        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.Setup;component/statementdefaultsview.xaml", System.UriKind.Relative);
            
#line 1 "..\..\..\Xm8.UI.Setup\v44\StatementDefaults\StatementDefaultsView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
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
                this._statementDefaults = ((Ixrerio.UI.Setup.StatementDefaultsView)(target));
                return;
            case 2:
                this._statementDefaultsGB = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 3:
                this._rbProfileDefined = ((System.Windows.Controls.RadioButton)(target));
                
#line 15 "..\..\..\Xm8.UI.Setup\v44\StatementDefaults\StatementDefaultsView.xaml"
                this._rbProfileDefined.Click += new System.Windows.RoutedEventHandler(this._rbProfileDefined_Click);
                
#line default
#line hidden
                return;
            case 4:
                this._specifyForAllTxtBlk = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 5:
                this._rbUserDefined = ((System.Windows.Controls.RadioButton)(target));
                
#line 29 "..\..\..\Xm8.UI.Setup\v44\StatementDefaults\StatementDefaultsView.xaml"
                this._rbUserDefined.Click += new System.Windows.RoutedEventHandler(this._rbUserDefined_Click);
                
#line default
#line hidden
                return;
            case 6:
                this._usersSpecifyStatementsLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 7:
                this._profileDefinedStatementsSL = ((Ixrerio.UI.Setup.ProfileDefinedStatementsSLView)(target));
                return;
            case 8:
                this._profileDefinedStatementsGB = ((Telerik.Windows.Controls.GroupBox)(target));
                return;
            case 9:
                this._profileDefinedStatementsPanel = ((System.Windows.Controls.Grid)(target));
                return;
            case 10:
                this._openStatementLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 11:
                this._closeStatementLbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 12:
                this._profOpeningStatementButton = ((Core.UI.SmartButtonView)(target));
                return;
            case 13:
                this._profClosingStatementButton = ((Core.UI.SmartButtonView)(target));
                return;
            case 14:
                this._userDefinedStatementsPanel = ((System.Windows.Controls.Grid)(target));
                return;
            case 15:
                this._openStatement2Lbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 16:
                this._closeStatement2Lbl = ((System.Windows.Controls.TextBlock)(target));
                return;
            case 17:
                this._usrOpeningStatementButton = ((Core.UI.SmartButtonView)(target));
                return;
            case 18:
                this._usrClosingStatementButton = ((Core.UI.SmartButtonView)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
