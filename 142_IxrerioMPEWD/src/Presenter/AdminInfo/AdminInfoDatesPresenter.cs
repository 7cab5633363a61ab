/*
 * Presents the dates and onsite-answer section of an estimate's admin info to a bound view,
 * passing property reads and writes through to an AdminInfoDatesModel and raising change
 * notifications. The no-inspection checkbox and the four Yes/No/Unanswered answers are each
 * written both to the model and to the estimate's Adm document. Each marks the estimate changed
 * when the value differs, then reruns the model's required-input check. Every setter method has
 * its own re-entry flag, because choosing anything but Yes for onsite inspection cascades into the
 * other three answers. A RefreshDates message on the estimate's messenger triggers ReloadData, and
 * CleanUpPresenter must be called to unregister that handler.
 */
using System;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class AdminInfoDatesPresenter :
        Presenter<AdminInfoDatesModel>, IInspectionPresenter
    {
        #region members

        /// <summary>
        /// Kept so CleanUpPresenter can unregister from the same messenger instance the constructor
        /// registered with.
        /// </summary>
        private GalaSoft.MvvmLight.Messaging.Messenger _messenger;

        /// <summary>
        /// Supplied by the view and copied into the model by Initialized, so assigning it after
        /// Initialized has run does not reach the model.
        /// </summary>
        public Action<string> ShowWarning;

        bool _isReadOnly;

        #endregion


        #region constructors

        public AdminInfoDatesPresenter(AdminInfoDatesModel model)
            : base(model)
        {
            this._model = model;
            // The messenger is looked up by the model's EdPl.ED, so presenters working on the same
            // estimate receive the same messages.
            _messenger = Ixrerio.Busi.EstimateData.EstimateMessenger.GetMessenger(_model.EdPl.ED);
            // Registered with this presenter as recipient; every RefreshDates message reruns
            // ReloadData, which reinitializes the model and refreshes all bindings.
            _messenger.Register<Ixrerio.MP.EWD.Model.Messages.RefreshDates>(this, (message) =>
            {
                ReloadData();
            });
        }

        #endregion


        #region methods


        public override void Initialized()
        {
            _model.ShowWarningModel = ShowWarning;	// Do it before the initialization because it is used to set initial UI state.
            _model.Initialized();
        }

        #endregion

        #region properties

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            internal set
            {
                _isReadOnly = value;
                OnChange("IsReadOnly");
            }
        }

        public string TimeZone
        {
            get { return _model.TimeZone; }
            set
            {
                _model.TimeZone = value;
                OnChange("TimeZone");
                // DatesHeader is built from TimeZone, so its binding has to be notified too or the
                // header keeps showing the old zone.
                OnChange(() => DatesHeader);
            }
        }

        public string DatesHeader
        {
            get { return RS.DATES_PARENTHESES(TimeZone); }
        }

        /// <summary>
        /// Re-entry guard: while the setter below is running, a nested set of InspectionChecked
        /// returns at once instead of looping over the dates again.
        /// </summary>
        bool inspectionCheckedChanging;
        public bool InspectionChecked
        {
            get { return _model.NoInspectionChecked; }
            set
            {
                if (inspectionCheckedChanging)
                {
                    return;
                }
                inspectionCheckedChanging = true;
                bool val = value;
                _model.NoInspectionChecked = val;

                AdmDoc adm = _model.EstimateData.Adm;
                adm.InspectionNotPerformed = val;
                if (val)    // If "No Inspection" was checked then make "Is onsite inspection" = "No".
                {
                    SetOnsiteInspection(AdminInfoDatesModel.RBChoicesState.No);
                }

                // Enable/disable and set/blank out the .Net inspection date and time fields.
                _model.EstimateData.Changed = true;
                // Only inspection items are touched, and none when the model is read-only.
                // Checking No Inspection blanks each date and time to XWDateTime.MinValue and
                // disables the date. Unchecking restores both from adm.DateInspected and enables
                // it. Each change is saved through the model.
                foreach (DateTimeItem item in DateTimeCollection)
                {
                    if (!item.IsInspection)
                    {
                        continue;
                    }

                    // In read-only mode the item keeps its values and its enabled state, and no
                    // per-item notification is raised.
                    if (_model.ReadOnly)
                    {
                        continue;
                    }
                    if (val)
                    {
                        item.SelectedDate = XWDateTime.MinValue;
                        item.TimeSelection = XWDateTime.MinValue;
                        _model.SaveDate(item);
                    }
                    else
                    {
                        // Date and time are both restored from the single DateInspected value, so
                        // the previously stored time comes back along with the date.
                        item.SelectedDate = adm.DateInspected;
                        item.TimeSelection = adm.DateInspected;
                        _model.SaveDate(item);
                    }

                    item.DateEnabled = !val;
                    _model.EnableDisableTimeCtrl(item);

                    OnChange("DateTimeCollection");
                }
                _model.NoInspectionChecked = value;
                OnChange("InspectionChecked");
                OnChange("OnsiteEnabled");
                _model.CheckReqInput();
                // An empty property name tells the binding engine that every property may have
                // changed, so the whole view re-reads its values.
                OnChange("");

                inspectionCheckedChanging = false;
            }
        }

        bool onsiteInspectionChanging;
        /// <summary>
        /// The changed flag is taken before the model is overwritten, so Changed is set only on a
        /// real change. Unanswered clears the Adm value through SetOnsiteEmpty; otherwise IsOnsite
        /// becomes state == Yes. Choosing No sets the three dependent answers to No, and Unanswered
        /// clears them; Yes leaves them as they were.
        /// </summary>
        public void SetOnsiteInspection(AdminInfoDatesModel.RBChoicesState state)
        {
            if (onsiteInspectionChanging)
            {
                return;
            }
            onsiteInspectionChanging = true;
            bool changed = _model.OnsiteInspection != state;

            _model.OnsiteInspection = state;

            if (state == AdminInfoDatesModel.RBChoicesState.Unanswered)
            {
                _model.EstimateData.Adm.SetOnsiteEmpty();
            }
            else
            {
                _model.EstimateData.Adm.IsOnsite = state == AdminInfoDatesModel.RBChoicesState.Yes;
            }
            if (changed)
            {
                _model.EstimateData.Changed = true;
            }
            OnChange("OnsiteInspectionYesChecked");
            OnChange("OnsiteInspectionNoChecked");
            // Setting the dependents from here is why each of those methods carries its own guard
            // flag and refreshes only its own bindings.
            if (state != AdminInfoDatesModel.RBChoicesState.Yes)
            {
                SetPrintedOnsite(state);
                SetOnsitePayment(state);
                SetEstimatedOnsite(state);
            }
            _model.CheckReqInput();
            OnChange("");

            onsiteInspectionChanging = false;
        }

        public bool OnsiteInspectionYesChecked
        {
            get { return _model.OnsiteInspectionYesChecked; }
        }

        public bool OnsiteInspectionNoChecked
        {
            get { return _model.OnsiteInspectionNoChecked; }
        }

        bool estimatedOnsiteChanging;
        /// <summary>
        /// Same pattern as SetOnsiteInspection without the cascade: Unanswered calls
        /// SetEstimatedOnsiteEmpty, otherwise Adm.EstimatedOnsite = (state == Yes). Only this
        /// answer's bindings and its required marker are notified.
        /// </summary>
        public void SetEstimatedOnsite(AdminInfoDatesModel.RBChoicesState state)
        {
            if (estimatedOnsiteChanging)
            {
                return;
            }
            estimatedOnsiteChanging = true;
            bool changed = _model.EstimatedOnsite != state;

            _model.EstimatedOnsite = state;

            if (state == AdminInfoDatesModel.RBChoicesState.Unanswered)
            {
                _model.EstimateData.Adm.SetEstimatedOnsiteEmpty();
            }
            else
            {
                _model.EstimateData.Adm.EstimatedOnsite = state == AdminInfoDatesModel.RBChoicesState.Yes;
            }
            if (changed)
            {
                _model.EstimateData.Changed = true;
            }
            OnChange("EstimatedOnsiteYesChecked");
            OnChange("EstimatedOnsiteNoChecked");
            _model.CheckReqInput();
            OnChange("EstimatedOnsiteRequiredVisible");

            estimatedOnsiteChanging = false;
        }

        public bool EstimatedOnsiteYesChecked
        {
            get { return _model.EstimatedOnsiteYesChecked; }
        }

        public bool EstimatedOnsiteNoChecked
        {
            get { return _model.EstimatedOnsiteNoChecked; }
        }

        bool printedOnsiteChanging;
        /// <summary>
        /// Same pattern for the printed-onsite answer, writing Adm.IsPrintedOnsite or clearing it
        /// through SetPrintOnsiteEmpty.
        /// </summary>
        public void SetPrintedOnsite(AdminInfoDatesModel.RBChoicesState state)
        {
            if (printedOnsiteChanging)
            {
                return;
            }
            printedOnsiteChanging = true;
            bool changed = _model.PrintedOnsite != state;

            _model.PrintedOnsite = state;

            if (state == AdminInfoDatesModel.RBChoicesState.Unanswered)
            {
                _model.EstimateData.Adm.SetPrintOnsiteEmpty();
            }
            else
            {
                _model.EstimateData.Adm.IsPrintedOnsite = state == AdminInfoDatesModel.RBChoicesState.Yes;
            }
            if (changed)
            {
                _model.EstimateData.Changed = true;
            }
            OnChange("PrintedOnsiteYesChecked");
            OnChange("PrintedOnsiteNoChecked");
            _model.CheckReqInput();
            OnChange("PrintedOnsiteRequiredVisible");

            printedOnsiteChanging = false;
        }

        public bool PrintedOnsiteYesChecked
        {
            get { return _model.PrintedOnsiteYesChecked; }
        }

        public bool PrintedOnsiteNoChecked
        {
            get { return _model.PrintedOnsiteNoChecked; }
        }

        bool onsitePaymentChanging;
        /// <summary>
        /// Same pattern for the onsite-payment answer, writing Adm.IsOnsitePayment or clearing it
        /// through SetOnsitePaymentEmpty.
        /// </summary>
        public void SetOnsitePayment(AdminInfoDatesModel.RBChoicesState state)
        {
            if (onsitePaymentChanging)
            {
                return;
            }
            onsitePaymentChanging = true;
            bool changed = _model.OnsitePayment != state;

            _model.OnsitePayment = state;

            if (state == AdminInfoDatesModel.RBChoicesState.Unanswered)
            {
                _model.EstimateData.Adm.SetOnsitePaymentEmpty();
            }
            else
            {
                _model.EstimateData.Adm.IsOnsitePayment = state == AdminInfoDatesModel.RBChoicesState.Yes;
            }
            if (changed)
            {
                _model.EstimateData.Changed = true;
            }
            OnChange("OnsitePaymentYesChecked");
            OnChange("OnsitePaymentNoChecked");
            _model.CheckReqInput();
            OnChange("OnsitePaymentRequiredVisible");

            onsitePaymentChanging = false;
        }

        public bool OnsitePaymentYesChecked
        {
            get { return _model.OnsitePaymentYesChecked; }
        }

        public bool OnsitePaymentNoChecked
        {
            get { return _model.OnsitePaymentNoChecked; }
        }

        /// <summary>
        /// Each of the four required-marker setters also calls the static
        /// ProjMasterInspectDataNew.NotifyInspectionOfViolationChange, so the inspection violation
        /// state is refreshed whenever a marker is shown or hidden.
        /// </summary>
        public bool OnsiteInspectionRequiredVisible
        {
            get { return _model.OnsiteInspectionRequiredVisible; }
            set
            {
                _model.OnsiteInspectionRequiredVisible = value;
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
        }

        public bool EstimatedOnsiteRequiredVisible
        {
            get { return _model.EstimatedOnsiteRequiredVisible; }
            set
            {
                _model.EstimatedOnsiteRequiredVisible = value;
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
        }

        public bool PrintedOnsiteRequiredVisible
        {
            get { return _model.PrintedOnsiteRequiredVisible; }
            set
            {
                _model.PrintedOnsiteRequiredVisible = value;
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
        }

        public bool OnsitePaymentRequiredVisible
        {
            get { return _model.OnsitePaymentRequiredVisible; }
            set
            {
                _model.OnsitePaymentRequiredVisible = value;
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
        }

        public string OnsiteInspectionRequiredText
        {
            get { return _model.OnsiteInspectionRequiredText; }
        }

        public string EstimatedOnsiteRequiredText
        {
            get { return _model.EstimatedOnsiteRequiredText; }
        }

        public string PrintedOnsiteRequiredText
        {
            get { return _model.PrintedOnsiteRequiredText; }
        }

        public string OnsitePaymentRequiredText
        {
            get { return _model.OnsitePaymentRequiredText; }
        }

        public bool OnsiteVisible
        {
            get { return _model.OnsiteVisible; }
            set
            {
                _model.OnsiteVisible = value;
                OnChange("OnsiteVisible");
            }
        }

        public bool EstimatedOnsiteVisible
        {
            // True only when both the whole onsite section and the estimated-onsite question are
            // visible. For example, OnsiteVisible false hides it whatever EstimatedOnsiteVisible
            // says.
            get { return _model.OnsiteVisible && _model.EstimatedOnsiteVisible; }
        }

        public bool OnsiteEnabled { get { return _model.OnsiteEnabled; } }

        public System.Collections.ObjectModel.ObservableCollection<DateTimeItem> DateTimeCollection
        {
            get { return _model.DateTimeCollection; }
            set
            {
                _model.DateTimeCollection = value;
                OnChange("DateTimeCollection");
            }
        }

        public string InspectionCheckedLabel
        {
            get { return _model.InspectionCheckedLabel; }
            set
            {
                _model.InspectionCheckedLabel = value;
                OnChange("InspectionCheckedLabel");
            }
        }

        public bool InspectionVisible
        {
            get { return _model.InspectionVisible; }
            set
            {
                _model.InspectionVisible = value;
                OnChange("InspectionVisible");
            }
        }

        #endregion


        #region public overrides


        /// <summary>
        /// Assigns through the TimeZone property rather than the model, so TimeZone and DatesHeader
        /// notifications fire.
        /// </summary>
        public void RefreshTimeZone()
        {
            this.TimeZone = _model.EstimateData.GetZipStandardTimeDesc();
        }

        /// <summary>
        /// Runs only when GetZipGmtOffset succeeds. It stores the offset text in Info.GMTOffset,
        /// converts it to a TimeSpan for Adm.ZipUTCDiff, and then copies Adm.DateEntered into the
        /// DateEntered row's date and time. On failure nothing is changed.
        /// </summary>
        public void RefreshDateEntered()
        {
            string archGmt;
            bool IsChargeTaxes;
            TimeSpan newTimeSpan = new TimeSpan();
            if (_model.EstimateData.GetZipGmtOffset(out archGmt, out IsChargeTaxes))
            {
                _model.EstimateData.Info.GMTOffset = archGmt;
                EstData.GetTimeSpan(archGmt, out newTimeSpan);
                _model.EstimateData.Adm.ZipUTCDiff = newTimeSpan;
                XWDateTime dateEntered = _model.EstimateData.Adm.DateEntered;
                // The collection may have no DateEntered row; then the Adm values are still
                // updated but no row is changed.
                var item = _model.DateTimeCollection.FirstOrDefault(x => x.AssociatedDateType == DateType.DateEntered);
                if (item != null)
                {
                    item.SelectedDate = dateEntered;
                    item.TimeSelection = dateEntered;
                }
            }
        }

        /// <summary>
        /// Writes nothing and always returns true; the setters above already write each change into
        /// the estimate's Adm document as it is made.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// Reinitializes the model from the estimate, rechecks required input, then notifies every
        /// binding; always returns true.
        /// </summary>
        public bool ReloadData()
        {
            _model.Initialized();

            _model.CheckReqInput();

            OnChange("");

            return true;
        }

        /// <summary>
        /// Must be called when the presenter is discarded, or the messenger keeps a registration
        /// for this presenter and goes on calling ReloadData.
        /// </summary>
        public void CleanUpPresenter()
        {
            _messenger.Unregister<Ixrerio.MP.EWD.Model.Messages.RefreshDates>(this);
        }

        #endregion
    }
}
