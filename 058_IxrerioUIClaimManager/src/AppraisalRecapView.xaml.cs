/*
 * Connects the appraisal recap view to its presenter. Initialization subscribes one handler to
 * four comment events, hands sub-presenters to the file ID, coverage and insured controls, and
 * installs a yes/no callback. Deinitialization reverses this and cleans up the three child
 * controls before the base teardown runs.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AppraisalRecapView.xaml
    /// </summary>
    public partial class AppraisalRecapView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AppraisalRecapView()
        {
            InitializeComponent();
        }

        #endregion

        #region UIControl

        /// <summary>
        /// Override <see cref="UIControl{TPresenter,TModel}.InitializeImpl"/>
        /// </summary>
        protected override void InitializeImpl()
        {
            // Base initialization runs first so Presenter is set; with a null presenter, no events
            // or child controls are wired.
            base.InitializeImpl();

            if (Presenter != null)
            {
                // The cause of loss, salvage, exclusions and narrative requests all open the same
                // comments dialog with the presenter each event supplies.
                Presenter.ShowCauseOfLossComments += ShowAddCommentsView;
                Presenter.ShowSalvageComments += ShowAddCommentsView;
                Presenter.ShowExclusionsComments += ShowAddCommentsView;
                Presenter.ShowNarrativeComments += ShowAddCommentsView;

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
                // These unsubscribe the same four handlers added in InitializeImpl, so the
                // presenter no longer holds this view.
                Presenter.ShowCauseOfLossComments -= ShowAddCommentsView;
                Presenter.ShowSalvageComments -= ShowAddCommentsView;
                Presenter.ShowExclusionsComments -= ShowAddCommentsView;
                Presenter.ShowNarrativeComments -= ShowAddCommentsView;
                
                // remove event handler
                Presenter.ShowMessage = null;
            }
            
            // The child controls are cleaned up even when Presenter is null, and always before the
            // base teardown.
            _cvFileId.CleanUpControl();
            _cvCoverage.CleanUpControl();
            _cvInsured.CleanUpControl();
            
            base.DeinitializeImpl();
        }

        #endregion

        #region Dialog

        /// <summary>
        /// Show <see cref="AddCommentsDialog"/>
        /// </summary>
        /// <param name="presenter"><see cref="AddCommentsPresenter"/></param>
        private void ShowAddCommentsView([NotNull] AddCommentsPresenter presenter)
        {
            // A new modal dialog is built per request, owned by this view, and blocks until it is
            // closed.
            var dialog = new AddCommentsDialog();

            dialog.Initialize(presenter);
            dialog.SetOwner(this);
            dialog.ShowDialog();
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
                
                // The presenter uses this delegate for yes/no prompts; it is cleared again during
                // deinitialization.
                Presenter.ShowMessage = ShowMessageBox;
            }
        }

        /// <summary>
        /// Show yes/no question
        /// </summary>
        /// <param name="message">Message shown in dialog</param>
        /// <param name="onComplete">On complete action</param>
        private void ShowMessageBox(string message, Action<bool> onComplete)
        {
            // The second button is the default, and only a click on it passes true to onComplete.
            MessageBoxNew.YesNoQuestion(this, message, DefaultButton.Button2, (result, model) =>
            {
                SysAction.RunAction(onComplete, result == Result.Button2Clicked);
            });
        } 
        #endregion
    }
}
