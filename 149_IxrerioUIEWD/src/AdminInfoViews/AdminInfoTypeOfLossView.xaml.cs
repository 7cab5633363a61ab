/*
 * Binds a type-of-loss editing panel to its presenter and passes the presenter's TolPresenter to
 * the embedded `_typeOfLoss` control. Initialize must run first, because Refresh, SetFocus and
 * CleanUpControl all work through the presenter it stores.
 */
namespace Ixrerio.UI.EWD.AdminInfoViews
{
    using Core.Sys;
    using Core.UI;
    using Ixrerio.MP.EWD.Model.AdminInfo;
    using Ixrerio.MP.EWD.Presenter.AdminInfo;
    using Ixrerio.UI.CovLoss;

    /// <summary>
    /// AdminInfoTypeOfLossView: Ixrerio.MP.EWD.Model.AdminInfo.AdminInfoTypeOfLossModel
    /// </summary>
    public partial class AdminInfoTypeOfLossView : ControlBase, IViewControl<AdminInfoTypeOfLossPresenter, AdminInfoTypeOfLossModel>, IInspectionView, IRefresh
    {
        #region Private fields

        private AdminInfoTypeOfLossPresenter _presenter;

        #endregion

        #region Constructor

        public AdminInfoTypeOfLossView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public methods

        #region IViewControl

        public void Initialize([NotNull] AdminInfoTypeOfLossPresenter presenter)
        {
            // The DataContext and the field are set together, so XAML bindings and code-behind
            // calls use the same presenter.
            DataContext = _presenter = presenter;

            _fileNumber.MaxEnterableCharacters = 36;

            _typeOfLoss.Initialize(_presenter.TolPresenter);

            // Initialized is called last, after the embedded control has received its presenter.
            _presenter.Initialized();
        }

        public override void CleanUpControl()
        {
            // Only the child presenter is cleaned up here, and then the stored reference is
            // cleared.
            _presenter.TolPresenter.CleanupPresenter();
            _presenter = null;
        }

        public bool SetFocus([CanBeNull]object arg)
        {
            _typeOfLoss.Focus();

            return true;
        }

        #endregion

        #region IRefresh implementation

        public void Refresh()
        {
            _presenter.ReloadData();

            // After the data is reloaded, OnChange is raised with an empty string.
            _presenter.OnChange(string.Empty);
        }

        #endregion

        #endregion

        /// <summary>
        /// Pressing Return in a smart editor opens its drop-down
        /// </summary>
        private void SmartEditorNew_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if(e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Return)
            {
                // One handler can serve several editors, so `sender` identifies which one to use;
                // other senders and editors with no drop-down command are ignored.
                var editor = sender as SmartEditorNew;
                if(editor != null && editor.DropDownButtonCommand != null)
                {
                    editor.DropDownButtonCommand.Execute(null);
                }
            }
        }

    }
}
