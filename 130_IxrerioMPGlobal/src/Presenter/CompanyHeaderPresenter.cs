/*
 * Presents a dialog for adding or editing a company header (name, code, info text, image and
 * profile) and coordinates validation, the duplicate-code check, saving and closing. The
 * constructor wires model events so a successful save closes the dialog as accepted, a failed save
 * clears the busy state, and model errors reach EventErrorOccured. Saving runs OkClicked, then
 * ValidateHeader, then the asynchronous code check, then AddUpdate, whose outcome comes back
 * through those model events. Closing passes through OnClosing, which may offer to save unsaved
 * edits. The _closing and _okToClose flags stop Close and the window's own close from repeating
 * each other.
 */
using Core.Busi;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrerio.Busi;
using System.Text.RegularExpressions;

namespace Ixrerio.MP.Global.Presenter
{
    public class CompanyHeaderPresenter : PresenterDialog<CompanyHeaderModel>
    {
        #region Event Handlers
        public event Action EventSetNotBusy;
        public event Action EventSetBusy;
        public event Action<string> EventErrorOccured;
        #endregion

        #region Public Interface
        public CompanyHeaderPresenter(CompanyHeaderModel model)
            : base(model)
        {
            _model.DataChanged += () => OnChange(string.Empty);

            // A failed save drops the accepted flag set in OkClicked and clears the busy state
            // raised by AddUpdate.
            _model.ErrorWithAddUpdate += () => { SetDialogAccepted(false); EventSetNotBusy(); };
            // Success closes as accepted; Close sets _okToClose so the window's closing check then
            // lets it go.
            _model.AddUpdateSuccess += () => Close(true);

            _model.ErrorsOccurred += ShowErrors;
        }

        public override void Initialized()
        {
            TestEvents();
        }

        public void TestEvents()
        {
        }

        public  string Name
        {
            get { return _model.Name; }
            set {
                // Marks unsaved edits so ShouldExit prompts before closing; ProfileCode changes do
                // not set this flag.
                _dataChanged = true;
                _model.Name = value;
                OnChange("Name");
            }
        }

        public  string Code
        {
            get { return _model.Code; }
            set {
                _dataChanged = true;
                // Codes are stored upper case, so "abc" is saved and compared as "ABC".
                _model.Code = value.ToUpper();
                OnChange("Code");
            }
        }


        /// <summary>
        /// Profile pairs are sorted by their display value.
        /// </summary>
        public  IEnumerable<KeyValuePair<string, string>> ComboBoxItemsSource
        { get { return from keyValPair in _model.ComboBoxItemsSource 
                    orderby keyValPair.Value
                      select keyValPair; } }

        public  string ProfileCode
        {
            get { return _model.ProfileCode; }
            set {
                _model.ProfileCode = value; 
                OnChange("ProfileCode");
            }
        }

        public bool ShowProfile { get { return _model.HasMultipleProfiles; } }

        public bool IsEdit { get { return _model.IsEdit; } }

        public bool ReadOnly { get { return _model.ReadOnly; } }

        public  string Info
        {
            get { return _model.Info; }
            set
            {
                _dataChanged = true;
                _model.Info = value;
                OnChange("Info");
            }
        }

        public  string InfoLabel { get { return RS.PROJ_UI_INFO + ":"; } }

        public  int CodeMaxLen { get { return 32; } }
        public  int NameMaxLen { get { return 80; } }
        public  int InfoMaxLines { get { return 7; } }
        /// <summary>
        /// Seven lines at 62 characters each gives 434.
        /// </summary>
        public  int InfoMaxCharacters { get { return (InfoMaxLines * 62); } }

        public  byte[] Image
        {
            get { return _model.Image; }
            set {
                _dataChanged = true;
                _model.Image = value;
                OnChange("Image");
            }
        }

        public  CompanyHeaderDoc CompanyHeader { [NotNull] get { return _model.CompanyHeader; } }

        public  string Title
        {
            get
            {
                if (!_model.IsEdit)
                {
                    return RS.PROJ_UI_ADD_CH;
                }
                return RS.PROJ_UI_EDIT_CH;
            }
        }

        /// <summary>
        /// Used to set the status of the dialog when the accept button is clicked,
        /// because closing the window automatically sets the canceled value to true.
        /// </summary>
        public void SetDialogAccepted(bool value)
        {
            DialogResult = value;
            _model.DialogAccepted = value;
        }

        /// <summary>
        /// Display Error messages.
        /// </summary>
        void ShowErrors()
        {
            var errors = _model.Errors;
            Action<String> errorOccurred = EventErrorOccured;
            string completeMessage = string.Empty;
            // Errors stay queued while nothing listens; ViewLoaded calls this again so messages
            // added before the view subscribed still appear.
            if ((errors.Count > 0)
                    && (errorOccurred != null)) {
                // Joins the messages one per line and trims the final newline; clearing the list
                // keeps them from being shown twice.
                completeMessage = errors.Aggregate(completeMessage, (current, error) => current + error + Environment.NewLine);
                completeMessage = completeMessage.TrimEnd(new[] { '\r', '\n' });
                errors.Clear();
                errorOccurred(completeMessage);
            }
        }

        public void AddUpdate()
        {
            // On failure, ErrorWithAddUpdate clears the busy state; on success the dialog closes
            // instead.
            EventSetBusy();
            _model.AddUpdate();
        }

        public void Cancel()
        {
            EventSetNotBusy();
            Close(false);
        }

        public override Boolean OnClosing()
        {
            // While _closing is set, Close only sets _okToClose and leaves the window alone,
            // because it is already closing.
            _closing = true;
            var result = ShouldExit() ;
            _closing = false ;
            return result;
        }

