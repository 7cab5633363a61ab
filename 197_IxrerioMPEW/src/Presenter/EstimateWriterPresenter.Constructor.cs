// EstimateWriterPresenter's constructor and clean-up, which no part holds: written from its callers (136's
// EstimateWriterWPF passes the model and the tab to restore, 227's EstimateManager the model alone or with -1) and from
// what the class's own members expect of it: SetupAutoSave must run on the dispatcher thread "while constructor",
// _dispatcher/_isAvailable/_estimateDialogsInstance/_productivityStatistics and the commands must be set before use,
// the handlers EstDataChanged, InternetConnectionStatusChanged (ClearExternEvents unhooks it), OnRequiredCurrencyChange
// and Set/ClearStatusFromEstimateDialogs must be hooked, AutoUpdate (DoSave's mini-update test) made from the loaded
// estimate, and Dispose runs CleanUp, which raises CleanUpEvent.
using System;
using System.Windows.Threading;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter
    {
        public EstimateWriterPresenter([NotNull] EstimateWriterModel model, int activeTab = -1) : base(model)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            CurrentTab = activeTab;
            _isAvailable = model.State.IsAvailable;
            // The snapshot DoSave's mini-update compares with (AutoUpdateData: "build this object when the estimate is
            // loaded"); nothing else sets AutoUpdate.
            AutoUpdate = new Ixrerio.Busi.EstimateData.AutoUpdateData(model.EstData);

            _estimateDialogsInstance = EstimateDialogs.GetInstance(ProfileCode, ProjectCode);
            _estimateDialogsInstance.SetGlobalStatus += SetStatusFromEstimateDialogs;
            _estimateDialogsInstance.ClearGlobalStatus += ClearStatusFromEstimateDialogs;
            _estimateDialogsInstance.CurrencyChangeRequired += OnRequiredCurrencyChange;
            model.EstData.OnChangedPropertyModified += EstDataChanged;
            Core.Busi.InternetConnection.Current.StatusChanged += InternetConnectionStatusChanged;

            SetupLanguageAvailability();
            SetupTitle();
            SetupProductivityStatistics();
            SetupGeneralCommands();
            SetupCompleteTabCommands();
            SetupVisibilities();
            SetupSearchCriteriaCache();
            SetupAllowChanges();
            SetupAutoSave();

            CleanUp = () =>
            {
                if (_autoSaveTimer != null)
                {
                    _autoSaveTimer.Dispose();
                    _autoSaveTimer = null;
                }
                _estimateDialogsInstance.SetGlobalStatus -= SetStatusFromEstimateDialogs;
                _estimateDialogsInstance.ClearGlobalStatus -= ClearStatusFromEstimateDialogs;
                _estimateDialogsInstance.CurrencyChangeRequired -= OnRequiredCurrencyChange;
                _model.EstData.OnChangedPropertyModified -= EstDataChanged;
                ClearExternEvents();
                CleanUpEvent?.Invoke();
            };
        }
    }
}
