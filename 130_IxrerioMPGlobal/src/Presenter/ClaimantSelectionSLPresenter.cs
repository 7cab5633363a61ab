/*
 * Wraps a single-selection smart list of claimants as a dialog. OK asks the model to set the
 * claimant: on success it reports true to OnComplete and closes, otherwise it shows a
 * missing-information error and stays open. Cancel reports false and closes. Subscribers hear the
 * result before the window closes, and the smart list button handlers are detached when the window
 * is closing.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class ClaimantSelectionSLPresenter : PresenterDialog<ClaimantSelectionSLModel>
    {
        private Action<bool> _onComplete;
        /// <summary>
        /// Adding and removing handlers use a compare-and-swap loop. If another thread replaces
        /// _onComplete between the read and the swap, CompareExchange returns that newer value, and
        /// the loop retries on it so no subscription is lost.
        /// </summary>
        public event Action<bool> OnComplete
        {
            add
            {
                Action<bool> handler = _onComplete;
                Action<bool> item;
                do
                {
                    item = handler;
                    Action<bool> action = (Action<bool>)Delegate.Combine(item, value);
                    handler = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref _onComplete, action, item);
                }
                while (handler != item);

            }
            remove
            {
                Action<bool> handler = _onComplete;
                Action<bool> item;
                do
                {
                    item = handler;
                    Action<bool> action = (Action<bool>)Delegate.Remove(item, value);
                    handler = System.Threading.Interlocked.CompareExchange<Action<bool>>(ref _onComplete, action, item);
                }
                while (handler != item);

            }
        }

        #region Public Methods

        public ClaimantSelectionSLPresenter(ClaimantSelectionSLModel model)
            : base(model)
        {
            SLPresenter = new SmartListPresenter(_model, false);
            // Only one row can be selected, which matches setting a single claimant.
            SLPresenter.AllowMultipleSelection = false;
            SLPresenter.OkButtonClick += OkButtonClick;
            SLPresenter.CancelButtonClick += CancelButtonClick;
        }

        public override void Initialized()
        {
        }

        public void Cleanup()
        {
            SLPresenter.OkButtonClick -= OkButtonClick;
            SLPresenter.CancelButtonClick -= CancelButtonClick;
        }
        #endregion

        #region Properties

        [NotNull]
        public SmartListPresenter SLPresenter { get; private set; }

        [NotNull]
        public string Title { get { return RS.PARTICIPANT_TYPE; } }

        #endregion //Properties

        #region Methods

        private void CancelButtonClick(object sender, EventArgs e)
        {
            CloseSmartList(false);
        }

        /// <summary>
        /// A false result from SetClaimant keeps the dialog open and shows ECS_MISSING_INFORMATION.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            if (_model.SetClaimant())
            {
                CloseSmartList(true);
            }
            else
            {
                ShowError(RS.ECS_MISSING_INFORMATION);
            }
        }

        private void CloseSmartList(bool result)
        {
            // Invoke on a null delegate throws, so at least one OnComplete handler must be
            // attached before OK or Cancel is used.
            _onComplete.Invoke(result);
            CloseWindow();
        }

        public override bool OnClosing()
        {
            // Detaches the button handlers before the base closing logic runs.
            Cleanup();
            return base.OnClosing();
        }
        #endregion
    }
}
