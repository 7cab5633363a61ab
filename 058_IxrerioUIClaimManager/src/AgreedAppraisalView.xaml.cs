using System.Windows.Controls;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// <see cref="UserControl"/> for the Agreed Appraisal view
    /// </summary>
    public partial class AgreedAppraisalView
    {
        #region Constructor

        /// <summary>
        /// <see cref="AgreedAppraisalView"/> constructor
        /// </summary>
        public AgreedAppraisalView()
        {
            InitializeComponent();
            // Caps the comments editor at 32767 characters, the largest signed 16-bit value.
            _commentsRft.MaxLength = 32767;
        }

        #endregion

        #region UIElement

        /// <summary>
        /// Override <see cref="Core.UI.UIControl{TPresenter,TModel}.InitializeImpl"/>
        /// </summary>
        protected override void InitializeImpl()
        {
            base.InitializeImpl();

            // The editor gets its own presenter from this view's presenter, so this has to run
            // after base initialization has set Presenter.
            _commentsRft.Initialize(Presenter.GetRtfEditorPresenter());
        }

        #endregion
    }
}