        /// <summary>
        /// Used by user's close request, determines what behavior should occur.
        /// </summary>
        private Boolean ShouldExit()
        {
            if (_okToClose) {
                return true;
            } else if (!ReadOnly && _dataChanged) {
                if (GlobalWindowManager.CloseAllWindowsOverride == true) {
                    this.OkClicked();
                } else {
                    this.AskYesNoQuestion(RS.REP_UI_CHANGES_NOT_SAVED,
                         response => { 
                            if (response) {
                                this.OkClicked();
                            } else {
                                this.Cancel(); 
                            }
                        });
                }
                // True only if the calls above already reached Close synchronously, as answering
                // no does; otherwise the close is refused and a later successful save closes the
                // window.
                return _okToClose;
            } else {
                return true;
            }
        }

        private void Close(bool accepted)
        {
            _okToClose = true;
            // Outside OnClosing the window has to be closed here, and only this path detaches the
            // error handler.
            if (!_closing) {
                SetDialogAccepted(accepted);
                CloseWindow();
                _model.ErrorsOccurred -= ShowErrors;
            }
        }

        public void OkClicked()
        {
            // Validation errors are shown and the save stops before the duplicate check.
            bool valid = ValidateHeader();
            if (!valid) {
                return;
            }

            this.CodeAlreadyExistsAsync(result => {
                        if (!result) {
                            SetDialogAccepted(true);
                            AddUpdate();
                        } else {
                            // A duplicate code asks the user, and no save happens on this path.
                            this.AskYesNoQuestion(RS.PROJ_UI_DUPLICATE_CH(this.Code), DuplicateYesNoClosed);
                        }});
        }

        private bool ValidateHeader()
        {
            bool valid = true;
            int numLines = 1;
            int lineStart = 0;
            // Counts lines by '\n' and measures each segment: "ab\ncd" finds i = 2 (length 2) and
            // sets lineStart to 3, and the last segment "cd" is measured after the loop. With CRLF
            // text the '\r' counts toward a line's length.
            for (int i = Info.IndexOf('\n'); i != -1; i = Info.IndexOf('\n', lineStart)) {
                numLines++;
                if (i - lineStart > 80) {
                    valid = false;
                }
                lineStart = i + 1;
            }
            int numChars = Info.Substring(lineStart).Length;
            // Limits here are 80 characters per line and seven lines.
            if ((numChars > 80) || (numLines > 7)) {
                valid = false;
            }
            if (valid == false) {
                _model.Errors.Add(RS.PROJ_UI_OVER_CHAR_OR_LINE_LIMIT(RS.PROJ_UI_INFO, 80, 7));
            }
            if (Code.Length == 0) {
                valid = false;
                _model.Errors.Add(RS.PROJ_UI_EMPTY_CH);
            }
            ShowErrors();
            return valid;
        }

        private void DuplicateYesNoClosed(Boolean answeredYes)
        {
            // Answering no cancels the whole dialog; answering yes leaves it open for edits.
            if (!answeredYes) {
                Cancel();
            }
        }

        public void ImportImage(FileInfo File)
        {
            EventSetBusy();
            try {
                using (var stream = File.OpenRead()) {
                    var photoObject = new PhotoObject();
                    string errMsg;
                    // A file that PhotoObject rejects reports its message and leaves Image
                    // unchanged; exceptions, such as a failed open, are reported too, and the busy
                    // state is cleared on each path.
                    if (!photoObject.Initialize(stream, out errMsg)) {
                        EventErrorOccured(errMsg);
                    } else {
                        Image = photoObject.ImageBytes;
                    }
                }
                EventSetNotBusy();
            } catch (Exception ex) {
                EventSetNotBusy();
                EventErrorOccured(ex.Message);
            }
        }

        public bool InfoTextChanged([NotNull] String text, out bool numLinesValid, out bool rowLengthValid)
        {
            numLinesValid = rowLengthValid = true;
            // CRLF and lone CR become LF before splitting, so each line ending counts once, and a
            // trailing newline adds an empty line.
            string[] splitLine = Regex.Replace(text, @"\r\n?", "\n").Split('\n');
            int infoNumLines = splitLine.Length;
            if (infoNumLines > InfoMaxLines) {
                numLinesValid = false;
            }
            for (int i = 0; i < infoNumLines; i++ ) {
                // Typing allows 60 characters per line, while ValidateHeader checks 80.
                if (splitLine[i].Length > 60) {
                    rowLengthValid = false;
                }
            }
            bool validData = numLinesValid && rowLengthValid;
            if (validData) {
                _validInfo = text;
            } else {
                // Rejected input reverts Info to the last accepted text, which also marks the data
                // as changed.
                Info = _validInfo;
            }
            return validData;
        }

        public void CodeAlreadyExistsAsync(Action<bool> onComplete)
        {
            // Only a clash counts: adding with an existing code, or editing with a code that
            // differs from the original. Editing "ABC" and keeping "ABC" reports false even though
            // the code exists.
            _model.State.Xm8Tables.CompanyHeader.ExistsAsync(ProfileCode, Code, (exists) =>
                {
                    //Edit Check
                    SysAction.RunAction(onComplete, exists && (!_model.IsEdit || Code != _model.OrigEditCode));
                });
        }

        public void ViewLoaded()
        {
            ShowErrors();
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Last info text that passed InfoTextChanged.
        /// </summary>
        private string _validInfo;
        /// <summary>
        /// Set only while OnClosing runs.
        /// </summary>
        private Boolean _closing;
        /// <summary>
        /// Once set, ShouldExit allows the close without prompting.
        /// </summary>
        private Boolean _okToClose;
        private bool _dataChanged;
        #endregion
    }
}
