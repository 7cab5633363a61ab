/*
 * Binds the setup screen to SetupModel. It exposes model settings as change-notifying properties
 * and attaches commands to the work days, holidays and Gantt colors it returns. It also opens the
 * phase and company header pickers through callbacks the view registers. Loading is asynchronous:
 * the constructor and RefreshData call PopulateData with ModelUpdated as its callback, which hooks
 * holiday change handlers and clears IsBusy. Holiday edits re-run duplicate checks across custom
 * holidays and included system holidays. CleanUp must be called to unhook those handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.ProjMan.Model;
using Core.Sys;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class SetupPresenter : Presenter<SetupModel>, ICleanUpPresenter
    {
        #region Private Variables
        /// <summary>
        /// Profile codes allowed to modify company headers. This stays null until the first fetch
        /// and is then reused, so the lookup runs once per presenter.
        /// </summary>
        private HashSet<String> _profilesWithAvailable;
        /// <summary>
        /// Backing delegate for OpenPhaseSmartList. The view's subscriber opens the phase list
        /// window when invoked through RunAction.
        /// </summary>
        private Action<SchedulePhaseSLManagerPresenter> _openPhaseSmartList;
        /// <summary>
        /// Set by the view to display the company header list. It is invoked through RunAction with
        /// a ready view model.
        /// </summary>
        public Action<CompanyHeaderSLViewModel> ShowCompanyHeader;
        private bool _isBusy;
        private bool _canAddHoliday;
        #endregion

        public SetupPresenter([NotNull] SetupModel model) : base(model)
        {
            _canAddHoliday = true;
            ShowImportPhaseSmartList = new RelayCommand(OnShowImportPhaseSmartList);
            WorkDayEnabledChanged = new RelayCommand<WorkWeekDay>(OnWorkDayEnabledChanged);
            AddHoliday = new RelayCommand(OnAddHoliday);
            RemoveHoliday = new RelayCommand<HolidayModel>(OnRemoveHoliday);
            ResetGanttChartColorToDefault = new RelayCommand<GanttChartColor>(OnResetGanttChartColorToDefault);
            ShowCompanyHeaderWindow = new RelayCommand(OnShowCompanyHeaderWindow);
            // The load completes later in ModelUpdated, which is where holiday handlers and the
            // remove command get attached.
            _model.PopulateData(ModelUpdated);
        }

        public override void Initialized()
        {
            // An empty property name tells bindings that every property changed, so the view
            // re-reads them all.
            OnChange(string.Empty);
        }

        private void ModelUpdated()
        {
            // A custom holiday with no remove command has not been wired yet. Unsubscribing before
            // subscribing keeps a holiday from being hooked twice.
            foreach (HolidayModel holiday in _model.CustomHolidays)
            {
                if (holiday.RemoveHolidayCommand == null)
                {
                    holiday.RemoveHolidayCommand = RemoveHoliday;
                    holiday.PropertyChanged -= holiday_PropertyChanged;
                    holiday.PropertyChanged += holiday_PropertyChanged;
                }
            }
            // System holidays get no remove command, so they are re-hooked on every update. The -=
            // before += prevents duplicate subscriptions.
            foreach (HolidayModel holiday in _model.SystemHolidays)
            {
                holiday.PropertyChanged -= holiday_PropertyChanged;
                holiday.PropertyChanged += holiday_PropertyChanged;
            }
            IsBusy = false;
            OnChange(string.Empty);
        }

        [NotNull]
        public ICommand ShowImportPhaseSmartList { get; private set; }

        /// <summary>
        /// The explicit accessors store subscribers in _openPhaseSmartList, the delegate invoked
        /// when the phase list is requested.
        /// </summary>
        public event Action<SchedulePhaseSLManagerPresenter> OpenPhaseSmartList
        {
            add { _openPhaseSmartList += value; }
            remove { _openPhaseSmartList -= value; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool CanAddHoliday
        {
            [NotNull]
            get{
                // The getter computes its value and does not read _canAddHoliday. It is true only
                // when every custom holiday has a name, and also true for an empty list. An
                // unnamed holiday therefore blocks adding another until it is named.
                return _model.CustomHolidays != null && _model.CustomHolidays.All(x => !string.IsNullOrEmpty(x.Name));
            }
            [NotNull]
            set
            {
                if (_canAddHoliday != value)
                {
                    _canAddHoliday = value;
                    OnChange("CanAddHoliday");
                }
            }
        }

        public bool AutoPercentComplete
        {
            [NotNull]
            get { return _model.AutoPercentComplete; }
            [NotNull]
            set
            {
                _model.AutoPercentComplete = value;
                OnChange("AutoPercentComplete");
            }
        }

        public int NumPriorDays
        {
            [NotNull]
            get { return _model.NumPriorDays; }
            [NotNull]
            set
            {
                _model.NumPriorDays = value;
                OnChange("NumPriorDays");
            }
        }

        public string SelectedImportPhase
        {
            [NotNull]
            get { return _model.SelectedImportPhase; }
            [NotNull]
            set
            {
                _model.SelectedImportPhase = value;
                OnChange("SelectedImportPhase");
            }
        }

        public bool SuggestResources
        {
            [NotNull]
            get { return _model.SuggestResources; }
            [NotNull]
            set
            {
                _model.SuggestResources = value;
                OnChange("SuggestResources");
            }
        }

        public ObservableCollection<string> ImportPhases
        {
            [NotNull]
            get { return _model.ImportPhases; }
        }

        public ObservableCollection<WorkWeekDay> WorkWeekDays
        {
            [NotNull]
            get
            {
                // Each read attaches the command again to every day, so days replaced by a later
                // PopulateData also receive it.
                foreach (WorkWeekDay day in _model.WorkWeekDays)
                {
                    day.WorkWeekCommand = WorkDayEnabledChanged;
                }
                return _model.WorkWeekDays;
            }
        }

        [NotNull]
        public ICommand WorkDayEnabledChanged { get; private set; }

        [NotNull]
        public ICommand AddHoliday { get; private set; }

        [NotNull]
        public ICommand RemoveHoliday { get; private set; }

        [NotNull]
        public ICommand ResetGanttChartColorToDefault { get; private set; }

        public ObservableCollection<HolidayModel> AdditionalHolidays
        {
            [NotNull]
            get { return _model.CustomHolidays; }
        }

        public ObservableCollection<HolidayModel> SystemHolidays
        {
            [NotNull]
            get { return _model.SystemHolidays; }
        }

        public ObservableCollection<GanttChartColor> GanttChartColors
        {
            [NotNull]
            get
            {
                // As with WorkWeekDays, each read attaches the reset command to every color the
                // model currently holds.
                foreach (GanttChartColor color in _model.GanttChartColors)
                {
                    color.ResetGanttChartColorToDefaultCommand = ResetGanttChartColorToDefault;
                }
                return _model.GanttChartColors;
            }
        }
        
        public String CompanyHeader
        {
            [NotNull]
            get 
            {
                // An empty header code shows the shared "none" resource text instead.
                return _model.CompanyHeaderDoc.Code.Length > 0 ? _model.CompanyHeaderDoc.Code : Core.Data.Res.RS.SMARTFIELD_NONE_ITEM;   
            }
        }

        [NotNull]
        public ICommand ShowCompanyHeaderWindow { get; set; }

        [NotNull]
        public ICommand CompanyHeaderDialogClosed { get; set; }

        public void SaveData(Action<bool> onComplete)
        {
            // IsBusy stays true until the model's save callback runs. It is cleared before the
            // optional onComplete receives the result.
            IsBusy = true;
            _model.SaveData(result =>
            {
                IsBusy = false;
                if (onComplete != null)
                {
                    onComplete(result);
                }
                
            });
        }

        public void RefreshData()
        {
            IsBusy = true;
            _model.PopulateData(ModelUpdated);
        }

        private void OnShowImportPhaseSmartList()
        {
            // The picker is built from the current selection and the shared Xm8State. Its close
            // handler is attached before the view is asked to open it.
            var phaseSLModel = new SchedulePhaseSLManagerModel(_model.SelectedImportPhase, _model.Xm8State);
            var phaseSLPresenter = new SchedulePhaseSLManagerPresenter(phaseSLModel);
            phaseSLPresenter.WindowClosedEvent += SchedulePhaseSLManagerPresenterWindowClosedEvent;
            _openPhaseSmartList.RunAction(phaseSLPresenter);
        }

        private void SchedulePhaseSLManagerPresenterWindowClosedEvent([NotNull] SchedulePhaseSLManagerModel phaseSLModel)
        {
            // If the picker returns no PhaseDoc, the list and selection are left as they were.
            // Otherwise the list is rebuilt with NoneString first. A confirmed picker supplies the
            // new selection. A cancelled one keeps the old choice if it still exists, so a deleted
            // "Framing" falls back to NoneString.
            if (phaseSLModel.PhaseDoc != null)
            {
                // Captured before the list is cleared so the earlier choice can be restored below.
                string tempSelectedImportPhase = SelectedImportPhase;
                _model.ImportPhases.Clear();
                // ImportPhases returns _model.ImportPhases, so this adds to the collection that
                // was just cleared.
                ImportPhases.Add(Strings.NoneString);
                foreach (SimpleItemDoc phase in phaseSLModel.PhaseDoc)
                {
                    _model.ImportPhases.Add(phase.ItemName);
                }
                if(phaseSLModel.DialogResult)
                {
                    SelectedImportPhase = phaseSLModel.SelectedPhase;
                }else
                {
                    if(_model.ImportPhases.Contains(tempSelectedImportPhase))
                    {
                        SelectedImportPhase = tempSelectedImportPhase;
                    }else
                    {
                        SelectedImportPhase = Strings.NoneString;
                    }
                }                
            }
        }

        /// <summary>
        /// Disabling a day sets 0 hours and a default start time. Enabling it sets 8 hours starting
        /// at 8:00 on today's date. The method is static and changes only the day passed in.
        /// </summary>
        private static void OnWorkDayEnabledChanged([NotNull] WorkWeekDay workWeekDay)
        {
            if (workWeekDay != null)
            {
                if (workWeekDay.IsEnabled == false)
                {
                    workWeekDay.WorkingHours = 0;
                    workWeekDay.StartTime = new XWDateTime();
                }
                else
                {
                    workWeekDay.WorkingHours = 8;
                    workWeekDay.StartTime = new XWDateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                }
            }
        }

        private void OnAddHoliday()
        {
            // A new holiday starts as January 1 in month-and-day mode, with an ID supplied by the
            // model.
            var holidayDoc = new HolidayDoc
                                 {
                                     IsMonthAndDay = true,
                                     Day = 1, 
                                     Month = 1,
                                     DayPosition = DayPosition.First,
                                     DayType = DayType.Day,
                                     ID = _model.GetNextAvailalbeHolidayId()
                                 };
            var newHoliday = new HolidayModel(holidayDoc);
            newHoliday.RemoveHolidayCommand = RemoveHoliday;
            _model.CustomHolidays.Add(newHoliday);
            // Hooked by hand because ModelUpdated only wires holidays that exist when a load
            // finishes.
            newHoliday.PropertyChanged += holiday_PropertyChanged;
            OnChange("CanAddHoliday");
        }

        private void holiday_PropertyChanged([NotNull]object sender, [NotNull]System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A name change refreshes CanAddHoliday and then falls through to the conflict check.
            // HasValidationError and ValidationMessage are set by CheckForHolidayConflicts itself,
            // so changes to them return early instead of starting the check again. Any other
            // property goes straight to the check.
            switch (e.PropertyName)
            {
                case "Name":
                    OnChange("CanAddHoliday");
                    break;
                case "HasValidationError":
                case "ValidationMessage":
                    return;
            }
            CheckForHolidayConflicts();
        }

        private void CheckForHolidayConflicts()
        {
            ObservableCollection<HolidayModel> additionalHolidays = AdditionalHolidays;
            ObservableCollection<HolidayModel> sysHolidays = SystemHolidays;
            var viewedHolidays = new List<HolidayModel>();

            // viewedHolidays holds the member of each custom duplicate pair that stays valid. Take
            // A and B, both Jan 1. For A: neither is viewed, so A is cleared and B is flagged. For
            // B: A is viewed, so B is flagged again and A stays valid.
            foreach (HolidayModel holiday in additionalHolidays)
            {
                HolidayModel booHolidayModel = additionalHolidays.FirstOrDefault(x => x != holiday && IsHolidayDuplicate(holiday, x));
                if (booHolidayModel != null)
                {
                    if (!viewedHolidays.Contains(holiday) && !viewedHolidays.Contains(booHolidayModel))
                    {
                        viewedHolidays.Add(holiday);
                        holiday.HasValidationError = false;
                    }
                    else
                    {
                        holiday.HasValidationError = true;
                        holiday.ValidationMessage = RS.HOLIDAY_EXISTS(booHolidayModel.Name);
                    }
                    if (!viewedHolidays.Contains(booHolidayModel))
                    {
                        booHolidayModel.HasValidationError = true;
                        booHolidayModel.ValidationMessage = RS.HOLIDAY_EXISTS(holiday.Name);
                    }
                }
                else
                {
                    // Only custom holidays with no custom duplicate are compared against system
                    // holidays, and only against those that are included.
                    HolidayModel sysHolidayModel = sysHolidays.FirstOrDefault(sysHoliday => sysHoliday.IsIncluded && IsHolidayDuplicate(holiday, sysHoliday));
                    if (sysHolidayModel != null)
                    {
                        holiday.HasValidationError = true;
                        holiday.ValidationMessage = RS.HOLIDAY_EXISTS(sysHolidayModel.Name);
                    }
                    else
                    {
                        holiday.HasValidationError = false;
                    }
                }
            }
        }

        /// <summary>
        /// When both use month-and-day mode, the holidays match on day and month. Otherwise the
        /// positional fields decide. If only one of them is in month-and-day mode, they can still
        /// match when all four positional fields agree.
        /// </summary>
        private static bool IsHolidayDuplicate([NotNull] HolidayModel x, [NotNull] HolidayModel y)
        {
            if (x.IsMonthAndDayEnabled && y.IsMonthAndDayEnabled)
            {
                if (x.Day == y.Day && x.Month == y.Month)
                {
                    return true;
                }
            }
            else if (x.IsDayPositionEnabled == y.IsDayPositionEnabled
                          && x.DayPosition == y.DayPosition
                          && x.DayTypePosition == y.DayTypePosition
                          && x.MonthPosition == y.MonthPosition)
            {
                return true;
            }

            return false;
        }

        private void OnShowCompanyHeaderWindow()
        {
            // The first open fetches the profiles asynchronously and opens the list in its
            // callback. Later opens reuse the cached set.
            if (_profilesWithAvailable == null)
            {
                IsBusy = true;
                _model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.ModifyCompanyHeader, chProfiles =>
                    {
                        IsBusy = false;
                        _profilesWithAvailable = new HashSet<String>(chProfiles); 
                        OnShowCompanyHeader();
                    });
            }
            else
            {
                OnShowCompanyHeader();    
            }
        }

        private void OnShowCompanyHeader()
        {
            var viewModel = new CompanyHeaderSLViewModel(_model.Xm8State, _profilesWithAvailable, null);
            viewModel.IsDialog = true;
            viewModel.ViewModelFinished += CompanyHeaderFinished;
            ShowCompanyHeader.RunAction(viewModel);
        }

        private void CompanyHeaderFinished(object sender, SmartListFinishedEventArgs<CompanyHeaderPagedSlRow>e)
        {
            // Detaching lets a finished list neither call back again nor keep this presenter
            // referenced through the handler.
            var senderVM = sender as CompanyHeaderSLViewModel;
            if(senderVM != null)
            {
                senderVM.ViewModelFinished -= CompanyHeaderFinished;
            }

            // Choosing "none" replaces the header with a new CompanyHeaderDoc without contacting
            // the tables.
            if (e.WasNoneSelected)
            {
                _model.CompanyHeaderDoc = new CompanyHeaderDoc();
                OnChange("CompanyHeader");
            }
            else if(e.SelectedRows != null)
            {
                // Only the first selected row is used. The full header is fetched by profile code
                // and code, loaded from the returned bytes, then announced.
                var companyHeader = e.SelectedRows.First();

                IsBusy = true;
                _model.Xm8State.Xm8Tables.CompanyHeader.GetAsync(companyHeader.ProfileCode, companyHeader.Code, docBytes => 
                    {
                        IsBusy = false;
                        var doc = new CompanyHeaderDoc(); 
                        doc.Load(docBytes, true); 
                        _model.CompanyHeaderDoc = doc; 
                        OnChange("CompanyHeader"); 
                    });
            }

        }

        private void OnRemoveHoliday([NotNull] HolidayModel holiday)
        {
            // Conflicts are re-checked so the holiday that had been paired with the removed one
            // gets its flag re-evaluated.
            _model.CustomHolidays.Remove(holiday);
            CheckForHolidayConflicts();
            OnChange("CanAddHoliday");
        }

        public void OnResetGanttChartColorToDefault([NotNull] GanttChartColor ganttColor)
        {
            // Only the color value is changed. The view sees it through GanttChartColor's own
            // notifications, if it raises any.
            ganttColor.Color = ganttColor.DefaultColor;
        }

        /// <summary>
        /// Unhooks holiday_PropertyChanged from every holiday currently in either list. Holidays
        /// removed earlier through OnRemoveHoliday keep their subscription.
        /// </summary>
        public void CleanUp()
        {
            // Detach from handler to all children.
            foreach (var customHoliday in _model.CustomHolidays) 
            {
                customHoliday.PropertyChanged -= holiday_PropertyChanged; 
            }
            foreach (var sysHoliday in _model.SystemHolidays) 
            {
                sysHoliday.PropertyChanged -= holiday_PropertyChanged; 
            }
        }
    }
}
