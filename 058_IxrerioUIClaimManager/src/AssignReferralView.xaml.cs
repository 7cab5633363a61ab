using Core.UI.Converters;
using System.Windows.Controls;
using Core.UI.Extended;
using Ixrerio.Data.ClaimDoc;
using System.Diagnostics.CodeAnalysis;
using Core.UI;
using Core.Sys;
using System.Windows.Controls.Primitives;
using System.Windows;
using Ixrerio.MP.ClaimManager;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using UserControl = System.Windows.Controls.UserControl;
using xm = Ixrerio.Data.ClaimDoc;

namespace Ixrerio.UI.ClaimManager
{
#if false // Another version's wrapper (over an AssignmentReferral type no part holds); AssignmentReferralViewWrapper.cs builds.
	/// <summary>
	/// XAML cannot name a generic base class, so the view's XAML root uses this closed, non-generic
	/// subclass to get ClaimManagerView with its presenter, model and document types.
	/// </summary>
	public class AssignmentReferralViewWrapper :
		ClaimManagerView<AssignReferralPresenter, AssignReferralModel, AssignmentReferral> { }
#endif

    public partial class AssignReferralView {

        /// <summary>
        /// AssignReferralView()
        /// </summary>
        public AssignReferralView()
        {
            this.InitializeComponent();

            // Override the maximum length of the two rich text box controls:
            _commentsLossDesc.MaxLength = 32767;
            // Set after InitializeComponent so these limits replace whatever the markup or control
            // defaults applied.
            _commentsPropertyInsuredDesc.MaxLength = 32767;

            // One converter serves all three radio buttons. Each binding passes its own enum
            // value, so a button is checked when ReceivedBy equals that value, and checking it
            // writes that value back.
            var converter = new EnumToBoolConverter<ReceivedByEnum>();
            _rbPhone.SetBinding(ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding<ReceivedByEnum>(converter, "ReceivedBy", ReceivedByEnum.Phone));
            _rbEmail.SetBinding(ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding<ReceivedByEnum>(converter, "ReceivedBy", ReceivedByEnum.Email));
            _rbFax.SetBinding(ToggleButton.IsCheckedProperty, ConverterExtensions.CreateTwoWayBinding<ReceivedByEnum>(converter, "ReceivedBy", ReceivedByEnum.Fax));
        }

        public bool SetFocus()
        {
            return _txtClientNum.Focus();
        }

        private void ShowCoverageCodeSL(AssignReferralPresenter.GenericListPresenter coverageCodeListPresenter)
        {
            var coverageCodeView = new GenericListView();
            coverageCodeView.Initialize(coverageCodeListPresenter);
            // ShowDialog blocks until the list closes, so the presenter raising the event regains
            // control only after the user has chosen or cancelled.
            coverageCodeView.ShowDialog();
        }

        private void ShowTypeSL(AssignReferralPresenter.GenericListPresenter typeListPresenter)
        {
            var typeView = new GenericListView();
            typeView.Initialize(typeListPresenter);
            typeView.ShowDialog();
        }

        private void ShowReasonSL(AssignReferralPresenter.GenericListPresenter reasonListPresenter)
        {
            var reasonView = new GenericListView();
            reasonView.Initialize(reasonListPresenter);
            reasonView.ShowDialog();
        }

        private void ShowOriginSL(AssignReferralPresenter.GenericListPresenter originListPresenter)
        {
            var originView = new GenericListView();
            originView.Initialize(originListPresenter);
            originView.ShowDialog();
        }

        protected override void InitializeImpl()
        {
            // Base initialization runs first so Presenter is assigned before the handlers are
            // attached. A null Presenter leaves the pick lists unwired.
            base.InitializeImpl();

            if (Presenter != null)
            {
                Presenter.ShowReasonSLEvent += ShowReasonSL;
                Presenter.ShowOriginSLEvent += ShowOriginSL;
                Presenter.ShowTypeSLEvent += ShowTypeSL;
                Presenter.ShowCoverageCodeSLEvent += ShowCoverageCodeSL;
            };
        }

        protected override void DeinitializeImpl()
        {
            // Detach before base teardown so the presenter no longer holds this view or opens
            // dialogs from it once it is gone.
            if (Presenter != null)
            {
                Presenter.ShowReasonSLEvent -= ShowReasonSL;
                Presenter.ShowOriginSLEvent -= ShowOriginSL;
                Presenter.ShowTypeSLEvent -= ShowTypeSL;
                Presenter.ShowCoverageCodeSLEvent -= ShowCoverageCodeSL;
            };
            base.DeinitializeImpl();
        }
    }

    /// <summary>
    /// Non-generic subclass for the same XAML reason as the referral wrapper above.
    /// </summary>
    public class BillingSheetViewWrapper : ClaimManagerView<BillingSheetPresenter, BillingSheetModel, Ixrerio.Data.ProjDoc.AdminFlag>
	{
	}

}
