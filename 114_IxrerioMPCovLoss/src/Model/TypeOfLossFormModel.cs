/*
 * Backs a dialog for adding, duplicating or editing a type-of-loss code and description. The
 * constructor stores the original values, decides insert mode, builds the OK and Cancel buttons
 * and fills the title and fields through the state's translator. OK runs ValidateLossType, which
 * may wait on an asynchronous existence check, and then ValidateDesc; the first error found goes
 * to ShowWarningMessage, otherwise the dialog closes as accepted. Property setters raise
 * OnPropertyChanged, and NewCode and NewDesc translate the edited display texts back into stored
 * values.
 */
using System;
using System.Windows.Controls;
using Core.Data;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    public class TypeOfLossFormModel : IModel
    {
        /// <summary>
        /// Raised when validation rejects the type field; TbDescFocus is raised when the
        /// description field is rejected.
        /// </summary>
        public event VoidDelegate TbTypeFocus;
        public event VoidDelegate TbDescFocus;
        /// <summary>
        /// Raised by Close after DialogAccepted is set, on both OK and Cancel.
        /// </summary>
        internal event VoidDelegate CloseEvent;
        /// <summary>
        /// Receives the property name from every setter through OnChange.
        /// </summary>
        internal event Action<string> OnPropertyChanged;

        /// <summary>
        /// Receives the validation error text when OK is rejected; in that case Close is not called
        /// and the dialog stays open.
        /// </summary>
        public Action<string> ShowWarningMessage;
        internal ButtonListModel ButtonList { get; set; }
        public TypeOfLossFormModel(IProfileData tolList, string origRealCode, string origRealDesc, bool estOnly, bool dup, bool readOnly, bool estOnlyCheckbox, IXm8State xm8State)
        {
            _tolList = tolList;
            _origRealCode = origRealCode;
            _origRealDesc = origRealDesc;
            _estimateOnly = estOnly;
            _duplicate = dup;
            _readOnly = readOnly;
            _estimateOnlyCheckbox = estOnlyCheckbox;
            _xm8State = xm8State;
            // Insert mode applies when duplicating or when there is no original code; for example,
            // dup false with origRealCode "" gives insert mode. origRealCode must not be null,
            // because its Length is read.
            _insertMode = _duplicate || _origRealCode.Length == 0;

            // set up the ok, cancel buttons
            SetupButtons();

            // These defaults are set before Init so that Init can turn the fields off for
            // read-only mode and can replace the label when TypeOfEst is available.
            TbDescEnabled = true;
            TbTypeEnabled = true;
            LblTypeText = RS.SYSINFO_TYPE_OF_LOSS_LBL;
            DialogAccepted = false;

            Init();
        }

        private void Init()
        {
            // Display form of the original code; it fills the type field and is appended to the
            // title when editing.
            string typeDispCode = _xm8State.Translator.TOLCodeToDisplay(_origRealCode, _origRealDesc);

            // calculate the window title
            string windowTitle;
            // Example: editing with TypeOfEst available gives SYSINFO_EDIT, TYPE_OF_EST_INFO,
            // SYSINFO_FOR and the display code joined by spaces; adding leaves out the "for" part
            // and the code.
            if (_insertMode)
            {
                windowTitle = RS.SYSINFO_ADD;
                if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TypeOfEst))
                    windowTitle += " " + RS.SYSINFO_TYPE_OF_EST_INFO;
                else
                    windowTitle += " " + RS.SYSINFO_TYPE_OF_LOSS_INFO;
            }
            else
            {
                windowTitle = RS.SYSINFO_EDIT;
                if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TypeOfEst))
                    windowTitle += " " + RS.SYSINFO_TYPE_OF_EST_INFO + " " + RS.SYSINFO_FOR + " " + typeDispCode;
                else
                    windowTitle += " " + RS.SYSINFO_TYPE_OF_LOSS_INFO + " " + RS.SYSINFO_FOR + " " + typeDispCode;                
            }                
            WindowTitle = windowTitle;

            TbTypeText = typeDispCode;

            TbDescText = _xm8State.Translator.TOLDescToDisplay(_origRealCode, _origRealDesc);

            CbSaveToEstOnlyChecked = _estimateOnly;

            if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TypeOfEst))
                LblTypeText = RS.SYSINFO_TYPE_OF_EST_LBL;

            // Read-only mode disables both fields and OK, but Cancel stays enabled.
            if (_readOnly)
            {
                TbTypeEnabled = false;
                TbDescEnabled = false;
                _okButton.IsEnabled = false;
            }

            CbSaveToEstOnlyVisible = _estimateOnlyCheckbox;
            
        }

        private void SetupButtons()
        {
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            _okButton = new ButtonController(true, Core.Data.Res.RS.OK, OnOK) { IsDefault = true };
            _cancelButton = new ButtonController(true, Core.Data.Res.RS.CANCEL, OnCancel) { IsCancel = true };

            ButtonList.ButtonList.Add(_okButton);
            ButtonList.ButtonList.Add(_cancelButton);
        }

        /// <summary>
        /// ValidateDesc runs only when the type passed, so at most one message is shown and a type
        /// error takes precedence. Close(true) is reached only when neither check produced an
        /// error. The callback may run later, after the asynchronous existence check.
        /// </summary>
        private void OnOK()
        {
            ValidateLossType((bool wasValid, string typeErrorMsg) =>
                {
                    string descErrorMsg = string.Empty;
                    if (!wasValid || !ValidateDesc(out descErrorMsg))
                    {
                        if (!string.IsNullOrEmpty(typeErrorMsg))
                        {
                            SysAction.RunAction(ShowWarningMessage, typeErrorMsg);
                            return;
                        }

                        if (!string.IsNullOrEmpty(descErrorMsg))
                        {
                            SysAction.RunAction(ShowWarningMessage, descErrorMsg);
                            return;
                        }
                    }

                    Close(true);
                });
                        
        }

        private void OnCancel()
        {
            Close(false);
        }

        public string WindowTitle
        {
            get { return _windowTitle; }
            
            set
            {
                _windowTitle = value;
                OnChange("WindowTitle");
            }
        }

        public string TbTypeText
        {
            get { return _tbTypeText; }
            
            set
            {
                _tbTypeText = value;
                OnChange("TbTypeText");            
            }
        }

        public string TbDescText
        {
            get { return _tbDescText; }
            
            set
            {
                _tbDescText = value;
                OnChange("TbDescText");
            }
        }

        public bool CbSaveToEstOnlyChecked
        {
            get { return _cbSaveToEstOnlyChecked; }
            
            set
            {
                _cbSaveToEstOnlyChecked = value;
                OnChange("CbSaveToEstOnlyChecked");                
            }
        }

        public bool CbSaveToEstOnlyVisible
        {
            get { return _cbSaveToEstOnlyVisible; }
            
            set
            {
                _cbSaveToEstOnlyVisible = value;
                OnChange("CbSaveToEstOnlyVisible");
            }
        }

        public string LblTypeText
        {
            get { return _lblTypeText; }
            
            set
            {
                _lblTypeText = value;
                OnChange("LblTypeText");
            }
        }

        public bool TbTypeEnabled
        {
            get { return _tbTypeEnabled; }
            
            set
            {
                _tbTypeEnabled = value;
                OnChange("TbTypeEnabled");
            }
        }

        public bool TbDescEnabled
        {
            get { return _tbDescEnabled; }
            
            set
            {
                _tbDescEnabled = value;
                OnChange("TbDescEnabled");
            }
        }
        
        /// <summary>
        /// Setters raise this even when the value is unchanged, while direct field writes, such as
        /// the trimming in ValidateLossType and ValidateDesc, raise nothing.
        /// </summary>
        private void OnChange(string propName)
        {
            SysAction.RunAction(OnPropertyChanged, propName);
        }
        
        private void Close(bool dialogAccepted)
        {
            DialogAccepted = dialogAccepted;
            CloseEvent?.Invoke();
        }
        
        /// <summary>
        /// Compares the translated NewCode and NewDesc with the originals rather than the display
        /// texts; a change to either counts as changed.
        /// </summary>
        private bool IsChangedFromOrig()
        {
            if ((_origRealCode == NewCode) && (_origRealDesc == NewDesc))
                return false;
            
            return true;
        }
        /// <summary>
        /// True only after OK has passed validation; the constructor sets it to false, and Cancel
        /// keeps it false.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Computed from the current display texts on each read, so it reflects any trimming done
        /// during validation.
        /// </summary>
        public string NewCode
        {
            get 
            {
                string dispCode = _tbTypeText;
                string dispDesc = _tbDescText;
                string newCode = _xm8State.Translator.TOLCodeFromDisplay(dispCode, dispDesc);

                return newCode;
            }
        }

        /// <summary>
        /// Translates the description using NewCode rather than the original code.
        /// </summary>
        public string NewDesc
        {
            get 
            {
                string dispCode = _tbDescText;
                string newDesc = _xm8State.Translator.TOLDescFromDisplay(NewCode, dispCode);

                return newDesc;
            }
        }

        public bool EstimateOnly { get { return _cbSaveToEstOnlyChecked; } }
    
        /// <summary>
        /// Reports through the callback: false with a message if the trimmed type is empty or its
        /// translated code already exists, and true otherwise. The lookup runs only in insert mode
        /// or when the translated code differs from the original, so an edit that changes only the
        /// description skips it.
        /// </summary>
        private void ValidateLossType(Action<bool, string> onCheckLossTypeComplete)
        {
            // Assumes the type text is not null; the trimmed value is stored without raising
            // OnPropertyChanged.
            _tbTypeText = _tbTypeText.Trim();

            string errorMsg = string.Empty;
            if (string.IsNullOrEmpty(_tbTypeText))
            {
                // if the user clears the Type field, display an error message.
                string tolString = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TypeOfEst) ? RS.SYSINFO_TYPE_OF_EST_COLUMN : RS.TOL_TOL;
                string msg = tolString + " " + RS.TOL_EMPTY_FIELD;

                VoidDelegate tbTypeFocus = TbTypeFocus;
                if (tbTypeFocus != null)
                    tbTypeFocus();

                errorMsg = msg;
                SysAction.RunAction(onCheckLossTypeComplete, false, errorMsg);
                return;
            }
            
            // if the inserting a new code or the code has been changed to a different value, check to make sure the new value doesn't already exist.
            if (_insertMode || IsChangedFromOrig())
            {
                string dispCode = _tbTypeText;
                string dispDesc = _tbDescText;
                string newCode = _xm8State.Translator.TOLCodeFromDisplay(dispCode, dispDesc);

                // If only the description changed, the outer test passes but newCode equals
                // _origRealCode, so no lookup is made and the check falls through to a synchronous
                // success.
                if (_insertMode || (_origRealCode != newCode))
                {
                    // The lookup is made against TypeOfLoss profile data using the translated
                    // code, while the error message names the display text.
                    _tolList.ExistsAsync(ProfileDataTypes.TypeOfLoss, newCode, (existed) =>
                        {
                            if (existed)
                            {
                                string typeText = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TypeOfEst) ? (RS.SYSINFO_TYPE_OF_EST_COLUMN + " ") : (RS.TOL_TOL + " ");
                                string msg = typeText + RS.TOL_CODE_EXISTS(dispCode);

                                VoidDelegate tbTypeFocus = TbTypeFocus;
                                if (tbTypeFocus != null)
                                    tbTypeFocus();

                                errorMsg = msg;
                                SysAction.RunAction(onCheckLossTypeComplete, false, errorMsg);
                                return;
                            }

                            SysAction.RunAction(onCheckLossTypeComplete, true, errorMsg);
                        });
                
                    // Returns without calling back here; the asynchronous handler above delivers
                    // the result.
                    return;
                }
            }

            SysAction.RunAction(onCheckLossTypeComplete, true, errorMsg);
        }

        /// <summary>
        /// Trims the description in place without notification; if it is empty, sets the error,
        /// raises TbDescFocus and returns false.
        /// </summary>
        private bool ValidateDesc(out string errorMsg)
        {
            _tbDescText = _tbDescText.Trim();
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(_tbDescText))
            {
                // if the user clears the description field, display an error message.
                errorMsg = RS.DESC_CAN_NOT_BE_EMPTY;
                VoidDelegate tbDescFocus = TbDescFocus;
                if (tbDescFocus != null)
                    tbDescFocus();
                return false;
            }

            return true;
        }

        private string _origRealCode;
        private string _origRealDesc;
        /// <summary>
        /// True when adding or duplicating; fixed at construction and used both for the title and
        /// to force the existence lookup.
        /// </summary>
        private bool _insertMode;
        private bool _duplicate;
        private bool _estimateOnlyCheckbox;
        private bool _estimateOnly;
        private bool _readOnly;
        private IProfileData _tolList; // tolList to use when checking to see if the existing code was used or not

        private IXm8State _xm8State;
        private ButtonController _okButton;
        private ButtonController _cancelButton;
        private string _windowTitle;
        private string _tbTypeText;
        private string _tbDescText;
        private bool _cbSaveToEstOnlyChecked;
        private bool _cbSaveToEstOnlyVisible;
        private string _lblTypeText;
        private bool _tbTypeEnabled;
        private bool _tbDescEnabled;
    }

}
