/*
 * Exposes an agricultural valuation preferences model to a view as bindable properties and opens
 * schedule-editing dialogs for architect fees, permits, and overhead and profit. Each property
 * reads and writes _model, the model given to the constructor, and only UseArchitectFees also
 * calls OnChange. Each *Clicked method first checks its enabling flag. It then builds an
 * EldaVioScheduleModel from the current schedules plus the agricultural defaults, wraps it in an
 * EldaVioSchedulePresenter and passes it to ShowEldaVioSchedule subscribers. The matching
 * *DialogComplete handler, attached to the dialog's WindowClosedEvent, copies the edited schedules
 * back into the model only when the dialog was accepted.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
    using global::System;

    using static Core.Data.PreferenceChanges;
    using Core.Sys;

    using Model.Preferences.Valuation;

    public class AgriculturalValuationPrefPresenter : ValuationPresenterBase<AgriculturalValuationPrefModel, AgriculturalValuationChangeFlags>
    {
        public AgriculturalValuationPrefPresenter([NotNull]AgriculturalValuationPrefModel model)
            : base(model)
        {
        }

        #region Event Delegate(s)/Methods

        /// <summary>
        /// Passes the dialog event to TestEventList so a missing ShowEldaVioSchedule subscriber
        /// can be reported once the view is wired up.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(new object[] {ShowEldaVioSchedule});
        }

        /// <summary>
        /// Raised through SysAction.RunAction by each *Clicked method with a newly built dialog
        /// presenter, which the subscribing view displays.
        /// </summary>
        public event Action<EldaVioSchedulePresenter> ShowEldaVioSchedule;

        /// <summary>
        /// This is the one setter in the class that follows the model write with OnChange, and the
        /// same flag gates ArchitectFeesClicked.
        /// </summary>
        public bool UseArchitectFees
        {
            get { return _model.UseArchitectFees; }
            set
            {
                _model.UseArchitectFees = value;
                OnChange("UseArchitectFees");
            }
        }

        public bool IncludeOandP
        {
            get { return _model.IncludeOandP; }
            set { _model.IncludeOandP = value; }
        }

        public bool IncludePermits
        {
            get { return _model.IncludePermits; }
            set { _model.IncludePermits = value; }
        }

        public bool IncludeAdditionalFeatures
        {
            get { return _model.IncludeAdditionalFeatures; }
            set { _model.IncludeAdditionalFeatures = value; }
        }

        public bool UseOverheadAndProfit
        {
            get { return _model.UseOverheadAndProfit; }
            set { _model.UseOverheadAndProfit = value; }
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

        public bool UseDefaults
        {
            get { return _model.UseDefaults; }
            set { _model.UseDefaults = value; }
        }

        public void ArchitectFeesClicked()
        {
            // With architect fees switched off, no dialog is built and the stored schedules stay
            // as they are.
            if (!UseArchitectFees)
                return;

            // The dialog model receives the current architect fee schedules to edit along with the
            // agricultural defaults, and the last argument is passed as false.
            var eldaVioModel = new EldaVioScheduleModel(_model.ArchitectFees,
                                                            AgriculturalValuationPrefModel.GetAgrArchitectFeesDefaults(),
                                                            EldaVioScheduleType.ArchitectFees,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            // The handler is subscribed before the dialog is shown, so a close that happens while
            // RunAction is still running is still caught.
            EldaVioScheduleDialog.WindowClosedEvent += ArchitectFeesDialogComplete;
            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        public void PermitsClicked()
        {
            // This check is keyed on UsePermits, not IncludePermits.
            if (!UsePermits)
                return;

            var eldaVioModel = new EldaVioScheduleModel(_model.Permits,
                                                            AgriculturalValuationPrefModel.GetAgrPermitsDefaults(),
                                                            EldaVioScheduleType.Permits,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            EldaVioScheduleDialog.WindowClosedEvent += PermitsDialogComplete;
            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        public void OPClicked()
        {
            // This check is keyed on UseOverheadAndProfit, so IncludeOandP has no bearing on
            // whether the dialog opens.
            if (!UseOverheadAndProfit)
                return;

            var eldaVioModel = new EldaVioScheduleModel(_model.OverheadAndProfits,
                                                            AgriculturalValuationPrefModel.GetAgrOverheadAndProfitDefaults(),
                                                            EldaVioScheduleType.OverheadAndProfit,
                                                            false);
            var EldaVioScheduleDialog = new EldaVioSchedulePresenter(eldaVioModel);
            EldaVioScheduleDialog.WindowClosedEvent += OPDialogComplete;

            SysAction.RunAction(ShowEldaVioSchedule, EldaVioScheduleDialog);
        }

        /// <summary>
        /// Unlike the other two completion handlers this one is public, but it works the same way:
        /// a cancelled dialog leaves the previous overhead and profit schedules in place.
        /// </summary>
        public void OPDialogComplete([NotNull]EldaVioScheduleModel returnedModel)
        {
            if (returnedModel.DialogAccepted)
                _model.OverheadAndProfits = returnedModel.ValuationPricingSchedules;
        }

        private void PermitsDialogComplete([NotNull]EldaVioScheduleModel returnedModel)
        {
            if (returnedModel.DialogAccepted)
                _model.Permits = returnedModel.ValuationPricingSchedules;
        }

        private void ArchitectFeesDialogComplete([NotNull]EldaVioScheduleModel returnedModel)
        {
            // The returned schedule set is assigned over the stored one as a whole, not merged
            // entry by entry.
            if (returnedModel.DialogAccepted)
                _model.ArchitectFees = returnedModel.ValuationPricingSchedules;
        }

        #endregion
    }
}
