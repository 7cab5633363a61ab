/*
 * Connects the appraisal plus view to its presenter. Initialization subscribes one handler to four
 * comment events, hands sub-presenters to the file ID, coverage, insured and rich-text controls,
 * and installs a yes/no callback. Deinitialization detaches the handlers and the callback, then
 * cleans up the three child controls before the base teardown.
 */
using System;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AppraisalPlusView.xaml
    /// </summary>
    public partial class AppraisalPlusView
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AppraisalPlusView()
        {
            InitializeComponent();
            // The limit is set as soon as the XAML controls exist, before the editor gets its
            // presenter in InitPresenters.
            _rtfRecommendedAdjustments.MaxLength = 32767;
        }

        #endregion

        #region UIControl

        /// <summary>
        /// Override <see cref="UIControl{TPresenter,TModel}.InitializeImpl"/>
        /// </summary>
        protected override void InitializeImpl()
        {
            // Base initialization runs first so Presenter is available below; when it is null,
            // nothing is subscribed or initialized.
            base.InitializeImpl();

            if (Presenter != null)
            {
                // The four events share one handler because each passes the AddCommentsPresenter
                // the dialog binds to.
                Presenter.ShowCauseOfLossComments += ShowAddCommentsView;
                Presenter.ShowSalvageComments += ShowAddCommentsView;
                Presenter.ShowExclusionsComments += ShowAddCommentsView;
                Presenter.ShowOtherInsuranceComments += ShowAddCommentsView;

                InitPresenters();
            }
        }

        /// <summary>
        /// Override <see cref="UIControl{TPresenter,TModel}.DeinitializeImpl"/>
        /// </summary>
        protected override void DeinitializeImpl()
        {
            if (Presenter != null)
            {
                // These remove exactly the handlers added in InitializeImpl, so the presenter
                // keeps no reference to this view.
                Presenter.ShowCauseOfLossComments -= ShowAddCommentsView;
                Presenter.ShowSalvageComments -= ShowAddCommentsView;
                Presenter.ShowExclusionsComments -= ShowAddCommentsView;
                Presenter.ShowOtherInsuranceComments -= ShowAddCommentsView;

                // remove event handler
                Presenter.ShowMessage = null;
            }

            // The child controls are cleaned up whether or not a presenter exists, and before the
            // base teardown runs.
            _cvFileId.CleanUpControl();
            _cvCoverage.CleanUpControl();
            _cvInsured.CleanUpControl();

            base.DeinitializeImpl();
        }

        /// <summary>
        /// Initialize presenters
        /// </summary>
        private void InitPresenters()
        {
            if (Presenter != null)
            {
                _cvFileId.Initialize(Presenter.FileIdPresenter);
                _cvCoverage.Initialize(Presenter.CoveragePresenter);
                _cvInsured.Initialize(Presenter.InsuredPresenter);
                _rtfRecommendedAdjustments.Initialize(Presenter.GetRecommendedAdjustmentsRtfEditorPresenter());

                // The presenter calls this delegate to ask a yes/no question; DeinitializeImpl
                // sets it back to null.
                Presenter.ShowMessage = ShowMessageBox;
            }
        } 

        #endregion

        #region Dialog

        /// <summary>
        /// Show <see cref="AddCommentsDialog"/>
        /// </summary>
        /// <param name="presenter"><see cref="AddCommentsPresenter"/></param>
        private void ShowAddCommentsView([NotNull] AddCommentsPresenter presenter)
        {
            // Each request gets a fresh dialog; ShowDialog is modal and returns only once the
            // dialog is closed.
            var dialog = new AddCommentsDialog();

            dialog.Initialize(presenter);
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Show yes/no question
        /// </summary>
        /// <param name="message">Message shown in dialog</param>
        /// <param name="onComplete">On complete action</param>
        private void ShowMessageBox(string message, Action<bool> onComplete)
        {
            // onComplete receives true only when the second button, which is also the default, is
            // clicked; any other result gives false.
            MessageBoxNew.YesNoQuestion(this, message, DefaultButton.Button2, (result, model) =>
            {
                SysAction.RunAction(onComplete, result == Result.Button2Clicked);
            });
        } 

        #endregion

    }
}
