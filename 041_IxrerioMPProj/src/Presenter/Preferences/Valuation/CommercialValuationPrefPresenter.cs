/*
 * Exposes a commercial valuation preferences model to a view and drives the schedule dialogs for
 * architect fees, permits, and overhead and profit. The boolean properties pass straight through
 * to _model, and only UseArchitectFees adds an OnChange call. Each *Clicked method returns early
 * unless its Use* flag is set. Otherwise it pairs the model's current schedules with the
 * commercial defaults from the GetCmc* methods, wraps them in an EldaVioSchedulePresenter and
 * raises ShowEldaVioSchedule through SysAction.RunAction. When the dialog window closes, the
 * attached completion handler writes the returned schedules into the model only if DialogAccepted
 * is true.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    using global::System;

    using static Core.Data.PreferenceChanges;
    using Model.Preferences.Valuation;
    using Core.Sys;

    /// <summary>
    /// The second type argument is the commercial change-flag type imported from PreferenceChanges.
    /// </summary>
    public class CommercialValuationPrefPresenter : ValuationPresenterBase<CommercialValuationPrefModel, CommercialValuationChangeFlags>
    {
        public CommercialValuationPrefPresenter([NotNull]CommercialValuationPrefModel model)
            : base(model)
        {
        }

        #region Event Delegate(s)/Methods

        /// <summary>
        /// Passes the dialog event to TestEventList so a missing ShowEldaVioSchedule subscriber
        /// can be reported.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(new object[] {ShowEldaVioSchedule});
        }

        /// <summary>
        /// Each *Clicked method raises this event with the dialog presenter it has just built.
        /// </summary>
        public event Action<EldaVioSchedulePresenter> ShowEldaVioSchedule;

        public bool UseArchitectFees
        {
            get { return _model.UseArchitectFees; }
            // The model flag is written first and OnChange follows it, and the remaining
            // properties skip that notification.
            set { _model.UseArchitectFees = value; OnChange("UseArchitectFees"); }
        }

        public bool IncludePermits
        {
            get { return _model.IncludePermits; }
            set { _model.IncludePermits = value; }
        }

        public bool IncludeOandP
        {
            get { return _model.IncludeOandP; }
            set { _model.IncludeOandP = value; }
        }

        public bool UseOverheadAndProfit
        {
            get { return _model.UseOverheadAndProfit; }
            set { _model.UseOverheadAndProfit = value; }
        }

        public bool IncludeAdditionalFeatures
        {
            get { return _model.IncludeAdditionalFeatures; }
            set { _model.IncludeAdditionalFeatures = value; }
        }

        public bool UseDefaults
        {
            get { return _model.UseDefaults; }
            set { _model.UseDefaults = value; }
        }

        public bool UsePermits
        {
            get { return _model.UsePermits; }
            set { _model.UsePermits = value; }
        }

        public bool AllowNegativeUserDefinedFeatures
        {
            get { return _model.AllowNegativeUserDefinedFeatures; }
            set { _model.AllowNegativeUserDefinedFeatures = value; }
        }

        public void ArchitectFeesClicked()
        {
            // When the flag is false the click does nothing: no dialog model is built and the
            // event is not raised.
            if (!UseArchitectFees)
                return;

            // Editing starts from the model's current architect fee schedules, and the commercial
            // defaults are supplied alongside them, not in place of them.
            var eldaVioModel = new EldaVioScheduleModel(_model.ArchitectFees,
                                                            CommercialValuationPrefModel.GetCmcArchitectFeesDefaults(),
                                                            EldaVioScheduleType.ArchitectFees,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            // The handler is attached before RunAction so that a close during the call is not
            // missed.
            EldaVioScheduleDialog.WindowClosedEvent += ArchitectFeesDialogComplete;
            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        public void PermitsClicked()
        {
            // Permits are gated on UsePermits, and IncludePermits is not consulted.
            if (!UsePermits)
                return;

            var eldaVioModel = new EldaVioScheduleModel(_model.Permits,
                                                            CommercialValuationPrefModel.GetCmcPermitsDefaults(),
                                                            EldaVioScheduleType.Permits,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            EldaVioScheduleDialog.WindowClosedEvent += PermitsDialogComplete;
            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        public void OPClicked()
        {
            // Overhead and profit is gated on UseOverheadAndProfit rather than IncludeOandP.
            if (!UseOverheadAndProfit)
                return;

            var eldaVioModel = new EldaVioScheduleModel(_model.OverheadAndProfits,
                                                            CommercialValuationPrefModel.GetCmcOverheadAndProfitDefaults(),
                                                            EldaVioScheduleType.OverheadAndProfit,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            EldaVioScheduleDialog.WindowClosedEvent += OPDialogComplete;

            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        public void OPDialogComplete([NotNull] EldaVioScheduleModel returnedModel)
        {
            // On a cancelled dialog the model keeps its previous overhead and profit schedules.
            if (returnedModel.DialogAccepted)
                _model.OverheadAndProfits = returnedModel.ValuationPricingSchedules;
        }

        private void PermitsDialogComplete([NotNull] EldaVioScheduleModel returnedModel)
        {
            // An accepted dialog replaces the whole permit schedule set with the one the dialog
            // returned.
            if (returnedModel.DialogAccepted)
                _model.Permits = returnedModel.ValuationPricingSchedules;
        }

        private void ArchitectFeesDialogComplete([NotNull]EldaVioScheduleModel returnedModel)
        {
            if (returnedModel.DialogAccepted)
                _model.ArchitectFees = returnedModel.ValuationPricingSchedules;
        }

        #endregion
    }
}
