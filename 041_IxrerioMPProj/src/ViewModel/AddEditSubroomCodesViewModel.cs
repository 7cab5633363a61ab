/*
 * Runs the dialog for entering a subroom code: the constructor starts an asynchronous fetch of the
 * existing codes, and OK checks the typed text against them before closing. If OK is pressed
 * before the list arrives, IsBusy and a pending flag are set, and the fetch callback finishes the
 * OK step. Both OK and Cancel end through Close, which reports the outcome and the typed text.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data.Enums;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.ViewModel {
    /// <summary>
    /// Event args for exiting the Add Edit Subroom codes dialog
    /// </summary>
    public class AddEditSubroomCodeFinishEventArgs : ViewModelBaseEventArgs {

        //--------------------------------------
        public bool Accepted { get; set; }

        //--------------------------------------
        public string DisplaySubroomCode { get; set; }
    }

/// <summary>
/// View model for the Add Edit Subroom Codes dialog
/// </summary>
public class AddEditSubroomCodesViewModel : ViewModelBase<AddEditSubroomCodeFinishEventArgs> {
        /// <summary>
        /// The profile list whose existing entries are fetched and checked for duplicates.
        /// </summary>
        private const ProfileListType LIST_TYPE = ProfileListType.SubroomCode;

        //--------------------------------------
        private ObservableCollection<string> _existingSubrooms;

        //--------------------------------------
        private bool _okPendingGetList;
        private bool _isBusy;
        private readonly Ixrerio.Interface.ITables.Translator _translator;

        //--------------------------------------
        public AddEditSubroomCodesViewModel(IXm8State xm8State) {
            _translator = xm8State.Translator;
            OkCommand = new RelayCommand(OnOK);
            CancelCommand = new RelayCommand(OnCancel);
            ICoreState state = xm8State;
            // The callback stores the list; until it runs, _existingSubrooms is null and OK is
            // deferred.
            state.CoreTables.ProfileLists.GetItemsAsync(LIST_TYPE, OnGetSubroomListComplete);
        }

        public string UserText { get; set; }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        //--------------------------------------
        public bool IsBusy {
            get { return _isBusy; }
            private set {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        //--------------------------------------
        private void OnGetSubroomListComplete(ObservableCollection<string> subroomList) {
            _existingSubrooms = subroomList;

            // Finishes an OK that was pressed while the list was still loading.
            if (_okPendingGetList) {
                OkActionsWhenReady();
            }
        }

        //--------------------------------------
        private void OnCancel() {
            Close(false);
        }

        //--------------------------------------
        private void OnOK() {
            if (_existingSubrooms != null) {
                OkActionsWhenReady();
            }
            else {
                // OK is deferred rather than dropped; OnGetSubroomListComplete resumes it.
                IsBusy = true;
                _okPendingGetList = true;
            }
        }

        //--------------------------------------
        private void OkActionsWhenReady() {
            // Cleared first, so a blank entry or a duplicate warning also leaves the dialog no
            // longer busy but still open.
            IsBusy = false;
            if ((_existingSubrooms != null) && !string.IsNullOrWhiteSpace(UserText)) {
                // Typed text is in display form, so it is translated before comparing with the
                // stored codes.
                var realCode = _translator.SubroomDescFromDisplay(UserText);
                // Matching ignores case, so an existing "abc" rejects a translated "ABC" with a
                // warning.
                if (_existingSubrooms.Any(code => (string.Compare(code, realCode, StringComparison.InvariantCultureIgnoreCase) == 0))) {
                    SendWarning(RS.DIM_UI_CODE_EXISTS);
                }
                else {
                    Close(true);
                }
            }
        }

        //--------------------------------------
        private void Close(bool isAccepted) {
            // Reports the display text as typed, not the translated code; Cancel passes it too,
            // with Accepted false.
            FinishWithViewModel(new AddEditSubroomCodeFinishEventArgs {Accepted = isAccepted, DisplaySubroomCode = UserText});
        }
    }
}
