/*
 * Code-behind for the factoring dialog. It wires a smart list and the navigation bar to
 * sub-presenters of a PVFactoringPresenter and shows presenter messages in info boxes owned by the
 * dialog.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PVFactoringView.xaml
    /// </summary>
    public partial class PVFactoringView : PVDialogBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PVFactoringView()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it overrides any SizeToContent set in the
            // XAML. The window then keeps its size instead of following the size of its content.
            SizeToContent = SizeToContent.Manual;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// <see cref="PVDialogBase.OnInitialize"/>
        /// </summary>
        protected override void OnInitialize(PVBasePresenter presenter)
        {
            // The presenter must be a PVFactoringPresenter, or this cast throws.
            _actToFactorSL.Initialize(((PVFactoringPresenter) presenter).SlPresenter);
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// <see cref="PVDialogBase.OnPVDialogLoaded"/>
        /// </summary>
        protected override void OnPVDialogLoaded()
        {
            // Returns when IsPV is false; no other load work follows the check.
            if (!_presenter.IsPV)
                return;
        }
        #endregion
    }
}
