/*
 * Holds the state for a backup dialog that sends data to a directory or retrieves data from one.
 * The constructor starts an asynchronous load of profile names, sets which directions are offered,
 * and wires three commands to caller-supplied actions. The retrieve/send choice drives every
 * direction-dependent label, and a refresh of all bindings whenever it changes keeps them in sync.
 * The action command refuses to proceed without a directory, and only cancel and a successful
 * action set Result.
 */
using System;
using System.Text;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public class DataTransferBackupViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        [NotNull] 
        private IXm8State _xm8State;
        public ICommand ActionCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand ScheduleCommand { get; private set; }

        /// <summary>
        /// Callbacks assigned by the owner; each is run through SysAction.RunAction when the
        /// matching command fires.
        /// </summary>
        public Action CancelAction;
        public Action OkAction;
        public Action ScheduleAction;

        private string _profiles;
        private bool _retrieveChecked;
        private bool _askChecked;
        private bool _retrieveVisible;
        private bool _sendVisible;
        private string _directory;


        /// <summary>
        /// InitializeVisibility sets RetrieveChecked and so raises a change notification before the
        /// commands exist. The profile callback may run later, updating Profiles after
        /// construction.
        /// </summary>
        public DataTransferBackupViewModel(IXm8State xm8State)
        {
            _xm8State = xm8State;
            
            InitializeProfiles();
            InitializeVisibility();
            CancelCommand = new RelayCommand(OnCancel);
            ActionCommand = new RelayCommand(OnAction);
            ScheduleCommand = new RelayCommand(OnSchedule);
        }


        #region Properties

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _xm8State; }
        }

        public Core.MP.Model.Result Result { get; set; }

        #endregion

        #region Properties bound to View

        public string Profiles
        {
            get{ return _profiles;}
            set { _profiles = value; OnChange("Profiles"); }
        }

        public bool RetrieveChecked
        {
            get{ return _retrieveChecked;}
            // An empty property name tells bindings that every property changed, which refreshes
            // AskVisible and the From, To, action and button labels that depend on this flag.
            set { _retrieveChecked = value; OnChange(string.Empty); }
        }
        /// <summary>
        /// Visible only in retrieve mode; it reads the field directly, so it relies on the
        /// RetrieveChecked setter's refresh to update.
        /// </summary>
        public bool AskVisible
        {
            get { return _retrieveChecked; }
        }

        public bool AskChecked
        {
            get { return _askChecked; }
            set { _askChecked = value; OnChange("AskChecked"); }
        }

        public bool RetrieveVisible
        {
            get { return _retrieveVisible; }
            set { _retrieveVisible = value; OnChange("RetrieveVisible"); }
        }

        public bool SendVisible
        {
            get { return _sendVisible; }
            set { _sendVisible = value; OnChange("SendVisible");}
        }

        public string Directory
        {
            get { return _directory; }
            // Strips every double quote, so a pasted path like "C:\Data" in quotes becomes
            // C:\Data. Null or empty values are stored unchanged.
            set { _directory = value; if (!String.IsNullOrEmpty(_directory)) { _directory = _directory.Replace("\"", ""); } OnChange("Directory"); }
        }

        #endregion

        #region Labels bound to View
        
        public string ActionLabel
        {
            get { return RS.XC_UI_ACT_ACTION; }
        }

        public string RetrieveLabel
        {
            get{ return RS.GLOBAL_RETRIEVE;}
        }

        public string DuplicateLabel
        {
            get { return RS.ASK_ON_DUPLICATE; }
        }

        public string SendLabel
        {
            get { return RS.SEND; }
        }

        public string RetrieveDataLabel
        {
            // For example, in retrieve mode this joins the retrieve text and the final-action text
            // with a single space.
            get { return ((RetrieveChecked ? RS.GLOBAL_RETRIEVE : RS.GLOBAL_SEND) + " " + RS.GLOBAL_ACTION_FINAL); }
        }

        public string FromLabel
        {
            // From and To swap with the direction, so each label names the correct side of the
            // transfer.
            get { return RetrieveChecked ? RS.GLOBAL_FROM : RS.GLOBAL_TO; }
        }

        public string ToLabel
        {
            get { return RetrieveChecked ? RS.GLOBAL_TO : RS.GLOBAL_FROM; }
        }

        public string ActionButtonLabel
        {
            get { return RetrieveChecked ? RS.GLOBAL_RETRIEVE: RS.GLOBAL_SEND; }
        }

        public string CancelButtonLabel
        {
            get { return RS.CANCEL; }
        }

        public string RunScheduledBackupLabel
        {
            get { return RS.SCHEDULE_DATA_TRANSFER_BACKUP; }
        }

        #endregion

        private void InitializeProfiles()
        {
            // Profiles are loaded asynchronously, so Profiles is empty until the callback runs;
            // only Jalterel profiles are listed, sorted, and joined with ", ".
            _xm8State.CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.All, true, false,
                recs =>
                {
                    var codes = new SysSortedList<string>();
                    foreach (var rec in recs)
                    {
                        var application = rec.Profile.Application;
                        if (application == ApplicationEnum.Jalterel)
                        {
                            codes.Add(ProfileUtils.GetProfileName(rec.Profile.Code, _xm8State.CoreTables));
                        }
                    }
                    // Joins names with ", " and no separator before the first, for example A and B
                    // give "A, B"; with no matching profiles Profiles becomes empty.
                    var sb = new StringBuilder();
                    foreach (var code in codes)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(code);
                    }
                    Profiles = sb.ToString();
                });
        }

        /// <summary>Initializes the visibility.</summary>
        private void InitializeVisibility()
        {
            // Both directions start visible, and each is cleared if the backup/restore feature is
            // unavailable.
            SendVisible = RetrieveVisible = true;

            if (!_xm8State.IsAvailable(AvailableEnum.DataTransferBackupRestore))
            {
                SendVisible = false;
            }

            if (!_xm8State.IsAvailable(AvailableEnum.DataTransferBackupRestore))
            {
                RetrieveVisible = false;
            }

            // Defaults to retrieve mode when retrieve is offered, otherwise to send mode.
            RetrieveChecked = RetrieveVisible;
        }

        private void OnCancel()
        {
            // Result is set before the callback runs so that the owner can read it inside
            // CancelAction.
            Result = Core.MP.Model.Result.Cancel;
            SysAction.RunAction(CancelAction);
        }

        private void OnAction()
        {
            // An empty directory shows a warning and returns early, leaving Result untouched and
            // OkAction not run.
            if (String.IsNullOrEmpty(Directory))
            {
                SendWarning(RS.GLOBAL_SPECIFY_VALID_DIRECTORY);
                return;
            }

            Result = Core.MP.Model.Result.OK;
            SysAction.RunAction(OkAction);
        }

        /// <summary>
        /// Scheduling runs its action without setting Result.
        /// </summary>
        private void OnSchedule()
        {
            SysAction.RunAction(ScheduleAction);
        }
    }
}
